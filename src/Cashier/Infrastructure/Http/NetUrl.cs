/*
 * Holds the relative endpoint paths of the server API as string constants, grouped by business
 * area. Some paths start with '/' and some do not; when joined through
 * HttpRequestUtilBase.BuildUrl, the leading slash is removed, so both forms give the same URL.
 * Entries containing {0} are format strings that need a value substituted with string.Format
 * before use. Entries ending in '/' are ready to have a value appended directly.
 */
namespace Cashier.Infrastructure.Http
{
    /// <summary>
    /// 所有url
    /// </summary>
    public class NetUrl
    {
        #region 设备激活
        /// <summary>收银机设备激活</summary>
        public const string DeviceActive = "/device/code/apply";
        #endregion

        #region 登录退出
        /// <summary> 退出登录</summary>
        public const string loginOut = "account/posloginout";
        
        /// <summary> 登录 </summary>
        public const string loginIn = "account/poslogin";
        #endregion

        #region

        /// <summary> 商品增量列表 </summary>
        public const string DownloadProductIncremental = "product/incremental/download/list";
        /// <summary> 门店 </summary>
        public const string IncrementalDownloadStore = "store/incremental/download/list";
        /// <summary> 仓库 </summary>
        public const string IncrementalDownloadWarehouse = "warehouse/incremental/download/list";
        /// <summary> 优惠活动降级表 </summary>
        public const string IncrementalDownloadPromotion = "promotion/incremental/download/ordeLlist";
        /// <summary> 会员等级 </summary>
        public const string IncrementalDownloadMemberLevel = "memberlevel/incremental/download/list";
        /// <summary> 会员 </summary>
        public const string IncrementalDownloadMember = "member/incremental/download/list";
        /// <summary> 会员支付方式 </summary>
        public const string IncrementalDownloadPayments = "pay/master/incremental/download/listpaymaster";
        /// <summary> 获取系统配置参数 </summary>
        public const string IncrementalDownloadSystemSetting = "system/setting/incremental/upload/list";
        /// <summary> 获取副屏 </summary>
        public const string IncrementalDownloadViceScreen = "system/viceScreen/incremental/uploadAdInfo";


        #endregion

        #region 数据上传

        /// <summary> 上传班次相关参数</summary>
        public const string UploadShift = "user/v2/pos/shiftticket";
        /// <summary> 上传订单 </summary>
        public const string UploadOrder = "order/upload";
        /// <summary> 上传异常日志 </summary>
        public const string UploadAbnormalOrder = "pos/abnormal/uploadRecord";

        /// <summary> 商品列表查询接口 </summary>
        public const string UnifiedProductList = "/product/list";

        #endregion

        #region 会员
        /// <summary> 会员卡 </summary>
        public const string membercard = "member/pos/membercard";
        /// <summary> 会员动态码 </summary>
        public const string memberQrCode = "mallConfig/qrcode";
        /// <summary> 会员充值 </summary>
        public const string memberrecharge = "member/memberrecharge";
        /// <summary> 会员反向充值 </summary>
        public const string reverseRecharge = "member/reverseTopUp";
        /// <summary> 更新会员信息 </summary>
        public const string updatemember = "member/pos/updatemember";
        /// <summary> 新增会员信息 </summary>
        public const string savemember = "member/pos/savemember";
        /// <summary> 查询会员 </summary>
        public const string SearchMember = "member/get/member";
        /// <summary> 查询会员列表 </summary>
        public const string SearchMemberList = "member/get/memberList";
        /// <summary> 查询会员 </summary>
        public const string SearchMembers = "member/get/members";


