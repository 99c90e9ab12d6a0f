/*
 * Models the input to ExecutePrintMsg: a PrintTemplateMsg lists the template kinds to print and
 * carries one OrderTemplate. OrderTemplate has most of PrintOrderDetail's properties, but keeps
 * Amt, DiscAmt, PaidAmt and RefundPaidAmt as decimal, adds DeductAmt and uses PrintProduct lines
 * whose prices and quantities are text. Sale payments use PayFlow, while refund payments use
 * PrintPayFlow from the enclosing namespace.
 */
using System.Collections.Generic;
using Printer.Core.Enums;

namespace Printer.Core.Models.PrintTemplate
{
    /// <summary>
    /// Name, count and money for one product, held as values rather than text.
    /// </summary>
    public class HandoverProductInfo
    {
        public string Name { get; set; }
        public decimal Count { get; set; }
        public decimal Money { get; set; }
    }
    public class PrintTemplateMsg
    {
        /// <summary>
        /// A list, so one message can ask for several template kinds for the same order; it is null
        /// until assigned.
        /// </summary>
        public List<TemplatePrintType> PrintType { get; set; }
        public OrderTemplate OrderTemplate { get; set; }
    }

    public class OrderTemplate
    {
        /// <summary>
        /// Decimal here where PrintOrderDetail uses double, so copying Amt, DiscAmt or PaidAmt
        /// across needs a cast, while ProdAmt and ReceiveAmt stay double.
        /// </summary>
        public decimal Amt { get; set; }

        public long CashierId { get; set; }
        public string CashierName { get; set; }
        public string ConsumerName { get; set; }
        public string ConsumerPhone { get; set; }
        public decimal DiscAmt { get; set; }
        public List<PrintDisc> DiscDetailList { get; set; }
        public string MemberNo { get; set; }
        public int MemberPoints { get; set; }
        public int UesPoints { get; set; }
        public decimal MemberBalance { get; set; }
        /// <summary>
        /// Has no counterpart on PrintOrderDetail.
        /// </summary>
        public decimal DeductAmt { get; set; }

        public decimal GivePoints { get; set; }
        public string Memo { get; set; }
        public string OrderNo { get; set; }
        public string OrderSourceName { get; set; }
        public int OrderStatus { get; set; }
        public string OrderTime { get; set; }
        public int? OrderType { get; set; }
        public decimal PaidAmt { get; set; }
        public List<PayFlow> PayFlowList { get; set; }
        public int PayStatus { get; set; }
        public double? ProdAmt { get; set; }
        public List<PrintProduct> ProdDetailList { get; set; }
        public double ProdNum { get; set; }
        public decimal DeliveryPaidAmt { get; set; }
        public double? ReceiveAmt { get; set; }
        public string RefundOrderNo { get; set; }
        public string RefundOrderTime { get; set; }
        public decimal? RefundPaidAmt { get; set; }
        /// <summary>
        /// PrintPayFlow resolves without a using directive because this namespace sits inside
        /// Printer.Core.Models.
        /// </summary>
        public List<PrintPayFlow> RefundPayFlowList { get; set; }
        public List<PrintProduct> RefundProdDetailList { get; set; }
        public string RefundReason { get; set; }
        public int? RefundStatus { get; set; }
        public int InvStatus { get; set; }

        public long? StoreId { get; set; }
        public int OrderChannel { get; set; }
        /// <summary>
        /// Repeats PrintOrderDetail's mapping: 0 to 5 give channel names and any other value gives
        /// "未知"; changing one copy leaves the other as it was.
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
        public string RecipientPhoneDesensitization { get; set; }

        public int SerialNo { get; set; }
        public string StoreAddress { get; set; }

    }

    /// <summary>
    /// One printed product line; ProdPaidAmt, ProdPrice, ProdUnitAmt and SaleQuantity are text, so
    /// numbers must be formatted before assignment, while the subtotal fields stay decimal.
    /// </summary>
    public class PrintProduct
    {
        public int? DiscountType { get; set; }

        public string ProdPaidAmt { get; set; }
        public string ProdPrice { get; set; }
        public string ProdUnitAmt { get; set; }
        public string ProductName { get; set; }
        public int ProductType { get; set; }
        public string SaleQuantity { get; set; }
        public string UnitName { get; set; }
        public decimal? VipPrice { get; set; }
        public int? WeightWay { get; set; }

        public string ProductSaleNo { get; set; }

        public decimal ProdSubtotalAmt { get; set; }

        public decimal originalSubtotalAmt { get; set; }

        public decimal prodsubtotalDiscAmt { get; set; }

        public decimal prodSalesAmt { get; set; }

        /// <summary>
        /// True when prodSalesAmt differs from originalSubtotalAmt, for example 8.00 against 10.00;
        /// two unset values are both 0 and give false.
        /// </summary>
        public bool IsChangedPrice { get
            {
                return prodSalesAmt != originalSubtotalAmt;
            }
        }

        public bool IsVipPrice { get; set; }

    }

    /// <summary>
    /// Same properties as PrintPayFlow, but a separate type, so values must be copied member by
    /// member.
    /// </summary>
    public class PayFlow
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

    public class PrintDisc
    {
        public string ActivityName { get; set; }
        public decimal DiscAmt { get; set; }
        public string ActivityType { get; set; }
        public string ProductSaleNo { get; set; }
    }
}
