namespace Cashier.Core.Event
{
    /// <summary>
    /// 智能促销配置状态
    /// </summary>
    public class PromotionConfigChangedEventParams
    {
        /// <summary>
        /// 是否开启智能促销
        /// </summary>
        public bool EnablePromoSetting { get; set; }

        /// <summary>
        /// 返现安全模式
        /// </summary>
        public bool CashBackSafeMode { get; set; }

        /// <summary>
        /// 是否允许返现与积分同时使用
        /// </summary>
        public bool AllowCashBackWithPoints { get; set; }
    }
}
