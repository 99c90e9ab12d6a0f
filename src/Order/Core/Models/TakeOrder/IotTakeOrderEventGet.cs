using Newtonsoft.Json;
using System.Collections.Generic;

namespace Order.Core.Models.TakeOrder
{
    /// <summary>
    /// Order event from a store device. Properties with JsonProperty bind to the camelCase keys;
    /// the rest bind by their own name, which Newtonsoft matches case-insensitively. ProductNum and
    /// DataStatus read 0 when the key is missing and ReservationType stays 1, but an explicit JSON
    /// null for any of them fails deserialization.
    /// </summary>
    public class IotTakeOrderEventGet
    {
        /// <summary>
        /// No JsonProperty, so this binds to a "MessageTime" key in any casing and is written back
        /// under that name.
        /// </summary>
        public string MessageTime { get; set; }

        /// <summary>
        ///     是否获取的是完整订单(新版万店掌实际未实现)
        /// </summary>
        public bool IsComplete { get; set; }

        /// <summary>
        /// id
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        ///     订单来源 订单编号
        /// </summary>
        [JsonProperty("orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单来源	取单号
        /// </summary>
        [JsonProperty("takeNo")]
        public string TakeNo { get; set; }

        /// <summary>
        ///     收银 渠道外单号
        /// </summary>
        [JsonProperty("channelOrderNo")]
        public string ChannelOrderNo { get; set; }

        /// <summary>
        ///     订单类型(0.堂食、1.外卖、2.自提)
        /// </summary>
        [JsonProperty("orderChannel")]
        public int? OrderChannel { get; set; }

        /// <summary>
        /// Nullable like the other code fields, so a missing status stays null and is not mistaken
        /// for a real code 0.
        /// </summary>
        [JsonProperty("orderStatus")]
        public int? OrderStatus { get; set; }

        /// <summary>
        /// Unlike its neighbours, OrderSource has no JsonProperty and binds by name.
        /// </summary>
        public int? OrderSource { get; set; }
        /// <summary>
        /// 订单配送状态（幂等操作，可重复修改状态）
        /// </summary>
        [JsonProperty("deliveryStatus")]
        public int? DeliveryStatus { get; set; }
        /// <summary>
        ///     0.无需配送,1.门店配送(内配),2.第三方配送(外配)
        /// </summary>
        [JsonProperty("deliveryType")]
        public int? DeliveryType { get; set; }

        /// <summary>
        /// 堂食外卖(0.堂食、1.外卖)
        /// </summary>
        [JsonProperty("foodType")]
        public int? FoodType { get; set; }
        /// <summary>
        /// 订单备注
        /// </summary>
        [JsonProperty("memo")]
        public string Memo { get; set; }
        /// <summary>
        /// 收货人姓名
        /// </summary>
        [JsonProperty("recipientName")]
        public string RecipientName { get; set; }
        /// <summary>
        /// 收货人电话
        /// </summary>
        [JsonProperty("recipientPhone")]
        public string RecipientPhone { get; set; }
        /// <summary>
        /// 配送地址
        /// </summary>
        [JsonProperty("recipientAddress")]
        public string RecipientAddress { get; set; }

        /// <summary>
        /// 订单中商品总数量
        /// </summary>
        [JsonProperty("productNum")]
        public int ProductNum { get; set; }

        /// <summary>
        /// 发票	发票抬头
        /// </summary>
        [JsonProperty("invoiceTitle")]
        public string InvoiceTitle { get; set; }
        /// <summary>
        /// 发票	纳税人识别号
        /// </summary>
        [JsonProperty("taxpayerId")]
        public string TaxpayerId { get; set; }

        /// <summary>
        /// 订单创建时间
        /// </summary>
        [JsonProperty("orderTime")]
        public string OrderTime { get; set; }

        /// <summary>
        /// 预计到达时间
        /// </summary>
        [JsonProperty("estimateArrivalTime")]
        public string EstimateArrivalTime { get; set; }

        /// <summary>
        /// 订单预约类型(1即时、2预约)
        /// </summary>
        [JsonProperty("reservationType")]
        public int ReservationType { get; set; } = 1;

        public string RollbackMemo { get; set; }

        /// <summary>
        /// 有效状态 1有效订单 0无效
        /// </summary>
        [JsonProperty("dataStatus")]
        public int DataStatus { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [JsonProperty("createTime")]
        public string CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [JsonProperty("updateTime")]
        public string UpdateTime { get; set; }

        /// <summary>
        /// 门店id
        /// </summary>
        [JsonProperty("storeId")]
        public string StoreId { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        [JsonProperty("storeName")]
        public string StoreName { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        [JsonProperty("storeCode")]
        public string StoreCode { get; set; }

        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty("tenantId")]
        public string TenantId { get; set; }

        /// <summary>
        /// The four audit fields below bind by name only; none of them has a JsonProperty.
        /// </summary>
        public string CreateUser { get; set; }

        public string CreateDate { get; set; }

        public string ModifyUser { get; set; }

        public string ModifyDate { get; set; }

        /// <summary>
        /// 商品列表
        /// </summary>
        [JsonProperty("productList")]
        public List<TakeOrderProduct> ProductList { get; set; }
    }

    /// <summary>
    /// Product line inside an order event, bound by name. Num is a string and is not checked to be
    /// numeric here. A missing refundStatus reads as 0, which the codes below list as not refunded.
    /// </summary>
    public class TakeOrderProduct
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public string Num { get; set; }

        /// <summary>
        /// 属性 如 "甜度,无糖", "温度,热"
        /// </summary>
        public List<string> Attr { get; set; }

        /// <summary>
        /// 配料
        /// </summary>
        public List<string> Ingredient { get; set; }

        /// <summary>
        /// 退款状态（0：未退款；1：申请中；2：已完成；3：已拒绝；4：撤销退款；9：不可退款）
        /// </summary>
        public int RefundStatus { get; set; }

        /// <summary>
        /// 是否称重
        /// </summary>
        public bool IsWeigh { get; set; }
    }
}
