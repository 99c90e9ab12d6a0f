/*
 * Contract for applying a batch of incremental product update notifications, each an
 * IotNotifyProductIncrInfoDto, as one awaitable task.
 */
using Cashier.Dtos.Norify;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Product.Core.Interfaces
{
    public interface INotifyProductIncrInfo
    {
        /// <summary>
        /// 商品单一信息更新
        /// </summary>
        /// <param name="incrInfos"></param>
        /// <returns></returns>
        Task NotifyProductUpdateAsync(List<IotNotifyProductIncrInfoDto> incrInfos);
    }
}