        /// <summary> 通过会员号或会员卡号查询会员信息。 </summary>
        public const string GetMemberByCode = "member/get/memberBarCode";
        /// <summary> 会员储值卡支付 </summary>
        public const string MemberPay = "member/memberpay";
        /// <summary> 校验会员卡密码</summary>
        public const string CheckCardPassword = "/member/checkPwd";
        /// <summary>  查询会员可兑换商品列表 </summary>
        public const string exchangeProductList = "memberex/exchangeProductList";
        /// <summary>  兑换商品 </summary>
        public const string exchangeProduct = "memberex/exchangeProduct";
        /// <summary> 预存款兑换 </summary>
        public const string generateToken = "dataManager/generateToken";
        /// <summary> pos机预存款兑换为积分 </summary>
        public const string posexchangeStoredvalue = "memberex/posexchangeStoredvalue";
        /// <summary> 会员统计 </summary>
        public const string memberStatistics = "member/statistics/";
        /// <summary> 会员消费明细 </summary>
        public const string ConsumptionDetail = "member/member/record/detail";

        #region 优惠券
        /// <summary>获取门店会员优惠券 </summary>
        public const string membercoupon = "memberCoupon/get/membercoupon";
        /// <summary>优惠券核销 </summary>
        public const string updatemembercoupon = "memberCoupon/update/membercoupon";
        /// <summary>优惠券查询核销状态 </summary>
        public const string getmembercouponCode = "memberCoupon/get/membercouponCode";
        /// <summary>根据卡券id查询活动id </summary>
        public const string getmembercouponCodeAndMemberId = "memberCoupon/get/memberCouponCodeAndMemberId";
        /// <summary> 优惠券撤销</summary>
        public const string CouponReturn = "/memberCoupon/returnCoupon";
        #endregion

        #endregion

        #region 小票
        /// <summary> 查询制卡明细</summary>
        public const string checkMemberCardMake = "/memberCardMake/checkMemberCardMake";
        /// <summary> 小票列表 </summary>
        public const string MemberCardMakeList = "/memberCardMake/list";
        /// <summary> 小票详情 </summary>
        public const string MemberCardMakeDetail = "/memberCardMake/query";
        /// <summary> 获取会员卡卡号 </summary>
        public const string GetMemberCardNo = "/member/pos/getMemberCardNo";

        /// <summary> 进货单列表</summary>
        public const string PurchaseReceiptList = "/purchaseReceipt/list";
        /// <summary> 进货单详情</summary>
        public const string PurchaeReceiptDetail = "purchaseReceipt/detailList/{0}";
        /// <summary> 引用零售单货品详情</summary>
        public const string PurchaeReceiptDetailFromRD = "/purchaseReceipt/quoteOrderDetail/{0}";
        /// <summary> 保存/修改进货单接口</summary>
        public const string PurchaeReceiptSave = "/purchaseReceipt/save";
        /// <summary> 进货单审核接口</summary>
        public const string PurchaeReceiptAuditing = "/purchaseReceipt/audit";
        /// <summary> 删除进货单</summary>
        public const string DeletePurchaeReceipt = "purchaseReceipt/deleteOrder";
        /// <summary> 引用零售单号列表</summary>
        public const string SearchQuoteOrder = "/purchaseReceipt/quoteOrder";
        /// <summary> 引用进货单检测零售单</summary>
        public const string CheckRecepitOrder = "/purchaseReceipt/checkReceipt/{0}";
        /// <summary> 查询库存接口</summary>
        public const string StockProductByList = "/storeProduct/stockProductByList";
        /// <summary>查询商品库存接口(操作进退货机使用)</summary>
        public const string StockProductBySpecID = "/storeProduct/stockProductBySpecId";
        /// <summary>拆分商品失效批</summary>
        public const string SplitProduct = "/purchaseReceipt/splitProduct";

