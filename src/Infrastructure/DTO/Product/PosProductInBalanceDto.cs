namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 商品基本信息,用于收银台
    /// </summary>
    public class PosProductInBalanceDto
    {
        /// <summary>
        /// id identifies this row, and balanceId links it to the stock count. productId is a string
        /// here, unlike the long ids on the other product classes. weightWay starts at 1 when left
        /// unset, while PosProductModelDto.weightWay starts at 0.
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 盘点ID
        /// </summary>
        public long balanceId { get; set; }
        /// <summary>
        /// 热键
        /// </summary>
        public string hotKey { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string productBarCode { get; set; }
        /// <summary>
        /// 盘点编号
        /// </summary>
        public string inBalanceCode { get; set; }
        /// <summary>
        /// 品名
        /// </summary>
        public string prodtceName { get; set; }
        /// <summary>
        /// 单位（计量单位）
        /// </summary>
        public string productUnit { get; set; }
        /// <summary>
        /// 单位编号
        /// </summary>
        public long productUnitId { get; set; }
        /// <summary>
        /// 零售价
        /// </summary>
        public decimal salePrice { get; set; }
        /// <summary>
        /// 会员价格
        /// </summary>
        public decimal? vipPrice { get; set; }

        /// <summary>
        /// 商品分类
        /// </summary>
        public string productCatorgryId { get; set; }

        /// <summary>
        /// 商品id
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 保质期天数
        /// </summary>
        public int validDays { get; set; }

        /// <summary>
        /// 已删除
        /// </summary>
        public bool deleteFlag { get; set; }

        /// <summary>
        /// 标签编号
        /// </summary>
        public string? labelNo { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public int weightWay { get; set; } = 1;

        /// <summary>
        /// 商品覆盖图地址
        /// </summary>
        public string? coverImageAddress { get; set; }
    }
}
