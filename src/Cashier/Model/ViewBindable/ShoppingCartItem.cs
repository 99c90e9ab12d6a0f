using Cashier.Common.Enums;
using Cashier.Dtos.Order;
using Infrastructure.DTO.Product;
using Infrastructure.DTO.Promotion;
using PropertyChanged;
using System.Collections.Generic;

namespace Cashier.Model.ViewBindable
{
    /// <summary>
    /// PropertyChanged.Fody adds INotifyPropertyChanged to this class at build time and makes each
    /// property setter raise PropertyChanged, which is how the cart view stays current. A change
    /// only reaches the view when a property is assigned. Adding or removing entries in
    /// DiscountList, DiscountShowList or ShoppingCartComboChildProduct raises nothing, because
    /// List&lt;T&gt; sends no change events. Those lists are also null until assigned: the `=
    /// default!` initializer only silences the nullable warning. By default the woven setter raises
    /// no event when the new value equals the old one.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ShoppingCartItem
    {
        #region member
        /// <summary>
        /// 商品主键id
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 商品销售明细单号
        /// </summary>
        public string ProductSaleNo { get; set; }

        /// <summary>
        /// 券名称
        /// </summary>
        public string? CouponName { get; set; }

        /// <summary>
        /// 核销编号
        /// </summary>
        public string? VerifyNo { get; set; }

        /// <summary>
        /// 当前核销金额
        /// </summary>
        public decimal VerifyTotalMoney { get; set; }

        /// <summary>
        /// 商品标签
        /// </summary>
        public int ProductTag { get; set; }

        /// <summary>
        /// 展示次序
        /// </summary>
        public int ShowNumber { get; set; }

        /// <summary>
        /// 商品id
        /// </summary>
        public long ProductId { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        public int ProductType { get; set; }

        /// <summary>
        /// 商品子类型
        /// </summary>
        public string slaveProductType { get; set; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public int WeightWay { get; set; }

        /// <summary>
        /// 变动价格
        /// </summary>
        public int PriceVolatile { get; set; }

        /// <summary>
        /// 父商品id
        /// </summary>
        public long ParentId { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string BarCode { get; set; }

        /// <summary>
        /// 商品图片url
        /// </summary>
        public string? ProductImgUrl { get; set; }

        /// <summary>
        /// 小票上打印的商品子序号（如01 02 03）
        /// </summary>
        public string? SubNo { get; set; }

        /// <summary>
        /// 单位ID
        /// </summary>
        public long UnitId { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string? UnitName { get; set; }

        /// <summary>
        ///     单位简称。
        /// </summary>
        public string? ShortName { get; set; }

        /// <summary>
        /// 规格ID
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        /// 规格名称
        /// </summary>
        public string? SpecName { get; set; }

        /// <summary>
        /// 商品类别ID
        /// </summary>
        public long CategoryId { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 商品品牌ID
        /// </summary>
        public long BrandId { get; set; }

        /// <summary>
        /// 品牌
        /// </summary>
        public string? BrandName { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal SaleQuantity { get; set; }

        /// <summary>
        /// 商品单位金额
        /// </summary>
        public decimal ProdUnitAmt { get; set; }

        /// <summary>
        /// 采购价
        /// </summary>
        public decimal PurchasePrice { get; set; }

        /// <summary>
        /// 销售金额
        /// </summary>
        public decimal ProdSalesAmt { get; set; }

        /// <summary>
        /// 原价金额
        /// </summary>
        public decimal OriginalSubtotalAmt { get; set; }

        /// <summary>
        /// 商品售价
        /// </summary>
        public decimal ProdPrice { get; set; }

        /// <summary>
        /// 整单折扣金额
        /// </summary>
        public decimal ProdSubtotalDiscAmt { get; set; }

        #region 列表显示+维护
        /// <summary>
        /// Holds the value behind ProdSubtotalAmt, whose getter and setter only read and write this
        /// member, so the two always hold the same amount.
        /// </summary>
        private decimal _prodSubtotalAmt { get; set; }

        /// <summary>
        /// 应付金额
        /// </summary>
        public decimal ProdSubtotalAmt { get => _prodSubtotalAmt; set => _prodSubtotalAmt = value; }
        #endregion

        /// <summary>
        /// 商品折扣金额
        /// </summary>
        public decimal ProdDiscAmt { get; set; }

        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal ProdPaidAmt { get; set; }

        /// <summary>
        /// 改价原因
        /// </summary>
        public string? BargainReason { get; set; }

        /// <summary>
        /// 促销信息
        /// </summary>
        public string? PromotionInfo { get; set; }

        /// <summary>
        /// 付款时间
        /// </summary>
        public string? PayTime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string? Memo { get; set; }

        /// <summary>
        /// 会员编号
        /// </summary>
        public string? MemberNo { get; set; }

        /// <summary>
        /// 会员名称
        /// </summary>
        public string? ConsumerName { get; set; }

        /// <summary>
        /// 会员手机号
        /// </summary>
        public string? ConsumerPhone { get; set; }

        /// <summary>
        /// 微信Id
        /// </summary>
        public string? OpenId { get; set; }

        /// <summary>
        /// 开票状态
        /// </summary>
        public int InvStatus { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public long MiniUserId { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string? CreateUser { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string? CreateDate { get; set; }

        /// <summary>
        /// 订单商品序列号
        /// </summary>
        public string? OrderProductNo { get; set; }

        /// <summary>
        /// 渠道商品唯一Id
        /// </summary>
        public string? ChannelUniqueId { get; set; }

        /// <summary>
        /// 渠道规格Id
        /// </summary>
        public string? ChannelSpecId { get; set; }

        /// <summary>
        /// 套数包装单价
        /// </summary>
        public decimal PackageUnitAmt { get; set; }

        /// <summary>
        /// 套数包装销售金额
        /// </summary>
        public decimal PackageSalesAmt { get; set; }

        /// <summary>
        /// 套数包装整单折扣金额
        /// </summary>
        public decimal PackageSubtotalDiscAmt { get; set; }

        /// <summary>
        /// 套数包装应收金额
        /// </summary>
        public decimal PackageSubtotalAmt { get; set; }

        /// <summary>
        /// 套数包装商品折扣金额
        /// </summary>
        public decimal PackageDiscAmt { get; set; }

        /// <summary>
        /// 套数包装实收金额
        /// </summary>
        public decimal PackagePaidAmt { get; set; }

        /// <summary>
        /// 组ID（相同组件为一组）
        /// </summary>
        public decimal GroupId { get; set; }

        /// <summary>
        /// 组名称
        /// </summary>
        public decimal GroupName { get; set; }

        /// <summary>
        /// 渠道商品ID
        /// </summary>
        public decimal ChannelProductId { get; set; }

        /// <summary>
        /// 展示说明名称。
        /// </summary>
        public string? ShowName { get; set; }

        /// <summary>
        /// 本地文件路径 
        /// 商品已下载的图片URL
        /// </summary>
        public string? LoaclImageUrl { get; set; }

        /// <summary>
        /// 规格类型
        /// </summary>
        public int SpecType { get; set; }
        /// <summary>
        /// 库存数量
        /// </summary>
        public decimal StockQuantity { get; set; }

        /// <summary>
        /// 包装类型
        /// </summary>
        public int PackageType { get; set; }

        /// <summary>
        /// 主商品库存数量
        /// </summary>
        public decimal MasterInvQuantity { get; set; }

        /// <summary>
        /// 主库存商品Id
        /// </summary>
        public long MasterId { get; set; }

        /// <summary>
        /// 主规格Id
        /// </summary>
        public long MasterSpecId { get; set; }

        /// <summary>
        /// 父商品超卖标志
        /// </summary>
        public string MasterOverSellFlag { get; set; }

        /// <summary>
        /// 父商品单位名称
        /// </summary>
        public string MasterPuName { get; set; }

        /// <summary>       
        ///商品超卖标志
        /// </summary>
        public string OverSellFlag { get; set; }
        /// <summary>
        /// 组合商品是否选中子商品
        /// </summary>
        public ChildrenContactedProductDto ChildProduct { get; set; } = default!;

        /// <summary>
        /// 组合商品的子商品列表
        /// </summary>
        public List<ShoppingCartItem> ShoppingCartComboChildProduct { get; set; } = default!;

        /// <summary>
        /// 带单位重量展示使用,带单位的重量信息
        /// </summary>
        public string ShowWeightUnitName { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal ShowQuantity { get; set; }
        /// <summary>
        /// 是否显示原价
        /// </summary>
        public bool IsShowOriPrice { get; set; } = false;

        /// <summary>
        /// Nullable, so "no member price" (null) stays distinct from a member price of zero. Check
        /// HasValue before using it as a price.
        /// </summary>
        public decimal? VipPrice { get; set; }

        /// <summary>
        /// Defaults to false and is not tied to VipPrice anywhere in this class. Setting one does
        /// not change the other, so callers must keep them consistent.
        /// </summary>
        public bool IsShowMemberPrice { get; set; } = false;
        #endregion

        #region 促销相关
        /// <summary>
        /// 商品挂载的折扣信息
        /// </summary>
        public List<SymeDorOrderDiscountDto> DiscountList { get; set; } = default!;

        /// <summary>
        /// 活动优惠清单
        /// </summary>
        public List<DiscountShowItem> DiscountShowList { get; set; } = default!;
        /// <summary>
        /// 最终标准单价，最终标准单价，仅仅是商品原价和活动统计结果：1、选择了需要执行规则。2、上架价格。同时计算按各个活动叠加明细。
        /// </summary>
        public decimal FinalPrice { get; set; }

        /// <summary>
        /// 皮重。
        /// </summary>
        public decimal Tare { get; set; }

        /// <summary>
        /// 输入的皮重，存储的跟配置单位一致，包含单位换算存储
        /// </summary>
        public decimal TareNotDeductedWeight { get; set; }

        /// <summary>
        /// 输入的皮重，仅用来展示显示的皮重单位的重量
        /// </summary>
        public decimal ShowTareNotDeductedWeight { get; set; }

        /// <summary>
        /// 皮重单位ID
        /// </summary>
        public long TareUnitId { get; set; }

        /// <summary>
        /// 优先执行的活动优惠规则
        /// </summary>
        public ActivityType FirstActivityType { get; set; }

        #endregion         
        /// <summary>
        /// 是否当前行显示扩展的气泡。
        /// </summary>
        public bool ShowPopupEx { get; set; }
        /// <summary>
        /// 是否截断了名称。
        /// </summary>
        public bool IsNameTruncated { get; set; }

        /// <summary>
        /// 是否绑定了包装物。
        /// </summary>
        public bool IsPackgeCode { get; set; } = false;

        /// <summary>
        /// 手动输入的总价。
        /// </summary>
        public decimal? ManualPriceSubtotalAmt { get; set; }
        /// <summary>
        /// 是否手动输入金额。
        /// </summary>
        public bool IsManualPrice { get; set; } = false;
        /// <summary>
        /// 购物车唯一编号
        /// </summary>
        public string CartNo { get; set; }
        /// <summary>
        /// 活动编号，存储单独价格、会员价等基础的规则编号。
        /// </summary>
        public string ActivityNumber { get; set; }

        #region 辅助使用的属性
        /// <summary>
        /// 客户端本地促销折扣金额
        /// </summary>
        public decimal PromotionDiscountMoney { get; set; }

        /// <summary>
        /// Has no initializer, so it is null until set.
        /// </summary>
        public string PromotionRuleTag { get; set; }

        /// <summary>
        /// Defaults to false, so a line counts as an ordinary sale item until code marks it as a
        /// promotion gift.
        /// </summary>
        public bool IsPromoGiveProduct { get; set; } = false;

        /// <summary>
        /// 是否赠品行（促销赠品）
        /// </summary>
        public bool? IsGift => IsPromoGiveProduct;

        /// <summary>
        /// 是否套餐主项（带套餐子商品的行）
        /// </summary>
        public bool IsPackageMaster => ShoppingCartComboChildProduct != null && ShoppingCartComboChildProduct.Count > 0;

        /// <summary>
        /// 赠品所属的促销活动ID
        /// </summary>
        public string ActivityId { get; set; }

        /// <summary>
        /// 原价
        /// </summary>
        public decimal OriginalPrice { get; set; }

        /// <summary>
        /// Has no initializer, so it is null on every line that has not been marked as a gift.
        /// </summary>
        public string GiftProductRuleIndex { get; set; }

        /// <summary>
        /// Has no initializer, so it is null until set.
        /// </summary>
        public string groupRule { get; set; }

        /// <summary>
        /// 组合套餐的子品是否展开
        /// </summary>
        public bool IsExpand { get; set; } = false;


        /// <summary>
        /// 是否组合商品下的子商品且是提出的可选品。
        /// </summary>
        public bool IsComboOptioonProduct { get; set; } = false;

        /// <summary>
        /// 销售方式：1散装，2预包装；来源于商品资料.
        /// </summary>
        public int ProductSaleType { get; set; }
        #endregion

        /// <summary>
        /// 默认数量--商品资料数量
        /// </summary>
        public decimal DefaultQuantity { get; set; }

        /// <summary>
        /// 扣卡数量
        /// </summary>
        public decimal ShopCardSaleNum { get; set; }

        /// <summary>
        ///     子商品选择数量
        /// </summary>
        public decimal ChildProductSelectCount { get; set; }
    }
}