        /// <summary> 进退货 </summary>
        /// <summary> 进退货单列表</summary>
        public const string PurchaseReturnList = "/purchaseReturn/list";
        /// <summary> 进退货单审核接口</summary>
        public const string PurchaeReturnAuditing = "purchaseReturn/audit";
        /// <summary> 删除进退货单</summary>
        public const string DeletePurchaeReturn = "purchaseReturn/deleteOrder";
        /// <summary>进退货单详情</summary>
        public const string PurchaeReturnDetail = "purchaseReturn/detailList/{0}";
        /// <summary> 引用零售退货单货品详情</summary>
        public const string PurchaerReturnDetailFromRD = "/purchaseReturn/quoteOrder/detailList/{0}";
        /// <summary> 引用进退货单零售退货单号列表</summary>
        public const string SearchReturnReceipt = "purchaseReturn/quoteReceipt";
        /// <summary> 引用进退货单检测零售退货单</summary>
        public const string CheckReturnRecepit = "purchaseReturn/checkReturn/{0}";
        /// <summary>保存/修改进退货单接口</summary>
        public const string PurchaeReturnSave = "/purchaseReturn/save";
        /// <summary>拆分商品失效批</summary>
        public const string SplitReturnProduct = "/purchaseReturn/splitProduct";
        /// <summary>采购员列表接口</summary>
        public const string PurchaserLists = "/user/selectUserList";
        #endregion

        #region 礼品卡操作
        /// <summary>礼品卡管理</summary>
        public const string GiftCardList = "giftCardDetail/getList";
        /// <summary>礼品卡购买</summary>
        public const string GiftCardBuy = "/giftCardDetail/buy";
        /// <summary>礼品卡消耗</summary>
        public const string GiftCardConsume = "/giftCardOrder/consume";
        /// <summary>礼品卡撤回</summary>
        public const string GiftCardRefund = "/giftCardOrder/refund";
        #endregion

        #region 会员次卡
        /// <summary>会员金额查询是否有奖励次数请求参数</summary>
        public const string ConsumeRewardPresend = "/coupon/query/pre";
        #endregion

        #region 退换
        /// <summary> 订单查询、退款 </summary>
        public const string QueryOrderDetailList = "/order/detailList/";
        /// <summary>退款信息</summary>
        public const string QueryOrderReturnInfo = "/order/returnQuery";
        /// <summary>退单解锁</summary>
        public const string ReturnUnlockInterface = "/order/returnQuery/unLock/";
        #endregion

        #region 线上订单

        #region 小程序订单
        /// <summary>小程序订单</summary>
        public const string SmallOrderList = "order/getPosOrderList";
        /// <summary>获取小程序开关状态</summary>
        public const string SmallStoreStatus = "store/pos/getPosStore";
        /// <summary>更改小程序开关状态</summary>
        public const string SetSmallStoreStatus = "store/pos/isPosStroe";
        /// <summary>订单状态修改</summary>
        public const string SmallOrder = "order/mallorder/updateMallOrder";
        /// <summary>物流信息修改</summary>
        public const string UpdateDelivery = "order/mallorder/updateDelivery";
        /// <summary>小程序订单退款接口</summary>
        public const string SmallRefund = "order/salesReturnOrder";
        /// <summary>提货码验证</summary>
        public const string ValidateCode = "order/mallorder/getMallOrderDeliveryCode/";
        #endregion

        #region 美团订单
        /// <summary>平台配送绑定状态</summary>
        public const string PlatformDelivery = "/deliveryBinding/getBinding";
        /// <summary>推单配送</summary>
        public const string PlatformAddDeliveryOrder = "/deliveryOrder/deliveryOrder/addOrder";
        /// <summary>查看配送信息</summary>
        public const string DeliveryOrderDetail = "/order/getDeliveryOrder";
        #endregion

        #region 业务同用
        /// <summary>查询新订单数量</summary>
        public const string OrderPending = "order/mall/pending/stat";
        /// <summary>查询退款单详情</summary>
        public const string SelectRefundOrder = "order/select/mallorder/";
        #endregion

        #endregion

        #region 商品

