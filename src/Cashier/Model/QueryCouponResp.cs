/*
 * Describes the result of looking up a group-buy coupon and the paged history of coupon
 * verifications. QueryCouponResp and ResponseDataListCouponVerifyInfoResule each convert the
 * inherited Data in Direct mode when ActualData is first read. The lookup result nests coupon
 * serials, sub-product groups with their items, and a retail group-buy configuration with its own
 * product items. The verification result pairs a page of records with paging counters.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
using Cashier.Model;
using Cashier.Common.Http;namespace Cashier.ApplicationLayer.Models.Coupon.Response
{
    public class  QueryCouponResp:ApiResponse
    {
        /// <summary>
        /// The lambda defers reading Data until ActualData is first accessed. Once a non-null
        /// GroupBuyQueryCouponResp is built, it is reused even if Data is later replaced.
        /// </summary>
        private readonly CachedProperty<GroupBuyQueryCouponResp> _actualData;
        /// <summary>
        /// Each read goes through CachedProperty.Value, so the first read pays for the JSON
        /// conversion. Any conversion error from mismatched data surfaces from this getter.
        /// </summary>
        public GroupBuyQueryCouponResp ActualData { get { return _actualData.Value; } }
        public QueryCouponResp() { _actualData = new CachedProperty<GroupBuyQueryCouponResp>(() => Data); }
    }
    /// <summary>
    /// Most numeric members here are non-nullable int or decimal. Because nulls are ignored on
    /// read, a missing or null field leaves them at 0, which matches none of the channel, coupon or
    /// verification types listed, so 0 may mean the field was absent. SalePrice arrives as a string
    /// while OrgPrice is a decimal, so SalePrice must be converted before the two can be compared.
    /// </summary>
    public class GroupBuyQueryCouponResp
    {
        /// <summary>
        /// 渠道 1. 抖音团购 2. 快手团购 3 拼多多 4。美团团购 5. 腾讯团购  
        /// </summary>
        [JsonProperty("channelType", NullValueHandling = NullValueHandling.Ignore)]
        public int ChannelType { get; set; }

        /// <summary>
        /// 优惠券到期时间
        /// </summary>
        [JsonProperty("couponEndTime", NullValueHandling = NullValueHandling.Ignore)]
        public string CouponEndTime { get; set; }

        /// <summary>
        /// 序列号列表
        /// </summary>
        [JsonProperty("couponInfos", NullValueHandling = NullValueHandling.Ignore)]
        public List<CouponInfo> CouponInfos { get; set; }

        /// <summary>
        /// 券包数量
        /// </summary>
        [JsonProperty("couponNum", NullValueHandling = NullValueHandling.Ignore)]
        public int CouponNum { get; set; }

        /// <summary>
        /// 该产品下暂未使用优惠券总数
        /// </summary>
        [JsonProperty("couponTotalNum", NullValueHandling = NullValueHandling.Ignore)]
        public int CouponTotalNum { get; set; }

        /// <summary>
        /// 优惠券类型 计次:1,计数:2
        /// </summary>
        [JsonProperty("couponType", NullValueHandling = NullValueHandling.Ignore)]
        public int CouponType { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [JsonProperty("memo", NullValueHandling = NullValueHandling.Ignore)]
        public string Memo { get; set; }

        /// <summary>
        /// 产品原价
        /// </summary>
        [JsonProperty("orgPrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal OrgPrice { get; set; }

        /// <summary>
        /// 团购SKU名称
        /// </summary>
        [JsonProperty("productName", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductName { get; set; }

        /// <summary>
        /// 零售团购配置对象
        /// </summary>
        [JsonProperty("retailTgConfig", NullValueHandling = NullValueHandling.Ignore)]
        public TgConfigDetailDTO RetailTgConfig { get; set; }

        /// <summary>
        /// 产品售价
        /// </summary>
        [JsonProperty("salePrice", NullValueHandling = NullValueHandling.Ignore)]
        public string SalePrice { get; set; }

        /// <summary>
        /// 子产品配置列表
        /// </summary>
        [JsonProperty("subProductGroupList", NullValueHandling = NullValueHandling.Ignore)]
        public SubProductGroup[] SubProductGroupList { get; set; }

        /// <summary>
        /// 子产品总数量（暂未使用）
        /// </summary>
        [JsonProperty("totalProductNum", NullValueHandling = NullValueHandling.Ignore)]
        public int TotalProductNum { get; set; }

        /// <summary>
        /// 核销类型 1抖音核销 ,2 快手核销
        /// </summary>
        [JsonProperty("verificationType", NullValueHandling = NullValueHandling.Ignore)]
        public int VerificationType { get; set; }

        /// <summary>
        /// 核销验证令牌
        /// </summary>
        [JsonProperty("verifyToken", NullValueHandling = NullValueHandling.Ignore)]
        public string VerifyToken { get; set; }
        /// <summary>
        /// Unlike ChannelType, ChannelId is a string, so an absent value stays null rather than
        /// becoming 0.
        /// </summary>
        [JsonProperty("channelId", NullValueHandling = NullValueHandling.Ignore)]
        public string ChannelId { get; set; }
    }

    /// <summary>
    /// Represents one serial in the coupon package. When useStatus is missing, UseStatus defaults
    /// to 0, the same number documented for an available coupon.
    /// </summary>
    public class  CouponInfo
    {
        /// <summary>
        /// 券号
        /// </summary>
        [JsonProperty("couponNo", NullValueHandling = NullValueHandling.Ignore)]
        public string CouponNo { get; set; }

        /// <summary>
        /// 券状态 可用：0  已用：1
        /// </summary>
        [JsonProperty("useStatus", NullValueHandling = NullValueHandling.Ignore)]
        public int UseStatus { get; set; }
    }

    /// <summary>
    /// Represents a group of sub-products from which PickNum items are chosen, with List holding
    /// the candidates. Nothing here checks PickNum against the length of List or applies Repeat;
    /// the values stay exactly as sent, and List may be null.
    /// </summary>
    public class  SubProductGroup
    {
        /// <summary>
        /// 分组名称
        /// </summary>
        [JsonProperty("groupName", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupName { get; set; }

        /// <summary>
        /// 组类型
        /// </summary>
        [JsonProperty("groupType", NullValueHandling = NullValueHandling.Ignore)]
        public int GroupType { get; set; }

        /// <summary>
        /// 列表
        /// </summary>
        [JsonProperty("list", NullValueHandling = NullValueHandling.Ignore)]
        public GroupBuyProductInfo[] List { get; set; }

        /// <summary>
        /// 选择数量
        /// </summary>
        [JsonProperty("pickNum", NullValueHandling = NullValueHandling.Ignore)]
        public int PickNum { get; set; }

        /// <summary>
        /// 子产品可重复数量 0不可重复 1可重复
        /// </summary>
        [JsonProperty("repeat", NullValueHandling = NullValueHandling.Ignore)]
        public int Repeat { get; set; }
    }

    /// <summary>
    /// Quantity is long?, so a sub-product sent without a quantity stays null instead of 0.
    /// </summary>
    public class  GroupBuyProductInfo
    {
        /// <summary>
        /// 子产品名称
        /// </summary>
        [JsonProperty("productName", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductName { get; set; }

        /// <summary>
        /// 子产品数量
        /// </summary>
        [JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
        public long? Quantity { get; set; }

        /// <summary>
        /// 子产品单位
        /// </summary>
        [JsonProperty("unitName", NullValueHandling = NullValueHandling.Ignore)]
        public string UnitName { get; set; }
    }

    /// <summary>
    /// ProductList is null when the server omits it. TgId, TgChannel, TgScopeType and TgType fall
    /// back to 0 when absent, which is outside every value listed for them.
    /// </summary>
    public class  TgConfigDetailDTO
    {
        /// <summary>
        /// 套餐包含子产品; tgType=1时返回此节点数据
        /// </summary>
        [JsonProperty("productList", NullValueHandling = NullValueHandling.Ignore)]
        public List<TgProductItemDTO> ProductList { get; set; }

        /// <summary>
        /// 电商团购渠道:1，抖音团购;行业团购自定义：2
        /// </summary>
        [JsonProperty("tgChannel", NullValueHandling = NullValueHandling.Ignore)]
        public int TgChannel { get; set; }

        /// <summary>
        /// 团购关联ID
        /// </summary>
        [JsonProperty("tgId", NullValueHandling = NullValueHandling.Ignore)]
        public long TgId { get; set; }

        /// <summary>
        /// 使用范围：1，部分产品
        /// </summary>
        [JsonProperty("tgScopeType", NullValueHandling = NullValueHandling.Ignore)]
        public int TgScopeType { get; set; }

        /// <summary>
        /// 套餐类型:1，固定套餐;2,自由套餐
        /// </summary>
        [JsonProperty("tgType", NullValueHandling = NullValueHandling.Ignore)]
        public int TgType { get; set; }
    }

    /// <summary>
    /// ProdNum is a decimal, so a fractional package quantity is kept. ProductId and SpecId are
    /// non-nullable longs that read 0 when absent.
    /// </summary>
    public class  TgProductItemDTO
    {
        /// <summary>
        /// 套餐数量
        /// </summary>
        [JsonProperty("prodNum", NullValueHandling = NullValueHandling.Ignore)]
        public decimal ProdNum { get; set; }

        /// <summary>
        /// 子产品ID
        /// </summary>
        [JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
        public long ProductId { get; set; }

        /// <summary>
        /// 子产品规格ID
        /// </summary>
        [JsonProperty("specId", NullValueHandling = NullValueHandling.Ignore)]
        public long SpecId { get; set; }
        /// <summary>
        /// ProductName, Unit and BarCode are strings that stay null when omitted, while SalePrice
        /// and GroupBuyProductItemType drop to 0.
        /// </summary>
        [JsonProperty("productName", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductName { get; set; }

        /// <summary>
        /// 子产品售价
        /// </summary>
        [JsonProperty("salePrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal SalePrice { get; set; }

        /// <summary>
        /// 子产品单位
        /// </summary>
        [JsonProperty("unit", NullValueHandling = NullValueHandling.Ignore)]
        public string Unit { get; set; }

        /// <summary>
        /// 子产品条码
        /// </summary>
        [JsonProperty("barCode", NullValueHandling = NullValueHandling.Ignore)]
        public string BarCode { get; set; }

        /// <summary>
        /// 团购商品项类型
        /// </summary>
        [JsonProperty("groupBuyProductItemType", NullValueHandling = NullValueHandling.Ignore)]
        public int GroupBuyProductItemType { get; set; }
    }

    public class ResponseDataListCouponVerifyInfoResule:ApiResponse
    {
         /// <summary>
         /// Data is converted on the first ActualData read into one page of verification records,
         /// and the first non-null result is kept.
         /// </summary>
         private readonly CachedProperty<ResponseDataListCouponVerifyInfoResp> _actualData;
        public ResponseDataListCouponVerifyInfoResp ActualData { get => _actualData.Value; }
        public ResponseDataListCouponVerifyInfoResule()
        {
            _actualData = new CachedProperty<ResponseDataListCouponVerifyInfoResp>(() => Data);
        }
    }
    /// <summary>
    /// All paging fields are nullable, so a response without them leaves nulls rather than zeros.
    /// Records is null when its key is absent, so check it before iterating. The JSON names come
    /// from the attributes, so renaming the lower-case C# properties does not change what is read.
    /// </summary>
    public class ResponseDataListCouponVerifyInfoResp
    {
        /// <summary>
        /// 查询结果
        /// </summary>
        [JsonProperty("records", NullValueHandling = NullValueHandling.Ignore)]
        public CouponVerifyInfoBean[] Records { get; set; }

        /// <summary>
        /// 页码
        /// </summary>
        [JsonProperty("pageNum", NullValueHandling = NullValueHandling.Ignore)]
        public long? pageNum { get; set; }

        /// <summary>
        /// 符合条件数据记录总数
        /// </summary>
        [JsonProperty("total", NullValueHandling = NullValueHandling.Ignore)]
        public long? total { get; set; }

        /// <summary>
        /// 总页数
        /// </summary>
        [JsonProperty("pages", NullValueHandling = NullValueHandling.Ignore)]
        public long? pages { get; set; }

        /// <summary>
        /// 是否为最后一页
        /// </summary>
        [JsonProperty("lastPage", NullValueHandling = NullValueHandling.Ignore)]
        public bool? LastPage { get; set; }

        /// <summary>
        /// 每页数量
        /// </summary>
        [JsonProperty("pageSize", NullValueHandling = NullValueHandling.Ignore)]
        public long? pageSize { get; set; }
    }

    /// <summary>
    /// ActAmt and OrgAmt are double?, unlike the decimal prices elsewhere, so sums over them are
    /// subject to binary floating-point rounding. RevokeTime and VerifyTime are kept as unparsed
    /// strings.
    /// </summary>
    public class CouponVerifyInfoBean
    {
        /// <summary>
        /// 实际支付金额
        /// </summary>
        [JsonProperty("actAmt", NullValueHandling = NullValueHandling.Ignore)]
        public double? ActAmt { get; set; }

        /// <summary>
        /// 撤券验证状态：0、正常, 1、撤销, 2、冲正
        /// </summary>
        [JsonProperty("cancelStatus", NullValueHandling = NullValueHandling.Ignore)]
        public long? CancelStatus { get; set; }

        /// <summary>
        /// 券核销系统；1、微信；2、抖音；3、快手；4、拼多多、5、美团、9、微盟、10、电子能效券、
        /// 19、会展、20、微商城、21、物业、22、黄金珠宝
        /// </summary>
        [JsonProperty("couponChannel", NullValueHandling = NullValueHandling.Ignore)]
        public long? CouponChannel { get; set; }

        /// <summary>
        /// 优惠券名称
        /// </summary>
        [JsonProperty("couponName", NullValueHandling = NullValueHandling.Ignore)]
        public string CouponName { get; set; }

        /// <summary>
        /// 优惠券号
        /// </summary>
        [JsonProperty("couponNo", NullValueHandling = NullValueHandling.Ignore)]
        public string CouponNo { get; set; }

        /// <summary>
        /// 1、计次券；2、计金额券
        /// </summary>
        [JsonProperty("couponType", NullValueHandling = NullValueHandling.Ignore)]
        public long? CouponType { get; set; }
        [JsonProperty("orderNo", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderNo { get; set; }

        /// <summary>
        /// 优惠券原始金额
        /// </summary>
        [JsonProperty("orgAmt", NullValueHandling = NullValueHandling.Ignore)]
        public double? OrgAmt { get; set; }

        /// <summary>
        /// 券撤销时间
        /// </summary>
        [JsonProperty("revokeTime", NullValueHandling = NullValueHandling.Ignore)]
        public string RevokeTime { get; set; }

        /// <summary>
        /// 验券流水号
        /// </summary>
        [JsonProperty("verifyNo", NullValueHandling = NullValueHandling.Ignore)]
        public string VerifyNo { get; set; }

        /// <summary>
        /// 验证状态：0、验证通过，1、验证失败
        /// </summary>
        [JsonProperty("verifyStatus", NullValueHandling = NullValueHandling.Ignore)]
        public long? VerifyStatus { get; set; }

        /// <summary>
        /// 券验证时间
        /// </summary>
        [JsonProperty("verifyTime", NullValueHandling = NullValueHandling.Ignore)]
        public string VerifyTime { get; set; }
    }
}
