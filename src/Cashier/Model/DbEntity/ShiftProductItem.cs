using Cashier.Model.Enums;
using System;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// Per-shift total for one product spec. Amount is stored, not computed from Quantity and Price
    /// here, so readers of the total should take Amount itself. Unit and category names are copied
    /// in beside their ids.
    /// </summary>
    public class ShiftProductItem : TenantStoreEntityBase
    {
        /// <summary>
        /// 班次编号
        /// </summary>
        public long ShiftId { get; set; }
        /// <summary>
        /// 商品规格Id
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        /// 合计数量 
        /// </summary>
        public decimal Quantity { get; set; }
        /// <summary>
        /// 销售单价 
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 销售合计 
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// 商品名称 
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// 单位编号
        /// </summary>
        public long UnitId { get; set; }
        /// <summary>
        /// 单位名称
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// 类目编号
        /// </summary>
        public long CategoryId { get; set; }
        /// <summary>
        /// 类目名称
        /// </summary>
        public string CategoryName { get; set; }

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
