namespace Cashier.Main.Business.MqttEvent.Handler
{
    /// <summary>
    /// 603 POS机会员/团购/分享付权限变更
    /// </summary>
    public class PermissionDataObject603
    {
        /// <summary>
        /// 模块编码：HY 会员，SFTG 团购与分享付
        /// </summary>
        public string moduleCode { get; set; }

        /// <summary>
        /// 开关状态：1 开
        /// </summary>
        public string openStatus { get; set; }

        /// <summary>
        /// 1 需要更新通行码数据
        /// </summary>
        public int virtualMerchant { get; set; }

        /// <summary>
        /// 团购渠道列表（json）
        /// </summary>
        public string config { get; set; }
    }
}
