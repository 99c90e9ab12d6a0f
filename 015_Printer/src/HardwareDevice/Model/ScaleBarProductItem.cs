namespace HardwareDevice.Model
{
    /// <summary>
    /// 秤内商品
    /// </summary>
    public class ScaleBarProductItem
    {
        /// <summary>
        /// 秤ID
        /// </summary>
        public long BalanceId { get; set; }

        /// <summary>
        /// 热键
        /// </summary>
        public string HotKey { get; set; }

        /// <summary>
        /// 条码秤条码（PLU条码）
        /// </summary>
        public string ScaleBarCode { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        public string BarCode { get; set; }

        /// <summary>
        /// 秤码（PLU号）
        /// </summary>
        public string SteelyardCode { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string pName { get; set; }

        /// <summary>
        /// 分类ID
        /// </summary>
        public long CategoryId { get; set; }

        /// <summary>
        /// 规格ID
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string puName { get; set; }

        /// <summary>
        /// 零售价
        /// </summary>
        public decimal SalePrice { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? VipPrice { get; set; }

        /// <summary>
        /// 保质期（天）
        /// </summary>
        public decimal ExpireDays { get; set; }

        /// <summary>
        /// 计重方式 1称重 2计件
        /// </summary>
        public int? WeightWay { get; set; }

        /// <summary>
        /// 封面图片地址
        /// </summary>
        public string CoverImageAddress { get; set; }
    }
}
