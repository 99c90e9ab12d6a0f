/*
 * Order line entity. The first four properties are stored columns, while the long tail starting at
 * showName holds working values for the sale screen: display text, packing, price bounds, stock
 * and the master product's data.
 */
using System.Collections.Generic;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 订单商品明细，存入pos_order_item。从 showName 起的成员只保存在内存中，
    /// 类映射忽略这些成员
    /// </summary>
    public class PosOrderItem
    {
        public long Id { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string Productname { get; set; }

        /// <summary>
        /// 规格名称
        /// </summary>
        public string Specname { get; set; }

        public string showName { get; set; }

        public bool IsShowSalePrice { get; set; }

        /// <summary>
        /// Untyped list with no initializer, so it stays null until something assigns it.
        /// </summary>
        public List<object> PreferentialShareds { get; set; }

        public decimal RemainingPayShareAmount { get; set; }

        public decimal FinalVolatileMemberPrice { get; set; }

        public long VolatileMemberLevelId { get; set; }

        public decimal PackingPrice { get; set; }

        public decimal PackingQuantity { get; set; }

        public decimal PackingAmount { get; set; }

        /// <summary>
        /// maxPrice and minPrice start lowercase, unlike most members here; use the names as they
        /// stand.
        /// </summary>
        public decimal maxPrice { get; set; }

        public decimal minPrice { get; set; }

        public string FullName { get; set; }

        public bool IsJinPrice { get; set; }

        public decimal ReturnedQuantities { get; set; }

        public decimal ShowQuantity { get; set; }

        public string ShowWeightUnitName { get; set; }

        public int CurrentOrderType { get; set; }

        public decimal StockQuantity { get; set; }

        /// <summary>
        /// Oversell flags are strings rather than bools, so checks on them compare text.
        /// </summary>
        public string OverSellFlag { get; set; }

        public string StorageAddress { get; set; }

        public int PackageType { get; set; }

        public int SpecType { get; set; }

        public decimal MasterInvQuantity { get; set; }

        /// <summary>
        /// The Master values are kept separately from this line's own StockQuantity and
        /// OverSellFlag.
        /// </summary>
        public long MasterId { get; set; }

        public long MasterSpecId { get; set; }

        public string MasterOverSellFlag { get; set; }

        public string MasterPuName { get; set; }
    }
}
