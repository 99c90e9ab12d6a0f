/*
 * Defines the response payloads for querying an order, a refund and a shared payment code.
 * QueryOrderResp, RefundResp and SharePayCodeResultModel each extend ApiResponse. Each exposes an
 * ActualData property that, on its first read with Data present, builds a typed object from the
 * inherited Data through ToDynamicObject and caches it in a private field. QueryOrderData and
 * RefundRespData both group one Order header with lists of detail lines, payment flows and
 * discounts. RefundRespData adds a second group of the same types under update-prefixed names.
 * Apart from those three ActualData properties, every class here holds only auto-properties.
 */
using DapperExtensions.Mapper;
using Newtonsoft.Json;
using Order.Infrastructure.Attr;
using System.Collections.Generic;
using Cashier.Common;
using Cashier.Common.Http;
using CsvHelper.Configuration.Attributes;
using System.Text.Json;

namespace Order.Core.Models.Response
{
    public class PayResBase
    {

    }

    public class QueryOrderResp : ApiResponse
    {
        /// <summary>
        /// Cache for the converted payload. It stays null until ActualData is first read while Data
        /// is non-null, or until the setter assigns it.
        /// </summary>
        private QueryOrderData _actualData;
        public QueryOrderData ActualData {
            get
            {
                // Conversion runs only when nothing is cached and Data exists, so one non-null
                // result is computed once and reused. If Data is null the getter returns null
                // without caching. If the conversion itself yields null, the next read tries
                // again. Once a value is cached, later changes to Data are not reflected.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<QueryOrderData>();
                }
                return _actualData;
            }
            // Assigning replaces the cache outright, so a caller can supply a payload without
            // going through Data. Assigning null makes the next read convert Data again.
            set => _actualData = value;
        }
    }
    /// <summary>
    /// Order header used by QueryOrderData.order and by RefundRespData's order and updateOrder.
    /// Inside this namespace the simple name Order binds to this class rather than to the root
    /// Order namespace. Code here that needs that namespace must qualify it with global::.
    /// </summary>
    public class Order
    {
        /// <summary>
        /// Money fields in this class are decimal. Times and dates such as businessDate, orderTime
        /// and payTime are plain strings in whatever format the payload carries, so no parsing or
        /// time-zone handling happens here.
        /// </summary>
        public decimal amt { get; set; }
        public long brandGroupId { get; set; }
        /// <summary>
        ///     营业日
        /// </summary>
        public string businessDate { get; set; }
        /// <summary>
        ///     收银员id
        /// </summary>
        public long cashierId { get; set; }
        /// <summary>
        ///     收银员姓名
        /// </summary>
        public string cashierName { get; set; }
        public string channelAppId { get; set; }
        public string channelOrderNo { get; set; }
        public string channelStoreId { get; set; }
        public string closeTime { get; set; }
        /// <summary>
        ///     完成时间
        /// </summary>
        public string completedTime { get; set; }
        public string confirmTime { get; set; }
        public string consumerName { get; set; }
        public string consumerPhone { get; set; }
        public string createDate { get; set; }
        public string createUser { get; set; }
        /// <summary>
        /// Amounts come in pairs such as deliveryAmt and deliveryPaidAmt, packageAmt and
        /// packagePaidAmt, and otherAmt and otherPaidAmt. Refund fields further down mirror the
        /// paid side, for example refundDeliveryPaidAmt, refundPackagePaidAmt and
        /// refundOtherPaidAmt.
        /// </summary>
        public decimal deliveryAmt { get; set; }
        public decimal deliveryPaidAmt { get; set; }
        public int deliveryStatus { get; set; }
        public int deliveryType { get; set; }
        public decimal discAmt { get; set; }
        public decimal discStoreAmt { get; set; }
        public string estimateArrivalTime { get; set; }
        public int foodType { get; set; }
        /// <summary>
        /// id is int here, while storeId, tenantId, cashierId and operatorId are long, so an
        /// identifier beyond the int range fits those fields but not id.
        /// </summary>
        public int id { get; set; }
        public string ipAddress { get; set; }
        public string lcpayMerchantNo { get; set; }
        public string lcpayTerminalNo { get; set; }
        /// <summary>
        ///     特惠码信息
        /// </summary>
        public int lowIncome { get; set; }
        public string memberNo { get; set; }
        public string memo { get; set; }
        public int miniUserId { get; set; }
        public string modifyDate { get; set; }
        public string modifyUser { get; set; }
        public string openId { get; set; }
        public long operatorId { get; set; }
        public string operatorName { get; set; }
        public int orderChannel { get; set; }
        public string orderNo { get; set; }
        /// <summary>
        ///     订单来源
        /// </summary>
        public int orderSource { get; set; }
        public int orderStatus { get; set; }
        public string orderTime { get; set; }
        public decimal otherAmt { get; set; }
        public decimal otherPaidAmt { get; set; }
        public decimal packageAmt { get; set; }
        public decimal packagePaidAmt { get; set; }
        public int packageType { get; set; }
        public decimal paidAmt { get; set; }
        public int payStatus { get; set; }
        public string payTime { get; set; }
        /// <summary>
        /// payType is a string in this class, whereas OrderFlowNewListItem.payType is an int, so
        /// values must be converted when matched across the two.
        /// </summary>
        public string payType { get; set; }
        public string pickUpTime { get; set; }
        public string pmSign { get; set; }
        public string posNo { get; set; }
        /// <summary>
        ///     商品金额
        /// </summary>
        public decimal prodAmt { get; set; }
        /// <summary>
        ///     出餐完成时间
        /// </summary>
        public string prodCplTime { get; set; }
        /// <summary>
        /// prodNum is decimal, so a product count here can be fractional. OrderCashierDetailData
        /// keeps its prodNum as int, so copying across needs rounding or truncation.
        /// </summary>
        public decimal prodNum { get; set; }
        public decimal prodPaidAmt { get; set; }
        public decimal receiveAmt { get; set; }
        public string recipientAddress { get; set; }
        public string recipientName { get; set; }
        public string recipientPhone { get; set; }
        public string recipientPhoneDesensitization { get; set; }
        public decimal refundDeliveryPaidAmt { get; set; }
        public string refundOrderNo { get; set; }
        public string refundOrderTime { get; set; }
        public decimal refundOtherPaidAmt { get; set; }
        public decimal refundPackagePaidAmt { get; set; }
        public decimal refundPaidAmt { get; set; }
        public decimal refundProdPaidAmt { get; set; }
        public decimal refundQuantity { get; set; }
        public string refundReason { get; set; }
        public decimal refundReceiveAmt { get; set; }
        public int refundStatus { get; set; }
        public decimal refundTablePaidAmt { get; set; }
        public int reminder { get; set; }
        public int reservationType { get; set; }
        /// <summary>
        ///     服务费
        /// </summary>
        public decimal serviceAmt { get; set; }
        /// <summary>
        ///     班次编号
        /// </summary>
        public string shiftNo { get; set; }
        public int sqtNeedInvoice { get; set; }
        public long storeId { get; set; }
        /// <summary>
        ///     门店名称
        /// </summary>
        public string storeName { get; set; }
        /// <summary>
        ///     外卖单号
        /// </summary>
        public string takeNo { get; set; }
        public long tenantId { get; set; }
        public string traceNo { get; set; }
        public string traceTime { get; set; }
        /// <summary>
        /// 订单标签
        /// </summary>
        public string tradeTag { get; set; }
    }
    /// <summary>
    /// Element type of QueryOrderData.orderDetailNewList and of both RefundRespData detail lists,
    /// so a property added here appears in all three.
    /// </summary>
    public class OrderDetailNewListItem
    {
        public string barCode { get; set; }
        public string bargainReason { get; set; }
        public long brandId { get; set; }
        public string brandName { get; set; }
        public string businessDate { get; set; }
        public long cashierId { get; set; }
        public string cashierName { get; set; }
        public long categoryId { get; set; }
        public string categoryName { get; set; }
        public string channelSpecId { get; set; }
        public string channelUniqueId { get; set; }
        public string consumerName { get; set; }
        public string consumerPhone { get; set; }
        public string createDate { get; set; }
        public string createUser { get; set; }
        public string groupName { get; set; }
        public long id { get; set; }
        public int invStatus { get; set; }
        public string lcPayMerchantNo { get; set; }
        public string lcPayTerminalNo { get; set; }
        public string memberNo { get; set; }
        public string memo { get; set; }
        public int miniUserId { get; set; }
        public string modifyDate { get; set; }
        public string modifyUser { get; set; }
        public string openId { get; set; }
        public string orderNo { get; set; }
        public string orderProductNo { get; set; }
        public decimal originalSubtotalAmt { get; set; }
        public decimal packageDiscAmt { get; set; }
        public decimal packagePaidAmt { get; set; }
        public decimal packageSalesAmt { get; set; }
        public decimal packageSubtotalAmt { get; set; }
        public decimal packageSubtotalDiscAmt { get; set; }
        public decimal packageUnitAmt { get; set; }
        public long parentId { get; set; }
        public string payTime { get; set; }
        public string posNo { get; set; }
        public int priceVolatile { get; set; }
        public decimal prodDiscAmt { get; set; }
        public decimal prodPaidAmt { get; set; }
        public decimal prodPrice { get; set; }
        public decimal prodSalesAmt { get; set; }
        public decimal prodSubtotalAmt { get; set; }
        public decimal prodSubtotalDiscAmt { get; set; }
        public decimal prodUnitAmt { get; set; }
        public long productId { get; set; }
        public string productImgUrl { get; set; }
        public string productName { get; set; }
        public string productSaleNo { get; set; }
        public int productType { get; set; }
        public string promotionInfo { get; set; }
        public decimal purchasePrice { get; set; }
        public decimal quantity { get; set; }
        public decimal refundPackagePaidAmt { get; set; }
        /// <summary>
        ///     已退优惠金额
        /// </summary>
        public decimal refundProdDiscAmt { get; set; }
        /// <summary>
        ///     退或应收
        /// </summary>
        public decimal refundProdPaidAmt { get; set; }
        public decimal refundProdSalesAmt { get; set; }
        /// <summary>
        ///     退或金额
        /// </summary>
        public decimal refundProdTotalPaidAmt { get; set; }
        /// <summary>
        ///     退或原价
        /// </summary>
        public decimal refundProdOrderAmt { get; set; }
        public string refundProductNo { get; set; }
        /// <summary>
        /// salesQuantity, saleQuantity, quantity and refundQuantity are separate decimal properties
        /// with no link between them in this type, so none can be assumed to equal another.
        /// </summary>
        public decimal salesQuantity { get; set; }
        public decimal refundQuantity { get; set; }
        /// <summary>
        ///     退菜状态 0：默认 1:退菜
        /// </summary>
        public int refundStatus { get; set; }
        public decimal saleQuantity { get; set; }
        public string shortName { get; set; }
        public int showNumber { get; set; }
        public long specId { get; set; }
        public string specName { get; set; }
        public string storeCode { get; set; }
        public long storeId { get; set; }
        public string storeName { get; set; }
        public string subNo { get; set; }
        public long tenantId { get; set; }
        public long unitId { get; set; }
        public string unitName { get; set; }
        public int weightWay { get; set; }
        /// <summary>
        ///     商品类型
        ///     '0正常商品;1服务费;2打包盒'
        /// </summary>
        public string productSaleType { get; set; }
        public string verifyNo { get; set; }
        public string productTag { get; set; }
    }
    /// <summary>
    /// Element type of the flow lists in QueryOrderData and RefundRespData. Amounts are decimal,
    /// while payType, payStatusCode and refundStatus are int codes.
    /// </summary>
    public class OrderFlowNewListItem
    {
        public long brandGroupId { get; set; }
        public string businessDate { get; set; }
        public decimal changeAmt { get; set; }
        public string consumerName { get; set; }
        public string consumerPhone { get; set; }
        public string createTime { get; set; }
        public decimal discAmt { get; set; }
        public long id { get; set; }
        public string lcPayMerchantNo { get; set; }
        public string lcPayTerminalNo { get; set; }
        public string memberNo { get; set; }
        public long miniUserId { get; set; }
        public string openId { get; set; }
        public long operatorId { get; set; }
        public int orderChannel { get; set; }
        public string orderNo { get; set; }
        public int orderSource { get; set; }
        public string outTradeNo { get; set; }
        public decimal paidAmt { get; set; }
        public string payFlowNo { get; set; }
        public string payName { get; set; }
        public int payStatusCode { get; set; }
        public string payTime { get; set; }
        public int payType { get; set; }
        public decimal paymentAmt { get; set; }
        public string pmSign { get; set; }
        public decimal poundageAmt { get; set; }
        public decimal refundAmt { get; set; }
        public decimal refundDiscAmt { get; set; }
        public string refundFlowNo { get; set; }
        public string refundOrderNo { get; set; }
        public string refundOutTradeNo { get; set; }
        public int refundStatus { get; set; }
        public string storeCode { get; set; }
        public long storeId { get; set; }
        public string storeName { get; set; }
        public long tenantId { get; set; }
        public string traceNo { get; set; }
        public string traceTime { get; set; }
        public string updateTime { get; set; }
    }
    /// <summary>
    /// Element type of QueryOrderData.orderDiscountNewList and of RefundRespData's discountList and
    /// updateDiscountList.
    /// </summary>
    public class OrderDiscountNewListItem
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string timezone { get; set; }

        /// <summary>
        /// 标签类型
        /// 0-无,1-新客,2-老客,3-常客
        /// </summary>
        public int labelType { get; set; }
        public string memo { get; set; }
        public string refundFlowNo { get; set; }
        /// <summary>
        /// 活动编码	
        /// 01-商品会员价
        /// 02-订单会员价
        /// 03-营销满减
        /// 04-易折、处理优惠
        /// 05-实收金额处理
        /// 06-帐单重算,处理余分
        /// 07-调价
        /// 08-取单处理
        /// 09-抹零
        /// 10-桌费折让
        /// 11-进销存商品零售优惠
        /// 12-进销存打包盒零售优惠
        /// </summary>
        public int activityCode { get; set; }

        /// <summary>
        /// 优惠类型	
        /// FN-分摊优惠
        /// WN-整单优惠
        /// 0-无优惠
        /// 1-分摊优惠
        /// 2-整单优惠
        /// </summary>
        public int discType { get; set; }
        /// <summary>
        /// 支付方式优惠
        /// </summary>
        public int payDisc { get; set; }
        public string productSaleNo { get; set; }
        public string countryCode { get; set; }
        public string storeName { get; set; }
        /// <summary>
        /// 优惠类型
        /// 0-详情折扣
        /// 1-整单折扣
        /// 2-明细优惠
        /// 3-总凭证优惠
        /// </summary>
        public int discountType { get; set; }
        /// <summary>
        /// id is long here, unlike Order.id, which is int.
        /// </summary>
        public long id { get; set; }
        public string discountFlowNo { get; set; }
        public string cashierId { get; set; }
        public string cashierName { get; set; }
        public decimal discountRatio { get; set; }
        public string orderNo { get; set; }
        public string activityName { get; set; }
        public string updateTime { get; set; }
        public string posNo { get; set; }
        public long storeId { get; set; }
        /// <summary>
        /// channelAmt and storeAmt are int while discAmt is decimal, so only discAmt can carry a
        /// fractional amount.
        /// </summary>
        public int channelAmt { get; set; }
        public decimal discAmt { get; set; }
        public string createTime { get; set; }
        public long tenantId { get; set; }
        public int subtotalDisc { get; set; }
        public int discountMode { get; set; }
        /// <summary>
        /// 特惠活动码
        /// </summary>
        public string activityNumber { get; set; }
        /// <summary>
        /// 营销类别
        /// 0、无
        /// 1、N元任选 2、多门店某菜N元任选
        /// 3、多门店某菜首单特价
        /// 4、折上折某菜M件N折
        /// 5、折上折M件N折
        /// 6、会员专属起购门槛
        /// 7、会员专属优惠
        /// 8、会员专属起购门槛 9、会员专属优惠
        /// 10.菜品级折扣优惠
        /// 1000-7000,按用户分群，自左向右依次增加10%
        /// 10001-17000,聚合门店第三方系统营销的
        /// 100000-1600000,按会员专属分群，自左向右依次增加10%
        /// 特别关注：单品-5级对应-1级，单品-7级对应-2级，单品-10级对应-3级，单品-9级对应-6级，单品-8级对应-7级，单品-6级对应-8级
        /// </summary>
        public int activityType { get; set; }
        /// <summary>
        /// currencyCode and countryCode are plain strings with no validation in this type.
        /// </summary>
        public string currencyCode { get; set; }
        public int storeAmt { get; set; }
        public string storeCode { get; set; }
    }
    /// <summary>
    /// Typed payload returned by QueryOrderResp.ActualData. The lists have no initializers, so each
    /// stays null unless assigned, and callers must check before iterating.
    /// </summary>
    public class QueryOrderData
    {
        public Order order { get; set; }
        public List<OrderDetailNewListItem> orderDetailNewList { get; set; }
        public List<OrderFlowNewListItem> orderFlowNewList { get; set; }
        public List<OrderDiscountNewListItem> orderDiscountNewList { get; set; }
    }
    /// <summary>
    /// Follows the same lazy, cached conversion as QueryOrderResp, but targets RefundRespData.
    /// </summary>
    public  class RefundResp: ApiResponse
    {
        private RefundRespData _actualData;
        public RefundRespData ActualData {
            get
            {
                // The same caching rule applies: a null Data or a null conversion result leaves
                // the cache empty, so a later read retries.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<RefundRespData>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }
    /// <summary>
    /// Holds two parallel groups, each an Order plus detail, flow and discount lists: the
    /// plain-named group and the update-prefixed group. Unlike QueryOrderData, the discount list
    /// here is named discountList rather than orderDiscountNewList, so the two types do not share
    /// that property name.
    /// </summary>
    public class RefundRespData
    {
        public Order order { get; set; }
        public List<OrderDetailNewListItem> orderDetailNewList { get; set; }
        /// <summary>
        /// 订单流水集合
        /// </summary>
        public List<OrderFlowNewListItem> orderFlowNewList { get; set; }

        /// <summary>
        /// 订单优惠集合
        /// </summary>
        public List<OrderDiscountNewListItem> discountList { get; set; }

        /// <summary>
        /// 订单实体 
        /// </summary>
        public Order updateOrder { get; set; }

        /// <summary>
        /// Each update list has the same element type as its plain-named counterpart. None of the
        /// lists is initialized, so each is null until assigned.
        /// </summary>
        public List<OrderDetailNewListItem> updateOrderDetailNewList { get; set; }

        /// <summary>
        /// 订单流水集合
        /// </summary>
        public List<OrderFlowNewListItem> updateOrderFlowNewList { get; set; }

        /// <summary>
        /// 订单优惠集合
        /// </summary>
        public List<OrderDiscountNewListItem> updateDiscountList { get; set; }

    }

    /// <summary>
    /// Uses the same lazy conversion and caching as the other responses here, producing a
    /// SharePayCodeResp.
    /// </summary>
    public class SharePayCodeResultModel: ApiResponse
    {
        private SharePayCodeResp _actualData;
        public SharePayCodeResp ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<SharePayCodeResp>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }
    /// <summary>
    /// url and createDate are kept as strings with no format check, and orderStatus is a bare int
    /// with no range check.
    /// </summary>
    public class SharePayCodeResp
    {
        public string createDate { get; set; }
        public string url { get; set; }
        /// <summary>
        /// 订单状态
        /// 1待确认、2待支付/自取、3已支付/自取、4取消/自取、5待支付/外卖、6已支付/外卖、7已完成、8超时未支付、9异常订单、10生产中、11生产完成、12配送中、13订单退款、14退单驳回、15部分退款、16用户取消
        /// </summary>
        public int orderStatus { get; set; }
    }
}
