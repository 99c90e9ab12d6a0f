/*
 * Carries one product's details, joined from several local tables, as a single flat record. Prices
 * and inventory are text here, unlike the decimal fields of PosProductInventory, so values copied
 * across must be formatted, and parsed back before any math.
 */
namespace Product.Model
{
    /// <summary>
    /// 商品详情（本地库查询：商品、门店商品、分类、扩展、品牌、单位、库存）
    /// </summary>
    public class ProductDetailInfo
    {
        public long Id { get; set; }

        public long SpecId { get; set; }

        public string PName { get; set; }

        public string BarCode { get; set; }

        /// <summary>
        /// 助记码
        /// </summary>
        public string MnemonicCode { get; set; }

        public string CoverImageAddress { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        public int PType { get; set; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public int WeightWay { get; set; }

        /// <summary>
        /// 子商品类型，11 为称重组合
        /// </summary>
        public string SlaveProductType { get; set; }

        /// <summary>
        /// PLU码
        /// </summary>
        public string SteelyardCode { get; set; }

        public string ScaleBarCode { get; set; }

        public string PcId { get; set; }

        public string PcName { get; set; }

        public string PbName { get; set; }

        /// <summary>
        /// When nothing assigns a unit, PuId stays 0 while PuName stays null.
        /// </summary>
        public long PuId { get; set; }

        public string PuName { get; set; }

        public string SalePrice { get; set; }

        public string VipPrice { get; set; }

        /// <summary>
        /// 进价：按门店配置取最近进价或平均进价
        /// </summary>
        public string PurPrice { get; set; }

        /// <summary>
        /// Both purchase prices are kept beside PurPrice, which holds only the one chosen by the
        /// store setting, so the other value is still available.
        /// </summary>
        public string AvgPurchasePrice { get; set; }

        public string LastPurchasePrice { get; set; }

        /// <summary>
        /// Text here, but decimal in PosProductInventory, so a value such as 12.5 must be formatted
        /// when copied and parsed back before it is compared.
        /// </summary>
        public string InvQuantity { get; set; }

        /// <summary>
        /// 是否时价
        /// </summary>
        public bool TimePriceFlag { get; set; }

        /// <summary>
        /// 允许超卖 1是
        /// </summary>
        public string OverSellFlag { get; set; }

        public string GoodsSpec { get; set; }

        public string ProductArea { get; set; }

        /// <summary>
        /// 保质期天数
        /// </summary>
        public int ExpireDays { get; set; }
    }
}
