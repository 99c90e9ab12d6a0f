using Infrastructure.Enums;

namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 商品基本信息,用于收银台
    /// </summary>
    public class PosProductModelDto : ProductBaseDto
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public long id { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        public int ptype { get; set; }

        /// <summary>
        /// 子商品类型
        /// 1.销售品，2.赠品，3.附加商品
        /// </summary>
        public string slaveProductType { get; set; }

        /// <summary>
        /// 优惠券核销编码
        /// </summary>
        public string VerifyNo { get; set; }

        /// <summary>
        /// 商品标签
        /// <para>广告标记</para>
        /// </summary>
        public int ProductTag { get; set; }

        /// <summary>
        /// 条码分组规则
        /// </summary>
        public string? groupRule { get; set; }

        /// <summary>
        /// 组合商品子商品个数
        /// </summary>
        public decimal ComboChildProductNum { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string barCode { get; set; }

        /// <summary>
        /// 助记编码
        /// </summary>
        public string? subNo { get; set; }

        /// <summary>
        /// 品名 仅限商品
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 展示名称 优先取此名称展示 仅限商品
        /// </summary>
        public string showName { get; set; }

        /// <summary>
        /// 计量单位编号
        /// </summary>
        public long unitId { get; set; }

        /// <summary>
        /// 品牌编号
        /// </summary>
        public long brandId { get; set; }

        /// <summary>
        /// 简称
        /// </summary>
        public string shortName { get; set; }


        /// <summary>
        /// 助记码 为首字母缩写
        /// </summary>
        public string mnemonicCode { get; set; }

        /// <summary>
        /// 商品分类
        /// </summary>
        public long categoryId { get; set; }

        /// <summary>
        /// 商品分类路径
        /// </summary>
        public string categoryPath { get; set; }


        /// <summary>
        /// 商品分类
        /// </summary>
        public string categoryName { get; set; }

        /// <summary>
        /// 商品分类编码
        /// </summary>
        public string categoryNo { get; set; }

        /// <summary>
        /// 对应电子秤编码
        /// </summary>
        public string? storageAddress { get; set; }

        /// <summary>
        /// 本地覆盖图片路径
        /// </summary>
        public string localAddress { get; set; }

        /// <summary>
        /// 供应商
        /// </summary>
        public long supplierId { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        public string SupplierCode { get; set; }

        /// <summary>
        /// 供应商
        /// </summary>
        public string supplierName { get; set; }

        /// <summary>
        /// 产地
        /// </summary>
        public string productArea { get; set; }

        /// <summary>
        /// 产品资料
        /// </summary>
        public string productData { get; set; }

        /// <summary>
        /// 是否管理库存
        /// </summary>
        public int stockFlag { get; set; }

        /// <summary>
        /// 超卖标记
        /// </summary>
        public string? overSellFlag { get; set; }

        /// <summary>
        /// 缺货标记
        /// </summary>
        public bool isSellOut { get; set; }

        /// <summary>
        /// 库存量
        /// </summary>
        public decimal stockQuantity { get; set; }

        /// <summary>
        /// 是否盘点
        /// </summary>
        public int quickInventoryFlag { get; set; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public int weightWay { get; set; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public ProductWeightWay WeightWayEnum => (ProductWeightWay)weightWay;

        /// <summary>
        /// 电子秤PLU
        /// </summary>
        public string steelyardCode { get; set; }

        /// <summary>
        /// 是否允许做会员积分
        /// </summary>
        public int pointFlag { get; set; }

        /// <summary>
        /// 积分设置
        /// </summary>
        public decimal pointValue { get; set; }

        /// <summary>
        /// 利润率
        /// </summary>
        public decimal lyRate { get; set; }

        /// <summary>
        /// 商品或组合状态，0：正常，100：删除
        /// </summary>
        public int deleteFlag { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string createUser { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string createDate { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        public string specName { get; set; }

        /// <summary>
        /// 规格编号
        /// </summary>
        public long specId { get; set; }

        /// <summary>
        /// 计量单位
        /// </summary>
        public string puName { get; set; }

        /// <summary>
        /// 品牌
        /// </summary>
        public string brandName { get; set; }

        /// <summary>
        /// 配送价
        /// </summary>
        public decimal minPrice { get; set; }

        /// <summary>
        /// 最高进价
        /// </summary>
        public decimal maxPrice { get; set; }

        /// <summary>
        /// 批发价
        /// </summary>
        public decimal postPrice { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public decimal costPrice { get; set; }

        /// <summary>
        /// 进价
        /// </summary>
        public decimal purPrice { get; set; }

        /// <summary>
        /// 零售价
        /// </summary>
        public decimal salePrice { get; set; }

        /// <summary>
        /// 会员价格
        /// </summary>
        public decimal? vipPrice { get; set; }

        /// <summary>
        /// 进货规格
        /// </summary>
        public decimal purchaseSpec { get; set; }

        /// <summary>
        /// 仓储类型
        /// </summary>
        public int Managertype { get; set; }

        /// <summary>
        /// 仓储类型
        /// </summary>
        public ManagerType ManagerTypeEnum => (ManagerType)Managertype;

        /// <summary>
        /// 是否保质期管理
        /// </summary>
        public bool Expire { get; set; }

        /// <summary>
        /// 保质期天数
        /// </summary>
        public int expireDays { get; set; }

        /// <summary>
        /// 生产日期
        /// yyyy-MM-dd
        /// </summary>
        public string expiryDate { get; set; }


        /// <summary> 
        /// 分时段价标记
        /// </summary>
        public bool TimePriceFlag { get; set; }

        /// <summary>
        /// 卖品状态
        /// </summary>
        public string? Pstatus { get; set; }

        /// <summary>
        /// 会员价2
        /// </summary>
        public decimal vipPrice2 { get; set; }

        /// <summary>
        /// 会员价3
        /// </summary>
        public decimal vipPrice3 { get; set; }

        /// <summary>
        /// 会员价4
        /// </summary>
        public decimal vipPrice4 { get; set; }

        /// <summary>
        /// 会员价5
        /// </summary>
        public decimal vipPrice5 { get; set; }

        /// <summary>
        /// 是否是通过AI搜索出的商品
        /// </summary>
        public bool IsFromAiSearch { get; set; }

        /// <summary>
        /// 聚合搜索 ID
        /// </summary>
        public string? AiMatchId { get; set; }

        /// <summary>
        /// 商品加入订单时的加入方式(手工输入、商品查询扫码枪、正常扫码枪、键盘回车换行、商品查询弹出框)
        /// </summary>
        public OrderItemAddSource AddSource { get; set; }

        /// <summary>
        /// 会员等级编号
        /// <para>查询商品时，会返回此值，当切换会员等级时，此值重置</para>
        /// </summary>
        public long VolatileMemberLevelId { get; set; }

        /// <summary>
        ///商品精度 0：支持小数 1：不支持小数
        /// </summary>
        public int allowDecimal { get; set; }

        /// <summary>
        /// 计量单位编号 已废弃字段接口返回时仅做展示接口返回
        /// </summary>
        public string unitNameOld { get; set; }

        /// <summary>
        /// 金额计算优先级
        /// </summary>
        public bool IsJinPrice { get; set; }

        /// <summary>
        /// 商城销售价
        /// </summary>
        public decimal MallSalePrice { get; set; }

        /// <summary>
        /// 商城会员价
        /// </summary>
        public decimal MallVipPrice { get; set; }

        /// <summary>
        /// 最终所使用的会员价
        /// <para>默认使用商品创建时配置的第一级会员价</para>
        /// <para>但是在业务过程中，如果切换了会员对象，此值会重算</para>
        /// <para>此值是自动计算的，禁止服务端主动更新此值</para>
        /// </summary>
        public decimal FinalVolatileMemberPrice { get; set; } = decimal.MinusOne;

        /// <summary>
        /// 拼音码
        /// </summary>
        public string PinYinCode { get; set; }


        /// <summary>
        /// 子商品集合
        /// </summary>
        public ChildrenContactedProductDto? ChildProduct { get; set; }

        #region 组合商品优化,组合商品子商品选择规则

        /// <summary>
        /// 是否组合商品可选中子商品
        /// <para>子商品必选不计算到此值</para>
        /// <para>仅子商品可选时此值会为真</para>
        /// <para>计算规则：(第一次)加入组合商品时，能在二级组合菜单中选择子商品的，为真，反之为假；</para>
        /// <para>在ComboProductJoinOrderPopup界面内打开组合详情界面时，此值为真则强制要求选择子商品，反之正常确认使用默认子商品加入订单</para>
        /// </summary>
        public bool IsComboOptioonProduct { get; set; }
        /// <summary>
        /// 父商品默认选中的子商品
        /// </summary>
        public ChildrenContactedProductDto? DefaultChildProduct { get; set; }
        /// <summary>
        /// 父商品可选择的子商品数量
        /// </summary>
        public int ChildProductSelectCount { get; set; }
        #endregion
        
        /// <summary>
        /// Shopcard消费数量
        /// </summary>
        public decimal ShopCardSaleNum { get; set; }

        /// <summary>
        /// 0：普通商品；1：组合商品;
        /// </summary>
        public int packageType { get; set; }
        /// <summary>
        /// 1:单品 2:多规格 
        /// </summary>
        public int specType { get; set; }

        #region 销售组合参数（主子关联商品进销售单，主商品库存大于等于子商品时才能进单）

        /// <summary>
        /// 主商品库存量
        /// </summary>
        public decimal MasterInvQuantity { get; set; }
        /// <summary>
        /// 主商品id
        /// </summary>
        public long MasterId { get; set; }
        /// <summary>
        /// 主商品规格
        /// </summary>
        public long MasterSpecId { get; set; }
        /// <summary>
        /// 主商品超卖标记
        /// </summary>
        public string? MasterOverSellFlag { get; set; }

        /// <summary>
        /// 主商品计量单位名称
        /// </summary>
        public string? MasterPuName { get; set; }

        /// <summary>
        /// 皮重
        /// </summary>
        public decimal Tare { get; set; }

        /// <summary>
        /// 皮重单位
        /// </summary>
        public long TareUnitId { get; set; }

        /// <summary>
        /// 皮重不参与打折的重量
        /// </summary>
        public decimal TareNotDeductedWeight { get; set; }
        #endregion

        /// <summary>
        /// 加价购徽标，加价
        /// </summary>
        public decimal RaiseMoney { get; set; }
        
        /// <summary>
        /// 优惠券比对--优惠券合买的凑单徽标
        /// </summary>
        public decimal GroupCouponMoney { get; set; }
        
        /// <summary>
        /// 优惠券
        /// </summary>
        public string CouponName { get; set; }
        
        
        /// <summary>
        /// 团购允许购买数量
        /// </summary>
        public decimal TgProdNum { get; set; }
    }
}
