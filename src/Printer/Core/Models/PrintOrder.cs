/*
 * Describes an order for printing through PrintOrder, PrinteTakeOutOrder and PrintePreOrder.
 * PrintOrderDetail holds the header, member, payment, refund and delivery data and nests lists of
 * PrintProdDetail lines, PrintPayFlow payments and PrintDiscDetail discounts. Order-level amounts
 * are double while line and payment amounts are decimal. Two members are computed:
 * OrderChannelName from OrderChannel and IsChangedPrice from two line amounts.
 */
using System.Collections.Generic;

namespace Printer.Core.Models
{
    public class PrintOrderDetail
    {
        /// <summary>
        /// Amt, DiscAmt, PaidAmt and ProdNum are double here, but MemberBalance, GivePoints and
        /// DeliveryPaidAmt are decimal, so moving values between them needs explicit casts.
        /// </summary>
        public double Amt { get; set; }

        public long CashierId { get; set; }
        public string CashierName { get; set; }
        public string ConsumerName { get; set; }
        public string ConsumerPhone { get; set; }
        public double DiscAmt { get; set; }
        /// <summary>
        /// None of the five lists has an initializer, so each is null until assigned.
        /// </summary>
        public List<PrintDiscDetail> DiscDetailList { get; set; }
        public string MemberNo { get; set; }
        public int MemberPoints { get; set; }
        public int UesPoints { get; set; }
        public decimal MemberBalance { get; set; }

        public decimal GivePoints { get; set; }
        public string Memo { get; set; }
        public string OrderNo { get; set; }
        public string OrderSourceName { get; set; }
        public int OrderStatus { get; set; }
        public string OrderTime { get; set; }
        /// <summary>
        /// Nullable values such as OrderType, ProdAmt and ReceiveAmt may be absent and must be
        /// checked before use.
        /// </summary>
        public int? OrderType { get; set; }
        public double PaidAmt { get; set; }
        public List<PrintPayFlow> PayFlowList { get; set; }
        public int PayStatus { get; set; }
        public double? ProdAmt { get; set; }
        public List<PrintProdDetail> ProdDetailList { get; set; }
        public double ProdNum { get; set; }
        public decimal DeliveryPaidAmt { get; set; }
        public double? ReceiveAmt { get; set; }
        public string RefundOrderNo { get; set; }
        public string RefundOrderTime { get; set; }
        public double? RefundPaidAmt { get; set; }
        /// <summary>
        /// Refund data reuses the sale types, so refunded lines and payments carry the same
        /// properties as sold ones.
        /// </summary>
        public List<PrintPayFlow> RefundPayFlowList { get; set; }
        public List<PrintProdDetail> RefundProdDetailList { get; set; }
        public string RefundReason { get; set; }
        public int? RefundStatus { get; set; }
        public int InvStatus { get; set; }

        public long? StoreId { get; set; }
        public int OrderChannel { get; set; }
        /// <summary>
        /// Computed on each read: OrderChannel 0 to 5 map to fixed channel names, and any other
        /// value, such as 6 or -1, gives "未知".
        /// </summary>
        public string OrderChannelName
        {
            get
            {
                switch (OrderChannel)
                {
                    case 0:
                        return "自营外卖";
                    case 1:
                        return "美团";
                    case 2:
                        return "抖音";
                    case 3:
                        return "饿了么";
                    case 4:
                        return "京东秒送";
                    case 5:
                        return "扫贝外卖";
                    default:
                        return "未知";
                }
            }
        }
        public string StoreName { get; set; }
        public int ReservationType { get; set; }
        public string EstimateArrivalTime { get; set; }
        public int FoodType { get; set; }
        public string TakeNo { get; set; }
        public string RecipientAddress { get; set; }
        public string RecipientName { get; set; }
        public string RecipientPhone { get; set; }
        /// <summary>
        /// Stored separately from RecipientPhone; nothing here derives one from the other.
        /// </summary>
        public string RecipientPhoneDesensitization {  get; set; }
        public int SerialNo {  get; set; }
        public string StoreAddress { get; set; }
        public string SharePayCodeUrl { get; set; }
    }

    /// <summary>
    /// One product line of the order.
    /// </summary>
    public class PrintProdDetail
    {
        public int? DiscountType { get; set; }

        public decimal ProdPaidAmt { get; set; }
        public decimal ProdPrice { get; set; }
        public decimal ProdUnitAmt { get; set; }
        public string ProductName { get; set; }
        public int ProductType { get; set; }
        public decimal SaleQuantity { get; set; }
        public string UnitName { get; set; }
        public decimal? VipPrice { get; set; }
        public int? WeightWay { get; set; }

        public string ProductSaleNo { get; set; }

        public decimal ProdSubtotalAmt { get; set; }

        public decimal originalSubtotalAmt { get; set; }

        public decimal prodsubtotalDiscAmt { get; set; }

        public decimal prodSalesAmt { get; set; }

        /// <summary>
        /// True whenever the two amounts differ: 9.90 against 10.00 gives true, while 10.0 against
        /// 10.00 gives false because decimal equality ignores trailing zeros; both default to 0, so
        /// an unset line gives false.
        /// </summary>
        public bool IsChangedPrice
        {
            get
            {
                return prodSalesAmt != originalSubtotalAmt;
            }
        }

        /// <summary>
        /// A stored flag, independent of whether VipPrice has a value.
        /// </summary>
        public bool IsVipPrice { get; set; }

    }

    /// <summary>
    /// One payment record against the order; RefundAmt and ChangeAmt sit beside the paid amount.
    /// </summary>
    public class PrintPayFlow
    {
        public decimal ChangeAmt { get; set; }
        public string OrderNo { get; set; }
        public decimal PaidAmt { get; set; }
        public string PayFlowNo { get; set; }
        public string PayName { get; set; }
        public string PayTime { get; set; }
        public decimal PaymentAmt { get; set; }
        public string PmSign { get; set; }
        public decimal RefundAmt { get; set; }
    }

    /// <summary>
    /// Its ProductSaleNo is the property PrintProdDetail also has, so a discount can be matched to
    /// a product line by that value.
    /// </summary>
    public class PrintDiscDetail
    {
        public string ActivityName { get; set; }
        public decimal DiscAmt { get; set; }
        public string ActivityType { get; set; }
        public string ProductSaleNo { get; set; }
    }
}
