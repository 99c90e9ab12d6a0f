using System.Collections.Generic;

namespace Cashier.Dtos.Order
{
    /// <summary>
    /// 订单菜品明细
    /// </summary>
    public class SymeDorOrderDetailDto : OrderBaseEntityDto
    {
        /// <summary>
        /// 订单营业日期
        /// </summary>
        public string BusinessDate { get; set; }
        /// <summary>
        /// Ties the line to SymeDorOrderDto.OrderNo. Discounts point at a line through ProductSaleNo,
        /// not through this field.
        /// </summary>
        public string OrderNo { get; set; }
        public string LcpayMerchantNo { get; set; }
        public string LcpayTerminalNo { get; set; }
        /// <summary>
        /// 菜品销售单号
        /// </summary>
        public string ProductSaleNo { get; set; }
        /// <summary>
        /// 菜品显示序号
        /// </summary>
        public int ShowNumber { get; set; }
        /// <summary>
        /// ParentId below is what tells line kinds apart: 0 for a plain dish, the combo's id for a
        /// combo child, and -1 for a combination dish.
        /// </summary>
        public long ProductId { get; set; }
        public string ProductName { get; set; }
        public int ProductType { get; set; }
        public int WeightWay { get; set; }
        /// <summary>
        /// 是否菜品时价并可修改价格
        /// </summary>
        public int PriceVolatile { get; set; }
        /// <summary>
        /// 套餐的菜品，组合的菜品parentId="-1"	
        /// 普通菜品：parentId="0"；
        /// 套餐子菜：parentId=套餐菜品ID
        /// </summary>
        public long ParentId { get; set; }

        public string slaveProductType { get; set; }
        /// <summary>
        /// 当前条码
        /// </summary>
        public string BarCode { get; set; }
        /// <summary>
        /// 菜品缩略图
        /// </summary>
        public string ProductImgUrl { get; set; }
        public string SubNo { get; set; }
        public long UnitId { get; set; }
        public string UnitName { get; set; }

