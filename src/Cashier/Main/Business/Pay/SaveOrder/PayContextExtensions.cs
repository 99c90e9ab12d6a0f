/*
 * Classifies a pay context as an order-handler payment when its ScanPaySource is CSGM, MedifySale,
 * FlatPanel or FlatFood; any other source gives false.
 */
using Cashier.Common.Enums;
using Cashier.Model.Pay.New;

namespace Cashier.Main.Business.Pay.SaveOrder
{
    public static class PayContextExtensions
    {
        /// <summary>
        /// 是订单处理器
        /// 码上购码上办大额审核 平板点单 平板美食点单
        /// </summary>
        /// <param name="ctx"></param>
        /// <returns></returns>
        public static bool IsOrderHandler(this PaysContext ctx)
        {
            return ctx.ScanPaySource == PaySource.CSGM || ctx.ScanPaySource == PaySource.MedifySale ||
                   ctx.ScanPaySource == PaySource.FlatPanel ||
                   ctx.ScanPaySource == PaySource.FlatFood;
        }
    }
}
