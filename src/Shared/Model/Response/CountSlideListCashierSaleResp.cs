using System.Collections.Generic;

namespace Shared.Model.Response
{
    /// <summary>
    /// isLastPage is an int, not a bool, so compare its value rather than treating it as a flag.
    /// </summary>
    public class CountSlideListCashierSaleResp
    {

        public int count { get; set; }

        public int isLastPage { get; set; }

        /// <summary>
        /// Null when the reply omits the list; check before iterating.
        /// </summary>
        public List<CashierSaleResp> slideList { get; set; }
    }

    /// <summary>
    /// Amounts are decimal and stay 0 when absent, so zero cannot tell a missing field from no
    /// sales.
    /// </summary>
    public class CashierSaleResp
    {
        /// <summary>
        /// 收银员id
        /// </summary>
        public string cashierId { get; set; }

        /// <summary>
        /// 收银员名称	
        /// </summary>
        public string cashierName { get; set; }

        /// <summary>
        /// 折扣金额	
        /// </summary>
        public decimal discountAmt { get; set; }

        /// <summary>
        /// 会员储值金额	
        /// </summary>
        public decimal memberAmt { get; set; }

        /// <summary>
        /// 会员卡储扣金额	
        /// </summary>
        public decimal netSalesAmt { get; set; }

        /// <summary>
        /// 订单数	
        /// </summary>
        public int orderNum { get; set; }

        /// <summary>
        /// 退货金额	
        /// </summary>
        public decimal refundAmt { get; set; }

        /// <summary>
        /// 营业额	
        /// </summary>
        public decimal saleAmt { get; set; }

        /// <summary>
        /// 门店Id
        /// </summary>
        public string storeId { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string storeName { get; set; }
    }
}
