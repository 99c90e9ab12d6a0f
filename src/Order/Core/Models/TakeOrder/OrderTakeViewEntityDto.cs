/*
 * Flat record of one take-order as order views use it: order, delivery, recipient, store and audit
 * values sit side by side as plain fields, with call-number state next to them. Products are kept
 * as one JSON string in ProductListJson rather than as the typed list the event model carries.
 * Only OrderStatus is nullable, so it alone can tell an unknown status apart from 0. OrderTag
 * starts as "0,0,0", three comma-separated flags in the order its comment gives, so a new record
 * has every flag at 0; CallNums starts at 1.
 */
namespace Order.Core.Models.TakeOrder
{
    public class OrderTakeViewEntityDto
    {
        public string OrderNo { get; set; }

        public string TakeNo { get; set; }

        public string ChannelOrderNo { get; set; }

        /// <summary>
        /// This is non-nullable, unlike the event model's int? OrderChannel, so copying a value
        /// from that model needs an explicit fallback for null.
        /// </summary>
        public int OrderChannel { get; set; }

        public int? OrderStatus { get; set; }

        public int OrderSource { get; set; }

        public int DeliveryStatus { get; set; }

        public int FoodType { get; set; }

        public string Memo { get; set; }

        public string RecipientName { get; set; }

        public string RecipientPhone { get; set; }

        public string RecipientAddress { get; set; }

        public int ProductNum { get; set; }

        public string InvoiceTitle { get; set; }

        public string TaxpayerId { get; set; }

        public string OrderTime { get; set; }

        public string EstimateArrivalTime { get; set; }

        public int DeliveryType { get; set; }

        /// <summary>
        /// Defaults to 1, the same default the search parameter and event models use, where 1 is
        /// instant and 2 is a reservation.
        /// </summary>
        public int ReservationType { get; set; } = 1;

        public string RollbackMemo { get; set; }

        public int DataStatus { get; set; }

        public int RefundStatus { get; set; }

        public string CreateTime { get; set; }

        public string UpdateTime { get; set; }

        /// <summary>
        /// StoreId and TenantId are strings here, as in the event model, while the after-sale
        /// response items type them as int.
        /// </summary>
        public string StoreId { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string StoreName { get; set; }

        public string StoreCode { get; set; }

        /// <summary>
        /// 租户编号
        /// </summary>
        public string TenantId { get; set; }

        public string CreateUser { get; set; }

        public string CreateDate { get; set; }

        public string ModifyUser { get; set; }

        public string ModifyDate { get; set; }

        /// <summary>
        /// 产品列表Json
        /// </summary>
        public string ProductListJson { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        public string CallTime { get; set; }

        /// <summary>
        /// 叫号编号
        /// </summary>
        public int CallNumber { get; set; }

        /// <summary>
        /// 叫号类型
        /// </summary>
        public int CallNumberType { get; set; }

        /// <summary>
        /// 商品完成时间--用于拿给用户看的备货完成时间
        /// </summary>
        public string ProdCplTime { get; set; }

        /// <summary>
        /// 取餐时间
        /// </summary>
        public string PickupTime { get; set; }

        /// <summary>
        /// 订单标签（1.是否需要接单('完全线下'0需要 '云端智能'0需要、2.是否加急0否 1是、3.是否新客0否1是）
        /// </summary>
        public string OrderTag { get; set; } = "0,0,0";

        /// <summary>
        /// 叫号数量(叫号成功后返回的calledNum)
        /// </summary>
        public int CallNums { get; set; } = 1;
    }
}
