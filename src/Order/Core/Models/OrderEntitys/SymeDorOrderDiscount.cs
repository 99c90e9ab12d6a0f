using CsvHelper.Configuration.Attributes;
using Newtonsoft.Json;
using Order.Core.Enums;
using Order.Infrastructure.Attr;

namespace Order.Core.Models.OrderEntitys
{
    /// <summary>
    /// CRM和POS的订单优惠表
    /// </summary>
    [DownloadDataMeta(TableName = "symedor_order_discount")]
    public class SymeDorOrderDiscount: OrderBase
    {
        #region Property
        /// <summary>
        /// Maps to the table symedor_order_discount, and each Name string must match its column
        /// header exactly. LabelType and DiscType are the only nullable numbers, so an empty cell
        /// in those two columns reads as null. An empty cell in any other numeric column fails the
        /// row read. DiscountType and DiscType are two separate code sets with different numbering.
        /// For example, 4 means a whole-order reduction in DiscountType but a free order in
        /// DiscType, and 5 means member price in one and single-item discount in the other. Never
        /// map one onto the other by number. DiscountRatio only applies when DiscountMode is 0, the
        /// percentage mode. When DiscountMode is 1, the amount mode, DiscAmt carries the discount.
        /// ActivityType 1 is a whole-order discount and 2 is a product discount, and ProductSaleNo
        /// names the product.
        /// </summary>
        [Name("id")]
        public long Id { get; set; }

        /// <summary>
        /// 品牌组Id
        /// </summary>
        [Name("brandGroupId")]
        public long BrandGroupId { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        [Name("storeName")]
        public string StoreName { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        [Name("storeCode")]
        public string StoreCode { get; set; }

        /// <summary>
        /// 收银员Id
        /// </summary>
        [Name("cashierId")]
        public long CashierId { get; set; }

        /// <summary>
        /// 收银员名称
        /// </summary>
        [Name("cashierName")]
        public string CashierName { get; set; }

        /// <summary>
        /// 终端编码
        /// </summary>
        [Name("posNo")]
        public string PosNo { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        [Name("orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        [Name("productSaleNo")]
        public string ProductSaleNo { get; set; }

        /// <summary>
        /// 活动类型 1:整单、2:商品
        /// </summary>
        [Name("activityType")]
        public int ActivityType { get; set; }

        /// <summary>
        /// 优惠标签类型
        /// </summary>
        [Name("labelType")]
        public int? LabelType { get; set; }

        /// <summary>
        /// 优惠流水号
        /// </summary>
        [Name("discountFlowNo")]
        public string DiscountFlowNo { get; set; }

        /// <summary>
        /// 对应的金额优惠退款的原订单流水号
        /// </summary>
        [Name("refundFlowNo")]
        public string RefundFlowNo { get; set; }

        /// <summary>
        /// 订单优惠金额
        /// </summary>
        [Name("refundDiscAmt")]
        public decimal RefundDiscAmt { get; set; }

        /// <summary>
        /// 活动名称
        /// </summary>
        [Name("activityName")]
        public string ActivityName { get; set; }

        /// <summary>
        /// 优惠类型 1:满件赠、2:满减、3:单品打折、4:整单打减(免单当作整单打减)、5:会员价  6:优惠券
        /// </summary>
        [Name("discountType")]
        public int DiscountType { get; set; }

        /// <summary>
        /// 优惠方式 0:百分比 1:金额
        /// </summary>
        [Name("discountMode")]
        public int DiscountMode { get; set; }

        /// <summary>
        /// 优惠比例(打折、打减扣率)
        /// </summary>
        [Name("discountRatio")]
        public decimal DiscountRatio { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        [Name("discAmt")]
        public decimal DiscAmt { get; set; }

        /// <summary>
        /// 渠道承担优惠金额
        /// </summary>
        [Name("channelAmt")]
        public decimal ChannelAmt { get; set; }

        /// <summary>
        /// 门店承担优惠金额
        /// </summary>
        [Name("storeAmt")]
        public decimal StoreAmt { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Name("createTime")]
        public string CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [Name("updateTime")]
        public string UpdateTime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Name("memo")]
        public string Memo { get; set; }

        /// <summary>
        /// 活动编号
        /// </summary>
        [Name("activityNumber")]
        public string ActivityNumber { get; set; }

        /// <summary>
        /// 1、整单打折，2、金额优惠；3、会员特价；4、免单；5、单品打折；6、折扣券；
        /// </summary>
        [Name("discType")]
        public int? DiscType { get; set; }

        /// <summary>
        /// 是否梯度优惠；0、非梯度优惠；1、是梯度优惠，2、终端标签；
        /// </summary>
        [Name("payDisc")]
        public int PayDisc { get; set; }

        /// <summary>
        /// 优惠单价叠加到商品上，0、不叠加；1、叠加；
        /// </summary>
        [Name("subtotalDisc")]
        public int SubtotalDisc { get; set; }

        /// <summary>
        /// 享免单标签文字
        /// </summary>
        [Name("labelText")]
        public string LabelText { get; set; }
        #endregion
    }
}
