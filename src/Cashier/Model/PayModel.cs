/*
 * Plain data holders for a payment method and its detail rows, with no behaviour. Every scalar
 * field, ids and dates included, is a string, so any numeric reading happens in the code that
 * consumes them. payDetails has no initializer and stays null until assigned.
 */
using System.Collections.Generic;

namespace Cashier.Model
{
    public class PayModel
    {
        public string id { get; set; }
        public string tenantId { get; set; }
        public string createUser { get; set; }
        public string createDate { get; set; }
        public string modifyUser { get; set; }
        public string modifyDate { get; set; }
        public string masterId { get; set; }
        public string storeId { get; set; }
        public string  pmSign { get; set; }
        public string  pmName { get; set; }
        public string  pmReception { get; set; }
        public string  pmBackstage { get; set; }
        public string  pmNetReceipts { get; set; }
        public string  pmIntegral { get; set; }
        public string  pmRecharge { get; set; }
        public List<PayDetailsItem> payDetails { get; set; }
        
    }

    /// <summary>
    /// One key, value and url entry belonging to a payment method, carrying its own id, tenantId
    /// and masterId strings just as PayModel does.
    /// </summary>
    public class PayDetailsItem
    {
        public string id { get; set; }
        public string tenantId { get; set; }
        public string createUser { get; set; }
        public string createDate { get; set; }
        public string masterId { get; set; }
        /// <summary>
        /// 金额类型  0:微信 1:支付宝 2:优惠券 3:积分 4:会员余额 5:现金 6:会员挂账 7:转账 8:线上支付（原储蓄卡） 9:台账 10:抹零 11:银联卡     
        /// </summary>
        public string pdKey { get; set; }
        /// <summary>
        /// pdValue has no fixed format here; it is a free string whose meaning depends on pdKey.
        /// </summary>
        public string pdValue { get; set; }
        /// <summary>
        /// pdKey为0|1时为支付码，2-8为备注，其它为空
        /// </summary>
        public string pdUrl { get; set; }
    }
}