        /// <summary>获取商品列表</summary>
        public const string reqProductlist = "storeProduct/pos/list";
        /// <summary>查询商品信息</summary>
        public const string reqProductInfo = "product/pos/query";
        /// <summary>更新商品</summary>
        public const string reqUpdateProduct = "product/pos/update";
        /// <summary>新建商品</summary>
        public const string newProduct = "product/pos/save";
        /// <summary>获取热销商品列表</summary>
        public const string hotProduct = "storeProduct/pos/hotProduct";
        /// <summary>要货入库单分页查询</summary>
        public const string askGoodsOrder = "askGoodsOrder/page";
        /// <summary>要货入库单保存和修改</summary>
        public const string saveOrUpdate = "askGoodsOrder/saveOrUpdate";
        /// <summary>要货入库单调整</summary>
        public const string addjust = "askGoodsOrder/audit";
        /// <summary>要货入库单信息查询</summary>
        public const string getAskGoodsOrder = "askGoodsOrder/get/";
        /// <summary>要货入库单删除</summary>
        public const string batchDelete = "askGoodsOrder/batchDelete";
        #endregion

        #region 要货入库
        /// <summary>引用要货出库单</summary>
        public const string refOrderNo = "dispatchInOrder/refDispatchOutOrder/";
        /// <summary>引用要货出库单列表</summary>
        public const string searchRefOrderNoList = "dispatchInOrder/selectRefDispatchOutOrder";
        /// <summary>要货入库单保存和修改</summary>
        public const string addDispatchInOrder = "dispatchInOrder/saveOrUpdate";
        /// <summary>要货入库单调整</summary>
        public const string DispatchInAudit = "dispatchInOrder/audit";
        /// <summary>要货出库单删除</summary>
        public const string deleDispatchInOrder = "dispatchInOrder/batchDelete";
        /// <summary>要货出库单详情查询</summary>
        public const string dispatchInOrderDetail = "dispatchInOrder/get/";
        /// <summary>要货出库单接口</summary>
        public const string dispatchInOrder = "dispatchInOrder/page";
        #endregion

        #region 快速盘点
        /// <summary>快速盘点单新增编辑审核</summary>
        public const string saveAndAudit = "quickInventoryOrder/saveAndAudit";

        #endregion

        #region 设备及条码接口
        /// <summary>设备激活</summary>
        public const string JalvotoDeviceActivate = "/registerDeviceId";

        /// <summary>
        /// 检查商品条码是否在线上存在
        /// </summary>
        public const string ProductExistsByBarcode = "/product/checkBarCode";

        #endregion

        #region 会员详情及激活
        /// <summary>会员详情及等级权益请求</summary>
        public const string MemberDetailAndMemberRule = "member/getmemberdetailandmemberrule";
        /// <summary>gm激活</summary>
        public const string Activation = "account/getOem";
        #endregion

        #region 会员分析
        /// <summary>会员概览数据</summary>
        public const string MemberBigData = "memberAnalyse/memberBigData";
        /// <summary>会员统计</summary>
        public const string MemberStatistics = "member/index/statistics";
        #endregion

        #region 一次卡
        /// <summary>获取次卡列表 </summary>
        public const string BuyOnceCardList = "/limitedCard/list";
        /// <summary>购买次卡 </summary>
        public const string BuyOnceCard = "/memberLimitedCard/purchase";
        /// <summary>购买次卡记录</summary>
        public const string MemberPurchaseList = "/memberLimitedCard/memberPurchaseList";
        /// <summary>抵扣次卡</summary>
        public const string MemberOnceCardConsume = "/limitedCardOrder/consume";
        #endregion

        #region 抖音券
        /// <summary>查询团购券明细</summary>
        public const string DouYinCouponPrepare = "/api/douyin/prepareVoucherInspection";
        /// <summary>验券</summary>
        public const string DouYinCouponVerify = "/api/douyin/verifyCertificate";
        /// <summary>验券并兑换</summary>
        public const string DouYinCouponVerifyAndExchange = "/api/douyin/verificationCoupon";
        /// <summary>撤销券核销</summary>
        public const string DouYinCouponRevoke = "/api/douyin/cancelCertificateByCode";
        #endregion

