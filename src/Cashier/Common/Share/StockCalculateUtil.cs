namespace Cashier.Common.Share
{
    /// <summary>
    /// 库存计算帮助类
    /// </summary>
    public class StockCalculateUtil
    {
        /// <summary>
        /// 计算盘点的数量盈亏
        /// </summary>
        /// <param name="currentStock">当前库存</param>
        /// <param name="afterHoursStock">盘点后库存</param>
        /// <returns></returns>
        public static decimal ProfitLossCount(decimal currentStock, decimal afterHoursStock)
        {
            // Counted minus current: positive is a surplus, negative a loss. Current 10, counted 8
            // gives -2.
            return afterHoursStock - currentStock;
        }

        /// <summary>
        /// 计算盘点的金额盈亏
        /// </summary>
        /// <param name="afterPurchasePrice">盘点后单价</param>
        /// <param name="afterInventory">盘点后库存</param>
        /// <param name="price">当前单价</param>
        /// <param name="InvNum">当前库存</param>
        /// <returns></returns>
        public static decimal ProfitLossAmount(decimal afterPurchasePrice, decimal afterInventory, decimal price, decimal InvNum)
        {
            // Value after the count minus value before. Price 5 with 8 counted and 10 on record:
            // 40 - 50 = -10.
            return afterPurchasePrice * afterInventory - price * InvNum;
        }
    }
}
