using Cashier.Model.Enums;
using System;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// Per-shift payment total. Quantity counts payments and Amount sums them, grouped by business
    /// type, pay direction and payment method. PayDirection is a plain int that is stored
    /// unchecked.
    /// </summary>
    public class ShiftItem : TenantStoreEntityBase
    {
        /// <summary>
        /// 班次编号
        /// </summary>
        public long ShiftId { get; set; }

        /// <summary>
        /// 业务类型
        /// </summary>
        public string BusinessType { get; set; }

        /// <summary>
        /// 收款方向
        /// </summary>
        public int PayDirection{ get; set; }
        

        /// <summary>
        /// 支付方式编码
        /// </summary>
        public string PaymentMethodNo { get; set; }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PaymentMethodName { get; set; }
        /// <summary>
        /// 笔数
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// 操作人ID
        /// </summary>
        public long CreateUserId { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public string CreateUser { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreateDate { get; set; }
        
        /// <summary>
        /// Payment type code and name as plain strings, matching the pair on PosOrderPay.
        /// </summary>
        public string PaymentTypeCode { get; set; }
        
        public string PaymentType { get; set; }
    }
}
