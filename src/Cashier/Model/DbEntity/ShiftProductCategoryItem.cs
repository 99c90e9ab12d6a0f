using Cashier.Model.Enums;
using System;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// Per-shift sales total for one product category, with its parent category alongside for
    /// roll-up. Quantity is decimal, so it can hold fractional values despite being called a count.
    /// </summary>
    public class ShiftProductCategoryItem : TenantStoreEntityBase
    {
        /// <summary>
        /// 班次编号
        /// </summary>
        public long ShiftId { get; set; }
        /// <summary>
        /// 分类编号
        /// </summary>
        public long CategoryId { get; set; }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 父级分类编号
        /// </summary>
        public long ParentCategoryId { get; set; }
        /// <summary>
        /// 父级分类名称
        /// </summary>
        public string ParentCategoryName { get; set; }
        /// <summary>
        /// 笔数
        /// </summary>
        public decimal Quantity { get; set; }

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
    }
}
