using Infrastructure.Enums;

namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 商品数据传输对象
    /// </summary>
    public class ProductInfoDto : TaxInfoDto
    {
        /// <summary>
        /// 标签编号
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 商品规格编号
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        /// 租户号
        /// </summary>
        public long TenantId { get; set; }

        /// <summary>
        /// 商家编号(第三方需要将该字段作为请求参数)
        /// </summary>
        public long StoreId { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        public int pType { get; set; }

        /// <summary>
        /// 子商品类型
        /// 1.销售品，2.赠品，3.附加商品
        /// </summary>
        public string slaveProductType { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        public ProductType ProductType { get; set; }

        /// <summary>
        /// 条码分组规则
        /// </summary>
        public string groupRule { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string BarCode { get; set; }

        /// <summary>
        /// 助记编码
        /// </summary>
        public string SubNo { get; set; }

        /// <summary>
        /// 品名
        /// </summary>
        public string pName { get; set; }

        /// <summary>
        /// 品名拼音
        /// </summary>
        public string MnemonicCode { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public long ProductId { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        public string SpecName { get; set; }

        /// <summary>
        /// 计量单位编号
        /// </summary>
        public long UnitId { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string puName { get; set; }

        /// <summary>
        /// 品牌编号
        /// </summary>
        public long BrandId { get; set; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        public long SupplierId { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        public string SupplierCode { get; set; }

        /// <summary>
        /// 供应商名称
        /// </summary>
        public string SupplierName { get; set; }

        /// <summary>
        /// 商品分类编号
        /// </summary>
        public long CategoryId { get; set; }

        /// <summary>
        /// 商品分类名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 商品分类编码(父级路径编号)
        /// </summary>
        public string CategoryNo { get; set; }

        /// <summary>
        /// 商品分类路径
        /// </summary>
        public string CategoryPath { get; set; }

        /// <summary>
        /// 管理方式(0：非独立、1：独立、2：批次管理、3：效期管理)
        /// </summary>
        public ManagerType ManagerType { get; set; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public ProductWeightWay WeightWay { get; set; }

        /// <summary>
        /// 库存管理标识
        /// </summary>
        public bool StockFlag { get; set; }

        /// <summary>
        /// 快速盘点标志
        /// </summary>
        [Obsolete("没有这个字段")]
        public bool QuickInventoryFlag { get; set; }

        /// <summary>
        /// 商品状态（0表示正常，1表示下架，2表示删除）
        /// </summary>
        public ProductStatus ProductStatus { get; set; }

        /// <summary>
        /// 分时段价标记
        /// </summary>
        public bool TimePriceFlag { get; set; }

        /// <summary>
        /// 是否允许做会员积分【为真时按整数舍1进位计算积分】
        /// </summary>
        public bool PointFlag { get; set; } = true;

        /// <summary>
        /// 积分设置
        /// </summary>
        public int PointValue { get; set; }

        /// <summary>
        /// 电子秤PLU
        /// </summary>
        public string SteelyardCode { get; set; }

        /// <summary>
        /// 产地
        /// </summary>
        public string ProductArea { get; set; }

        /// <summary>
        /// 是否批量管理
        /// </summary>
        public bool BatchFlag { get; set; }

        /// <summary>
        /// 生产日期
        /// </summary>
        public DateTime ProductionDate { get; set; }

        /// <summary>
        /// 是否保质期管理
        /// </summary>
        public bool Expire { get; set; }

        /// <summary>
        /// 保质期天数
        /// </summary>
        public int ExpireDays { get; set; }

        /// <summary>
        /// 本地覆盖图片路径
        /// </summary>
        public string CoverImageAddress { get; set; }

        /// <summary>
        /// 零售价
        /// </summary>
        public decimal SalePrice { get; set; }

        /// <summary>
        /// 会员价格
        /// </summary>
        public decimal? VipPrice { get; set; }

        /// <summary>
        /// 进价
        /// </summary>
        public decimal PurPrice { get; set; }

        /// <summary>
        /// 配送价
        /// </summary>
        public decimal PostPrice { get; set; }

        /// <summary>
        /// 最高进价
        /// </summary>
        public decimal MinPrice { get; set; }

        /// <summary>
        /// 批发价
        /// </summary>
        public decimal MaxPrice { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string? CreateUser { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyDate { get; set; }

        /// <summary>
        /// 会员价2
        /// </summary>
        public decimal VipPrice2 { get; set; }

        /// <summary>
        /// 会员价3
        /// </summary>
        public decimal VipPrice3 { get; set; }

        /// <summary>
        /// 会员价4
        /// </summary>
        public decimal VipPrice4 { get; set; }

        /// <summary>
        /// 会员价5
        /// </summary>
        public decimal VipPrice5 { get; set; }

        /// <summary>
        /// 允许单位AllowDecimal
        /// </summary>
        public int AllowDecimal { get; set; }

        /// <summary>
        /// 商品标签
        /// </summary>
        public string BarcodeLabel { get; set; }

        /// <summary>
        /// 进货规格
        /// </summary>
        public decimal PurchaseSpec { get; set; }

        /// <summary>
        /// 商品状态(0 新增 -1删除 -2禁用)
        /// </summary>
        public int pStatus { get; set; }

        /// <summary>
        /// 规格数量
        /// </summary>
        public decimal SlaveNum { get; set; }
        /// <summary>
        /// 超卖标记
        /// </summary>
        public string? overSellFlag { get; set; }
        /// <summary>
        /// 库存量
        /// </summary>
        public decimal invQuantity { get; set; }
        /// <summary>
        /// 1单品模式 2多规格模式 == 0：普通商品；1：组合商品
        /// </summary>
        public int packageType { get; set; }
        /// <summary>
        /// Has no mapping of its own here. PosProductModelDto documents specType as 1 single item
        /// and 2 multi-spec, and packageType as 0 ordinary and 1 combo. The packageType comment
        /// above lists both schemes, so check which one a source sends before branching on either
        /// value.
        /// </summary>
        public int specType { get; set; }
        /// <summary>
        /// 主商品库存量
        /// </summary>
        public decimal MasterInvQuantity { get; set; }

        /// <summary>
        /// 主商品编号
        /// </summary>
        public long MasterId { get; set; }

        /// <summary>
        /// 主商品规格编号
        /// </summary>
        public long MasterSpecId { get; set; }

        /// <summary>
        /// 主商品超卖标记
        /// </summary>
        public string? MasterOverSellFlag { get; set; }

        /// <summary>
        /// 主商品计量单位名称
        /// </summary>
        public string MasterPuName { get; set; }

        /// <summary>
        /// 子商品规格编号
        /// </summary>
        public long SlaveSpecId { get; set; }
        
        /// <summary>
        /// 金额计算优先级
        /// </summary>
        public bool IsJinPrice { get; set; }

        /// <summary>
        /// 欠佳品名
        /// </summary>
        public string ShowName { get; set; }

        /// <summary>
        /// 缺货标记
        /// </summary>
        public bool IsSellOut { get; set; }

        /// <summary>
        /// 子商品状态
        /// </summary>
        public int spStatus { get; set; }

        /// <summary>
        /// 皮重
        /// </summary>
        public decimal Tare { get; set; }

        /// <summary>
        /// 皮重单位
        /// </summary>
        public long TareUnitId { get; set; }

        /// <summary>
        /// 电子秤码
        /// </summary>
        public string? ScaleBarCode { get; set; }
    }
}