        #region 会员储值
        /// <summary>会员充值</summary>
        public const string RechargeRefund = "member/rechargeRefund";
        #endregion

        #region 优惠券套餐
        /// <summary>查询优惠券套餐列表</summary>
        public const string GetCouponPackageList = "couponPackage/getList";
        /// <summary>查询优惠券类型及明细</summary>
        public const string QueryCouponPackage = "couponPackage/query";
        /// <summary>购买卡券包</summary>
        public const string BuyCouponPackage = "coupon/package/order/v2/pay";

        #endregion

        #region 调价单模型
        /// <summary>调价单列表</summary>
        public const string PriceAdjustingOrders = "adjustPriceOrder/list";
        /// <summary>调价单详情</summary>
        public const string PriceAdjustingDetail = "adjustPriceOrder/get";
        #endregion

        #region 营销标签下载
        /// <summary>优惠活动列表</summary>
        public const string PromotionList = "promotion/getList";
        /// <summary>优惠活动详情</summary>
        public const string PromotionDetail = "promotion/get";
        #endregion

        #region Plus
        /// <summary>plus会员方案列表</summary>
        public const string PlusSchemList = "plusScheme/download/list   ";
        /// <summary>开通plus会员-查询是否可以用优惠券</summary>
        public const string PlusSchemeQuery = "plusScheme/query";
        /// <summary>开通plus会员</summary>
        public const string OpenPlusOrder = "plusOrder/open";
        /// <summary>本店暂存</summary>
        public const string QuerySendProductList = "order/querySendProductList";

        #endregion

        #region 标签打印机
        /// <summary> 标签打印单列表查询</summary>
        public const string ProductLabelPrintOrderList = "/labelPrintOrder/list";
        /// <summary>标签打印单详情</summary>
        public const string ProductLabelPrintOrderDetail = "/labelPrintOrder/detail";
        #endregion

        #region 拣货任务
        #region 查询门店有效的仓库信息
        /// <summary>
        /// Paths in this picking-task group have no summaries; their region titles describe them.
        /// This one queries the warehouses of the current store.
        /// </summary>
        public const string PickAllWarehouse = "/warehouse/allWarehouseByStoreId";
        #endregion
        #region 拣货任务查询列表
        /// <summary>
        /// Paths under /client/pickingTask/ cover listing, reading, updating and auditing picking
        /// tasks.
        /// </summary>
        public const string SearchPickTask = "/client/pickingTask/list";
        #endregion
        #region 拣货任务详情
        /// <summary>
        /// The {0} placeholder must be filled, typically with string.Format, with the task id
        /// before the request is sent.
        /// </summary>
        public const string DetailPickTaskById = "/client/pickingTask/get/{0}";
        #endregion
        #region 更新拣货任务
        /// <summary>
        /// Updates an existing picking task.
        /// </summary>
        public const string UpdatePickTask = "/client/pickingTask/update";
        #endregion
        #region 审核拣货任务
        /// <summary>
        /// Audits a picking task.
        /// </summary>
        public const string AuditPickTask = "/client/pickingTask/audit";
        #endregion
        #region 获取门店拣货单配置设置
        /// <summary>
        /// Reads the store's picking settings, under the same system/setting prefix as
        /// IncrementalDownloadSystemSetting.
        /// </summary>
        public const string GetPickingSetting = "/system/setting/listPickingSetting";
        #endregion
        #endregion

        #region 超级管家

        /// <summary>商品销售情况</summary>
        public const string ProductSales = "/api/steward/product/sales";
        /// <summary>今日营业情况</summary>
        public const string DoBusiness = "/api/steward/doBusiness";
        /// <summary>已派单统计</summary>
        public const string StatisticsDistributed = "/open/receipt/statistics/distributed";
        #endregion
    }
}
