using Infrastructure.Enums;

namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 商品列表对象
    /// </summary>
    public class ProductListInfo : TaxInfoDto
    {
        /// <summary>
        /// 商品Id
        /// </summary>
        public long ProductId { get; set; }

        /// <summary>
        /// 进价
        /// </summary>
        public decimal PurPrice { get; set; }

        /// <summary>
        /// 零售价
        /// </summary>
        public decimal SalePrice { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? VipPrice { get; set; }

        /// <summary>
        /// 利润率
        /// </summary>
        public decimal ProfitRate { get; set; }

        /// <summary>
        /// 品名
        /// </summary>
        public string PName { get; set; }

        /// <summary>
        /// Ordinary barcode. The scale code is kept apart in ScaleBarCode and the PLU in
        /// SteelyardCode. Unlike ProductInfoDto, WeightWay and TimePriceFlag are ints here, and
        /// PackageType is documented as 1 single item and 2 multi-spec.
        /// </summary>
        public string BarCode { get; set; }

        /// <summary>
        /// 电子秤码
        /// </summary>
        public string? ScaleBarCode { get; set; }

        /// <summary>
        /// 商品分类名称
        /// </summary>
        public string CategoryPath { get; set; }

        /// <summary>
        /// 覆盖图片路径
        /// </summary>
        public string CoverImageAddress { get; set; }

        /// <summary>
        /// 计量单位
        /// </summary>
        public string PuName { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        public int PType { get; set; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public int WeightWay { get; set; }

        /// <summary>
        /// 商品状态 1 新建 2 已发布 -1 删除
        /// </summary>
        public int PStatus { get; set; }

        /// <summary>
        /// 品名拼音
        /// </summary>
        public string MnemonicCode { get; set; }

        /// <summary>
        /// 电子秤PLU
        /// </summary>
        public string SteelyardCode { get; set; }

        /// <summary>
        /// 商品规格编号
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        /// 商品编码集合
        /// </summary>
        public List<string> CodeString { get; set; }

        /// <summary>
        /// 分时段价标记
        /// </summary>
        public int TimePriceFlag { get; set; }

        /// <summary>
        /// 子商品类型
        /// </summary>
        public int SlaveProductType { get; set; }

        /// <summary>
        /// AI标记字段
        /// </summary>
        public int Learn { get; set; }

        /// <summary>
        /// 平均进价
        /// </summary>
        public decimal AvgPurchasePrice { get; set; }

        /// <summary>
        /// 上次进价
        /// </summary>
        public decimal LastPurchasePrice { get; set; }

        /// <summary>
        /// 1：单品模式 2：多规格模式
        /// </summary>
        public int PackageType { get; set; }
        
        /// <summary>
        /// 规格类型
        /// </summary>
        public int SpecType { get; set; }

        /// <summary>
        /// 库存数量
        /// </summary>
        public decimal InvQuantity { get; set; }
        /// <summary>
        /// 供应商编码
        /// </summary>
        public string SupplierCode { get; set; }
        /// <summary>
        /// 供应商编名称
        /// </summary>
        public string SupplierName { get; set; }
    }

    /// <summary>
    /// 商品总数集合
    /// </summary>
    public class ProductListCount
    {
        /// <summary>
        /// 商品总数量
        /// </summary>
        public int TotalCount { get; set; }
    }
}
