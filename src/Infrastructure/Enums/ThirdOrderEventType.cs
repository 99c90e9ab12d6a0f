using Infrastructure.Attr;
using System.ComponentModel;

namespace Infrastructure.Enums
{
    /// <summary>
    /// 三方订单事件类型
    /// </summary>
    /// <remarks>
    /// 0 待接单订单数量，非主动拉取，SSE推送 (主框架邮件交互)
    /// 1 自动接单推送文案，SSE推送 (主框架邮件交互)
    /// 2 店铺接单
    /// 3 备货完成
    /// 4 开始配送
    /// 5 配送完成
    /// 6 售后待处理提醒，非主动拉取，SSE推送 (主框架邮件交互)
    /// 7 售后撤销提醒，非主动拉取，SSE推送 (主框架邮件交互)
    /// 8 退款成功，非主动拉取，SSE推送 (主框架邮件交互)
    /// 9 出餐即将超时订单数量，24秒一次，非主动拉取，SSE推送
    /// 10 出餐已超时订单数量，24秒一次，非主动拉取，SSE推送
    /// 11 无骑手接单订单数量，1分钟一次，非主动拉取，SSE推送 *为0不推
    /// 12 发配送失败订单数量，1分钟一次，非主动拉取，SSE推送 *为0不推
    /// 13 未开音量，每次开门店登录时（联调时测试推送），非主动拉取，SSE推送
    /// 14 待收款提醒订单数量，非主动拉取，SSE推送 (主框架邮件交互)
    /// 15 待收款订单支付完成，非主动拉取，SSE推送 (主框架邮件交互)
    /// </remarks>
    public enum ThirdOrderEventType
    {
        /// <summary>
        /// 待接单提醒
        /// </summary>
        [Description("待接单提醒")]
        [ThirdOrderEventInfo(100, "待接单提醒", 1, "1")] PendingTakeOrderAlert,
        /// <summary>
        /// 自动接单提醒
        /// </summary>
        [Description("自动接单提醒")]
        [ThirdOrderEventInfo(100, "自动接单提醒", 1, "2")] AutoTakeOrderAlert,
        /// <summary>
        /// 店铺接单
        /// </summary>
        [Description("店铺接单")]
        [ThirdOrderEventInfo(101, "店铺接单", 0, null)] StoreTakeOrder,
        /// <summary>
        /// 备货完成
        /// </summary>
        [Description("备货完成")]
        [ThirdOrderEventInfo(102, "备货完成", 0, null)] PrepareGoodsCompleted,
        /// <summary>
        /// 开始配送
        /// </summary>
        [Description("开始配送")]
        [ThirdOrderEventInfo(103, "开始配送", 0, null)] DeliveryStart,
        /// <summary>
        /// 配送完成
        /// </summary>
        [Description("配送完成")]
        [ThirdOrderEventInfo(104, "配送完成", 0, null)] DeliveryCompleted,
        /// <summary>
        /// 售后待处理提醒
        /// </summary>
        [Description("售后待处理提醒")]
        [ThirdOrderEventInfo(105, "售后待处理提醒", 1, null)] AfterSalePendingAlert,
        /// <summary>
        /// 售后撤销提醒
        /// </summary>
        [Description("售后撤销提醒")]
        [ThirdOrderEventInfo(106, "售后撤销提醒", 1, null)] AfterSaleCancelAlert,
        /// <summary>
        /// 退款成功
        /// </summary>
        [Description("退款成功")]
        [ThirdOrderEventInfo(107, "退款成功", 1, null)] RefundSuccess,
        /// <summary>
        /// 出餐即将超时提醒
        /// </summary>
        [Description("出餐即将超时提醒")]
        [ThirdOrderEventInfo(999, "出餐即将超时提醒", 1, null)] StoreOutSoonTimeoutAlert,
        /// <summary>
        /// 出餐已超时提醒
        /// </summary>
        [Description("出餐已超时提醒")]
        [ThirdOrderEventInfo(999, "出餐已超时提醒", 1, null)] StoreOutAlreadyTimeoutAlert,
        /// <summary>
        /// 无骑手接单提醒
        /// </summary>
        [Description("无骑手接单提醒")]
        [ThirdOrderEventInfo(999, "无骑手接单提醒", 2, null)] NoRiderAcceptOrderAlert,
        /// <summary>
        /// 发配送失败提醒
        /// </summary>
        [Description("发配送失败提醒")]
        [ThirdOrderEventInfo(999, "发配送失败提醒", 2, null)] SendDeliveryFailureAlert,
        /// <summary>
        /// 未开音量
        /// </summary>
        [Description("未开音量")]
        [ThirdOrderEventInfo(0, "未开音量", 0, null)] VolumeNotTurnOn,
        /// <summary>
        /// 待收款提醒
        /// </summary>
        [Description("待收款提醒")]
        [ThirdOrderEventInfo(100, "待收款提醒", 1, "1")] PendingPayOrderCount,
        /// <summary>
        /// 待收款订单支付完成
        /// </summary>
        [Description("待收款订单支付完成")]
        [ThirdOrderEventInfo(100, "待收款订单支付完成", 1, "1")] PendingPayComplate,
    NewOrder,
    NewOrderAccept,
    NewOrderCancel,
    NewRemind,
    None,
    PaidNotification
    }
}
