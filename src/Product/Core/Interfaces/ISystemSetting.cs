/*
 * Declares inventory configuration access, with async query and save calls plus synchronous
 * methods to update or clear the cached configuration.
 */
using Cashier.Common.Model;
using Cashier.Common.Model.Inventory;
using Cashier.Common.Model.Setting;
using Product.Model.Response;
using System.Threading.Tasks;

namespace Product.Core.Interfaces
{
    /// <summary>
    /// 系统设置串口
    /// </summary>
    public interface ISystemSetting
    {
       /// <summary>
       /// Returns a BasePermissionModel, while saving and cache updates take an InventoryConfigDto.
       /// </summary>
       Task< BasePermissionModel> QueryInventoryConfigAsync();

        Task<ProductResBase> InventoryConfigAsync(InventoryConfigDto model);

        /// <summary>
        /// 更新缓存中的进销存配置信息
        /// </summary>
        /// <param name="model">进销存配置DTO</param>
        void UpdateInventoryCache(InventoryConfigDto model);

        void ClearInventoryCache();
    }
}