        /// <summary>
        /// 单位简称
        /// </summary>
        public string ShortName { get; set; }
        public long SpecId { get; set; }
        public string SpecName { get; set; }
        public long CategoryId { get; set; }
        public string CategoryName { get; set; }
        public long BrandId { get; set; }
        /// <summary>
        /// Worked example for the amounts below: ProdPrice 20, ProdPaidAmt 15, ProdUnitAmt 20 and
        /// SaleQuantity 2 give ProdDiscAmt 5, ProdSalesAmt 40, ProdSubtotalAmt 30 and
        /// ProdSubtotalDiscAmt 10. The amounts use SaleQuantity, not Quantity.
        /// </summary>
        public string BrandName { get; set; }
        /// <summary>
        /// 菜品数量
        /// </summary>
        public decimal Quantity { get; set; }
        /// <summary>
        /// 菜品销售数量
        /// </summary>
        public decimal SaleQuantity { get; set; }
        /// <summary>
        /// 菜品单价
        /// </summary>
        public decimal ProdUnitAmt { get; set; }
        /// <summary>
        /// 菜品成本价格(用于 套餐加价换购计算 公式：成本 = (加价*菜品/套餐原价))
        /// </summary>
        public decimal PurchasePrice { get; set; }
        /// <summary>
        /// 菜品销售金额(ProdUnitAmt x SaleQuantity)
        /// </summary>
        public decimal ProdSalesAmt { get; set; }
        /// <summary>
        /// 菜品小记折扣 = （菜品标准价 - 菜品最终优惠价）*销售数量  = 折扣金额 后付折扣+菜品支付优惠,=ProdSubtotalAmt-ProdPaidAmt
        /// </summary>
        public decimal ProdSubtotalDiscAmt { get; set; }
        /// <summary>
        /// 菜品小记 = 菜品最终优惠价 * 销售数量 = ProdPaidAmt*SaleQuantity
        /// </summary>
        public decimal ProdSubtotalAmt { get; set; }
        /// <summary>
        /// 菜品单价（不计算促销活动）
        /// </summary>
        public decimal ProdPrice { get; set; }
        /// <summary>
        /// 菜品单件优惠 = ProdPrice - ProdPaidAmt	
        /// </summary>
        public decimal ProdDiscAmt { get; set; }
        /// <summary>
        /// 菜品实付单价 例子- 如果有double 因为测试最后根据实际价格和数量最后乘积 作为最终价格有问题
        /// </summary>
        public decimal ProdPaidAmt { get; set; }
        /// <summary>
        /// 讲价原因
        /// </summary>
        public string BargainReason { get; set; }
        /// <summary>
        /// 活动类型
        /// </summary>
        public int ActivityType { get; set; }
        /// <summary>
        /// 优惠方式
        /// </summary>
        public int DiscountMode { get; set; }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal DiscountAmount { get; set; }
        /// <summary>
        /// 优惠备注
        /// </summary>
        public string DiscountRemark { get; set; }
        /// <summary>
        /// 促销活动信息 JSON
        /// </summary>
        public string PromotionInfo { get; set; }
        /// <summary>
        /// 菜品制作完成时间
        /// </summary>
        public string PayTime { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// These member fields repeat those on SymeDorOrderDto, and nothing in this type keeps them
        /// equal.
        /// </summary>
        public string MemberNo { get; set; }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string ConsumerName { get; set; }
        /// <summary>
        /// 使用的会员登录手机号
        /// </summary>
        public string ConsumerPhone { get; set; }
        /// <summary>
        /// 下单的小程序会员账号open_id
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// 下单的小程序会员账户ID
        /// </summary>
        public long MiniUserId { get; set; }
        /// <summary>
        /// 冲正状态 0=未冲正 1=已经冲正退货
        /// </summary>
        public int InvStatus { get; set; }
        /// <summary>
        /// Audit fields are plain strings, so dates carry whatever format the writer used.
        /// </summary>
        public string CreateUser { get; set; }
        public string CreateDate { get; set; }
        public string ModifyUser { get; set; }
        public string ModifyDate { get; set; }
        public string OrderProductNo { get; set; }
        public string ChannelUniqueId { get; set; }
        /// <summary>
        /// The package fee fields below mirror the dish amounts: a PackageUnitAmt of 1 on a
        /// quantity of 3 gives a PackageSalesAmt of 3.
        /// </summary>
        public string ChannelSpecId { get; set; }
        /// <summary>
        /// 包装费单价
        /// </summary>
        public decimal PackageUnitAmt { get; set; }
        /// <summary>
        /// 包装费销售额(packageUnitAmt*数量)
        /// </summary>
        public decimal PackageSalesAmt { get; set; }
        /// <summary>
        /// 包装费小记折扣(促销抵扣等额)
        /// </summary>
        public decimal PackageSubtotalDiscAmt { get; set; }
        /// <summary>
        /// 包装费小记
        /// </summary>
        public decimal PackageSubtotalAmt { get; set; }
        /// <summary>
        /// 包装费置换产品的优惠额
        /// </summary>
        public decimal PackageDiscAmt { get; set; }
        /// <summary>
        /// 包装费实付金额
        /// </summary>
        public decimal PackagePaidAmt { get; set; }
        /// <summary>
        /// 0 未退 1部分退 2全退
        /// </summary>
        public int RefundStatus { get; set; }
        /// <summary>
        /// 退款实付产品金额
        /// </summary>
        public decimal RefundProdPaidAmt { get; set; }
        /// <summary>
        /// 退款包装费
        /// </summary>
        public decimal RefundPackagePaidAmt { get; set; }
        /// <summary>
        /// 退款商品实付总额
        /// 菜品退款优惠总额(计算整品和分品退款后未退菜品的优惠财务要单独算优惠)
        /// </summary>
        public decimal RefundProdTotalPaidAmt { get; set; }
        /// <summary>
        /// 已退菜品优惠额(（实）累计退款额 -（标）累计退款额)
        /// </summary>
        public decimal RefundProdDiscAmt { get; set; }
        /// <summary>
        /// 已退菜品销售金额（标）	比如标准价金额
        /// </summary>
        public decimal RefundProdSalesAmt { get; set; }
        /// <summary>
        /// 退菜数量菜品退货数量
        /// </summary>
        public decimal RefundQuantity { get; set; }
        /// <summary>
        /// GroupId is a decimal, unlike the long ids above, so comparing it with them needs a
        /// conversion.
        /// </summary>
        public decimal GroupId { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// OriginalSubtotalAmt keeps the subtotal from before correction, while ProdSubtotalAmt
        /// moves with the correction.
        /// </summary>
        public string ChannelProductId { get; set; }
        /// <summary>
        /// 存储退款单 ProductSaleNo
        /// </summary>
        public string RefundProductNo { get; set; }
        /// <summary>
        /// 原优惠小记金额,记录校正前的小记原始金额，校正前小记价随校正金额变化
        ///例子 如果原价20 社交卡guest vip卡优惠5 微信支付抹掉 0.87 前端用户实物是系统主动零头抹掉
        /// </summary>
        public decimal OriginalSubtotalAmt { get; set; }
        /// <summary>
        /// 是否是人工输入的价格
        ///     0-启用系统价格 1-人工输入
        /// </summary>
        public bool IsManualPrice { get; set; }
        /// <summary>
        /// 菜品会员优惠单价
        /// </summary>
        public decimal? Vipprice { get; set; }
        /// <summary>
        /// VIP级别会员优惠价
        /// </summary>
        public decimal VipPrice1 { get; set; }
        /// <summary>
        /// 菜品会员优惠价2
        /// </summary>
        public decimal VipPrice2 { get; set; }
        /// <summary>
        /// 菜品会员优惠价3
        /// </summary>
        public decimal VipPrice3 { get; set; }
        /// <summary>
        /// 菜品会员优惠价4
        /// </summary>
        public decimal VipPrice4 { get; set; }
        /// <summary>
        /// 菜品会员优惠价5
        /// </summary>
        public decimal VipPrice5 { get; set; }
        /// <summary>
        /// 菜品分摊优惠校正金额
        /// </summary>
        public List<SymeDorOrderDiscountDto> DiscountList { get; set; }
        /// <summary>
        /// DiscountList and ShoppingCartComboChildProduct start null, unlike the lists on
        /// LsOrderEntityDto, so check them before iterating.
        /// </summary>
        public string? GroupRule { get; set; }
        /// <summary>
        /// ProductTag below is a bit set: with 1 and 2 as flags, a value of 3 carries both, so test
        /// a tag with a bitwise and rather than equality.
        /// </summary>
        public int ProductSaleType { get; set; }
        /// <summary>
        /// 券码
        /// </summary>
        public string VerifyNo { get; set; }
        /// <summary>
        /// 菜品标签
        /// 用法：按位  比如 1 上汤 2 招牌
        /// </summary>
        public int ProductTag { get; set; }
        /// <summary>
        /// 菜品优惠金额（菜品优惠共摊）
        /// </summary>
        public decimal ProdOrderDiscAmt { get; set; }
        /// <summary>
        /// 菜品应收金额（菜品优惠共摊）
        /// </summary>
        public decimal ProdOrderAmt { get; set; }

        /// <summary>
        /// 组合套餐包含规格为必选时特有额外信息
        /// </summary>
        public List<SymeDorOrderDetailDto> ShoppingCartComboChildProduct { get; set; }
        /// <summary>
        /// 上级品类id
        /// </summary>
        public long ParentCategoryId { get; set; }
        /// <summary>
        /// 上级品类名称
        /// </summary>
        public string ParentCategoryName { get; set; }
    }
}
