using CsvHelper.Configuration.Attributes;
using Newtonsoft.Json;
using Order.Core.Enums;
using Order.Infrastructure.Attr;

namespace Order.Core.Models.OrderEntitys
{
    /// <summary>
    /// a_symedor_order_ext
    /// </summary>
    [DownloadDataMeta(TableName = "symedor_order_ext")]
    public class SymeDorOrderExt
    {
        #region Property
        /// <summary>
        /// Does not derive from OrderBase, unlike the other order records, so it gains nothing from
        /// that base. OrderStatus holds the payment provider's own codes and is unrelated to
        /// SymeDorOrder.OrderStatus. ThridPayContent keeps the provider's reply as a raw JSON string
        /// without parsing it. The Name "thridPayContent" must match the column header as spelled.
        /// </summary>
        [Name("id")]
        public long Id { get; set; }

        /// <summary>
        /// 订单唯一标识
        /// </summary>
        [Name("orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 支付方式是否是快捷方式（是否是 扫顾客的付款码） 0： 非快捷支付方式，1：快捷支付
        /// </summary>
        [Name("isQuickPay")]
        public int IsQuickPay { get; set; }

        /// <summary>
        /// 乐刷支付返回的订单状态 2: 支付成功，3支付处理中，4支付失败，5已取消，6已关闭，8退款成功，9退款失败，11退款处理中
        /// </summary>
        [Name("orderStatus")]
        public int OrderStatus { get; set; }

        /// <summary>
        /// 是否收银员确认  0： 未确认， 1： 收银员已确认
        /// </summary>
        [Name("isCashierSure")]
        public int IsCashierSure { get; set; }

        /// <summary>
        /// 是否在7点以前， 下单的订单
        /// </summary>
        [Name("isN7")]
        public int IsN7 { get; set; }

        /// <summary>
        /// 第三方支付返回的支付内容， json 字符串
        /// </summary>
        [Name("thridPayContent")]
        public string ThridPayContent { get; set; }

        /// <summary>
        /// 分享支付码的地址
        /// </summary>
        [Name("sharePayCodeUrl")]
        public string SharePayCodeUrl { get; set; }

        /// <summary>
        /// 服务器不能确认支付是否成功，标识此订单，以后此笔订单查询交易结果,退出登录后，此订单结果不能移除，仅能被APP走完支付流程后移除
        /// </summary>
        [Name("unknownResultFlag")]
        public int UnknownResultFlag { get; set; }
        #endregion
    }

}
