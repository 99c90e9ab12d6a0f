using CsvHelper.Configuration.Attributes;
using Newtonsoft.Json;
using Order.Core.Enums;
using Order.Infrastructure.Attr;

namespace Order.Core.Models.OrderEntitys
{
    /// <summary>
    /// 订单明细表
    /// </summary>
    [DownloadDataMeta(TableName = "symedor_order_detail")]
    public class SymeDorOrderDetail:OrderBase
    {
        #region Property
        /// <summary>
        /// 订单明细表
        /// </summary>
        [Name("id")]
        public long Id { get; set; }

        /// <summary>
        /// 业务日期
        /// </summary>
        [Name("businessDate")]
        public string BusinessDate { get; set; }

        /// <summary>
        /// 终端编码
        /// </summary>
        [Name("posNo")]
        public string PosNo { get; set; }

        /// <summary>
        /// 乐刷支付商户号
        /// </summary>
        [Name("lcPayMerchantNo")]
        public string LcpayMerchantNo { get; set; }

        /// <summary>
        /// 乐刷支付终端号
        /// </summary>
        [Name("lcPayTerminalNo")]
        public string LcpayTerminalNo { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        [Name("orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        [Name("productSaleNo")]
        public string ProductSaleNo { get; set; }

        /// <summary>
        /// 屏显号
        /// </summary>
        [Name("showNumber")]
        public int ShowNumber { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        [Name("productId")]
        public long ProductId { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [Name("productName")]
        public string ProductName { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        [Name("productType")]
        public int ProductType { get; set; }

        /// <summary>
        /// 称重方式，当商品为称重商品时显示
        /// </summary>
        [Name("weightWay")]
        public int WeightWay { get; set; }

        /// <summary>
        /// 时价，当商品为时价商品时显示
        /// </summary>
        [Name("priceVolatile")]
        public int PriceVolatile { get; set; }

        /// <summary>
        /// 父商品ID
        /// </summary>
        [Name("parentId")]
        public long ParentId { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        [Name("barCode")]
        public string BarCode { get; set; }

        /// <summary>
        /// 商品图片URL地址
        /// </summary>
        [Name("productImgUrl")]
        public string ProductImgUrl { get; set; }

        /// <summary>
        /// 子编号
        /// </summary>
        [Name("subNo")]
        public string SubNo { get; set; }

        /// <summary>
        /// 单位ID
        /// </summary>
        [Name("unitId")]
        public long UnitId { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        [Name("unitName")]
        public string UnitName { get; set; }

        /// <summary>
        /// 简称
        /// </summary>
        [Name("shortName")]
        public string ShortName { get; set; }

        /// <summary>
        /// 规格ID
        /// </summary>
        [Name("specId")]
        public long SpecId { get; set; }

        /// <summary>
        /// 规格名称
        /// </summary>
        [Name("specName")]
        public string SpecName { get; set; }

        /// <summary>
        /// 品类ID
        /// </summary>
        [Name("categoryId")]
        public long CategoryId { get; set; }

        /// <summary>
        /// 品类名称
        /// </summary>
        [Name("categoryName")]
        public string CategoryName { get; set; }

        /// <summary>
        /// 品牌ID
        /// </summary>
        [Name("brandId")]
        public long BrandId { get; set; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        [Name("brandName")]
        public string BrandName { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [Name("quantity")]
        public decimal Quantity { get; set; }

        /// <summary>
        /// 销售数量
        /// </summary>
        [Name("saleQuantity")]
        public decimal SaleQuantity { get; set; }

        /// <summary>
        /// 商品单价
        /// </summary>
        [Name("prodUnitAmt")]
        public decimal ProdUnitAmt { get; set; }

        /// <summary>
        /// 进价
        /// </summary>
        [Name("purchasePrice")]
        public decimal PurchasePrice { get; set; }

        /// <summary>
        /// 商品销售金额
        /// </summary>
        [Name("prodSalesAmt")]
        public decimal ProdSalesAmt { get; set; }

        /// <summary>
        /// 商品优惠小计
        /// </summary>
        [Name("prodSubtotalDiscAmt")]
        public decimal ProdSubtotalDiscAmt { get; set; }

        /// <summary>
        /// 商品实付小计
        /// </summary>
        [Name("prodSubtotalAmt")]
        public decimal ProdSubtotalAmt { get; set; }

        /// <summary>
        /// 商品优惠总额
        /// </summary>
        [Name("prodDiscAmt")]
        public decimal ProdDiscAmt { get; set; }

        /// <summary>
        /// 商品实付总额
        /// </summary>
        [Name("prodPaidAmt")]
        public decimal ProdPaidAmt { get; set; }

        /// <summary>
        /// 议价理由
        /// </summary>
        [Name("bargainReason")]
        public string BargainReason { get; set; }

        /// <summary>
        /// 具体活动
        /// </summary>
        [Name("promotionInfo")]
        public string PromotionInfo { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        [Name("payTime")]
        public string PayTime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Name("memo")]
        public string Memo { get; set; }

        /// <summary>
        /// 会员编号
        /// </summary>
        [Name("memberNo")]
        public string MemberNo { get; set; }

        /// <summary>
        /// 会员名称
        /// </summary>
        [Name("consumerName")]
        public string ConsumerName { get; set; }

        /// <summary>
        /// 会员手机号
        /// </summary>
        [Name("consumerPhone")]
        public string ConsumerPhone { get; set; }

        /// <summary>
        /// 微信OpenId
        /// </summary>
        [Name("openId")]
        public string OpenId { get; set; }

        /// <summary>
        /// 开票状态
        /// </summary>
        [Name("invStatus")]
        public int InvStatus { get; set; }

        /// <summary>
        /// 小程序用户Id
        /// </summary>
        [Name("miniUserId")]
        public long MiniUserId { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        [Name("createUser")]
        public string CreateUser { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Name("createDate")]
        public string CreateDate { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        [Name("modifyUser")]
        public string ModifyUser { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        [Name("modifyDate")]
        public string ModifyDate { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        [Name("storeName")]
        public string StoreName { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        [Name("storeCode")]
        public string StoreCode { get; set; }

        /// <summary>
        /// 收银员Id
        /// </summary>
        [Name("cashierId")]
        public long CashierId { get; set; }

        /// <summary>
        /// 收银员名称
        /// </summary>
        [Name("cashierName")]
        public string CashierName { get; set; }

        /// <summary>
        /// 订单商品编号
        /// </summary>
        [Name("orderProductNo")]
        public string OrderProductNo { get; set; }

        /// <summary>
        /// 渠道唯一ID:商品组合ID-degitType-productId[属性1组合ID-output_number-productId,操作ID-output_number-productId,属性3组合ID***]rns…,
        /// </summary>
        [Name("channelUniqueId")]
        public string ChannelUniqueId { get; set; }

        /// <summary>
        /// 渠道SPEC_ID:DINEIN_11-COMBINATION_2-1,CRBLQ-10023,*’wowbJoC-COMBINATION_2-20,udUq1-10023-OUTPUT_NUMBER-1’
        /// </summary>
        [Name("channelSpecId")]
        public string ChannelSpecId { get; set; }

        /// <summary>
        /// 打包费商品单价
        /// </summary>
        [Name("packageUnitAmt")]
        public decimal PackageUnitAmt { get; set; }

        /// <summary>
        /// 打包费商品销售金额
        /// </summary>
        [Name("packageSalesAmt")]
        public decimal PackageSalesAmt { get; set; }

        /// <summary>
        /// 打包费商品优惠小计
        /// </summary>
        [Name("packageSubtotalDiscAmt")]
        public decimal PackageSubtotalDiscAmt { get; set; }

        /// <summary>
        /// 打包费商品应付小计
        /// </summary>
        [Name("packageSubtotalAmt")]
        public decimal PackageSubtotalAmt { get; set; }

        /// <summary>
        /// 打包费商品优惠总额
        /// </summary>
        [Name("packageDiscAmt")]
        public decimal PackageDiscAmt { get; set; }

        /// <summary>
        /// 打包费商品实付总额
        /// </summary>
        [Name("packagePaidAmt")]
        public decimal PackagePaidAmt { get; set; }

        /// <summary>
        /// 退款状态
        /// </summary>
        [Name("refundStatus")]
        public int RefundStatus { get; set; }

        /// <summary>
        /// 退款商品实付总额
        /// </summary>
        [Name("refundProdPaidAmt")]
        public decimal RefundProdPaidAmt { get; set; }

        /// <summary>
        /// 退款打包费实付总额
        /// </summary>
        [Name("refundPackagePaidAmt")]
        public decimal RefundPackagePaidAmt { get; set; }

        /// <summary>
        /// 退款商品含打包费实付总额
        /// </summary>
        [Name("refundProdTotalPaidAmt")]
        public decimal RefundProdTotalPaidAmt { get; set; }

        /// <summary>
        /// 退款商品优惠总额
        /// </summary>
        [Name("refundProdDiscAmt")]
        public decimal RefundProdDiscAmt { get; set; }

        /// <summary>
        /// 退款商品销售金额
        /// </summary>
        [Name("refundProdSalesAmt")]
        public decimal RefundProdSalesAmt { get; set; }

        /// <summary>
        /// 退款数量
        /// </summary>
        [Name("refundQuantity")]
        public decimal RefundQuantity { get; set; }

        /// <summary>
        /// 组合套餐分组id
        /// </summary>
        [Name("groupId")]
        public decimal GroupId { get; set; }

        /// <summary>
        /// 组合套餐分组名称
        /// </summary>
        [Name("groupName")]
        public string GroupName { get; set; }

        /// <summary>
        /// 多渠道门店平台商品 門徽店的vmall商品識別碼
        /// </summary>
        [Name("channelProductId")]
        public string ChannelProductId { get; set; }

        /// <summary>
        /// 对应的正单退款子项退款单号
        /// </summary>
        [Name("refundProductNo")]
        public string RefundProductNo { get; set; }

        /// <summary>
        /// 非整单退款对应的正单商品子项金额
        /// </summary>
        [Name("originalSubtotalAmt")]
        public decimal OriginalSubtotalAmt { get; set; }

        /// <summary>
        /// 非整单退款对应的正单商品子项单价
        /// </summary>
        [Name("prodPrice")]
        public decimal ProdPrice { get; set; }

        /// <summary>
        /// 商品沽清状态
        /// </summary>
        [Name("productSaleType")]
        public int ProductSaleType { get; set; }

        /// <summary>
        /// 商品核销码
        /// </summary>
        [Name("verifyNo")]
        public string VerifyNo { get; set; }

        /// <summary>
        /// 商品标签
        /// </summary>
        [Name("productTag")]
        public int ProductTag { get; set; }

        /// <summary>
        /// 整单优惠分摊的优惠金额
        /// </summary>
        [Name("prodOrderDiscAmt")]
        public decimal ProdOrderDiscAmt { get; set; }

        /// <summary>
        /// 整单优惠分摊后的金额
        /// </summary>
        [Name("prodOrderAmt")]
        public decimal ProdOrderAmt { get; set; }

        /// <summary>
        /// 退款时整单优惠分摊后的金额
        /// </summary>
        [Name("refundProdOrderAmt")]
        public decimal RefundProdOrderAmt { get; set; }
        #endregion
    }
}
