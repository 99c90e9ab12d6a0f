namespace Cashier.Dtos.Order
{
    /// <summary>
    /// With no orders, both fields stay 0, so an empty day reads as 0 rather than null.
    /// </summary>
    public class TodayStatisticsInfoDto
    {
        /// <summary>
        /// 总订单数量
        /// </summary>
        public int TotalCount { get; set; }
        /// <summary>
        /// 总实收金额
        /// </summary>
        public decimal TotalMoney { get; set; }
    }
}
