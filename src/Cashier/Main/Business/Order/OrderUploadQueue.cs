/*
 * Uploads locally stored orders, share-pay orders and shift records to the server, both on a timer
 * and on demand. A timer queues a run as soon as the object is built and then every five minutes,
 * and NotifyWork queues the same run. UploadAsyncCore lets only one run proceed at a time through
 * a static one-slot semaphore. Each run does three jobs in a fixed order, and ExecuteJobAsync
 * wraps each one so that an exception is logged without stopping the next job. An order is turned
 * into a short-key dictionary, serialized, passed through CompressionUtil.GzipCompress and posted
 * with the auth header; when the server reports success, the order is handed to
 * SetOrderInfoLocalStatus.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Infrastructure.IO.Compression;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Main.Business.Model;
using Cashier.Main.Extens;
using Cashier.Model.DbEntity;
using Cashier.Model.Pay;
using Cashier.Service.ServerApi;
using Cashier.Service.Shift;
using Infrastructure;
using Infrastructure.Enums;
using Member.Share;
using NLog;
using Order.Core.Interfaces;
using Prism.Ioc;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cashier.Dtos.Order;

namespace Cashier.Main.Business.Order
{
    /// <summary>
    ///  订单上传服务类
    /// </summary>
    public sealed class OrderUploadQueue : IOrderUploadQueue
    {
        private static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IContainerProvider _containerProvider;
        private readonly IAppOrderService _appOrderService;
        private const string FcAuthentication = "Fc-Authentication";

        /// <summary>
        /// Interval between timer ticks. The first tick has no delay.
        /// </summary>
        private static readonly TimeSpan _timeSpan = TimeSpan.FromMinutes(5);
        /// <summary>
        /// Held in a field so the timer stays referenced for as long as this object lives.
        /// </summary>
        private readonly System.Threading.Timer _timer;
        /// <summary>
        /// Static with a count of one, so one upload run at a time can proceed across all instances
        /// of this class. WaitAsync(0) is used as a try-acquire.
        /// </summary>
        private static readonly SemaphoreSlim _lock = new(1, 1);

        public OrderUploadQueue(
            IContainerProvider provider,
            IAppOrderService appOrderService)
        {
            _containerProvider = provider;
            _appOrderService = appOrderService;

            // A due time of zero queues the first run on a pool thread during construction.
            _timer = new System.Threading.Timer(_ => TimerTick(), null, TimeSpan.Zero, _timeSpan);
        }

        #region NotifyWork
        public void NotifyWork()
        {
            // Returns to the caller at once. A notification that arrives while a run is active is
            // dropped rather than queued (see UploadAsyncCore).
            ThreadPool.QueueUserWorkItem(async _ =>
            {
                await UploadAsyncCore("ManualNotify");
            });
        }

        private void TimerTick()
        {
            ThreadPool.QueueUserWorkItem(async _ =>
            {
                await UploadAsyncCore("Timer");
            });
        }
        #endregion

        private async Task UploadAsyncCore(string source)
        {
            // Zero timeout: if another run holds the lock, this call is logged and skipped at
            // once, and it is not retried after that run ends.
            if (!await _lock.WaitAsync(0))
            {
                _logger.Info($"[{source}] 上传任务已在运行，跳过");
                return;
            }

            try
            {
                _logger.Info($"[{source}] 开始上传任务");

                // The jobs run in sequence: regular orders, then share-pay orders, then shift
                // records. A throw in one job still lets the later jobs run.
                await ExecuteJobAsync(UploadOrdersAsync, "上传订单异常");
                await ExecuteJobAsync(UploadSharePayOrdersAsync, "上传分享付订单异常");
                await ExecuteJobAsync(UploadShiftAsync, "上传交班异常");
            }
            finally
            {
                // Reached only by a call that acquired the lock, because the early return above
                // comes before the try.
                _lock.Release();
            }
        }

        #region 上传订单
        private async Task UploadOrdersAsync()
        {
            List<SymeDorOrderDto> noUploadOrderList = _appOrderService.GetNoUploadOrderList();

            if (!noUploadOrderList.Any())
            {
                return;
            }

            // Each order has its own try, so one failing order is logged and the loop moves on to
            // the next.
            foreach (var order in noUploadOrderList)
            {
                string orderNo = order.OrderNo;
                //获取订单信息
                LsOrderEntityDto orderPath = new LsOrderEntityDto();
                try
                {
                    orderPath = _appOrderService.GetOrderEntityDto(orderNo);

                    // An order whose entity, main info or ext info can't be loaded is skipped
                    // without a log entry and stays pending for a later run.
                    if (orderPath == null || orderPath.OrderInfo == null || orderPath.OrderExtInfo == null)
                    {
                        continue;
                    }

                    //重新跑下分摊
                    if (orderPath.OrderExtInfo.OrderStatus == (int)OrderStatusEnum.Confirm)
                    {
                        // For an order still in Confirm status, ExecuteShare runs and the entity
                        // is reloaded. If the reload is missing or still in Confirm, the order is
                        // logged and skipped instead of being uploaded.
                        _appOrderService.ExecuteShare(orderPath.OrderInfo.OrderNo);
                        orderPath = _appOrderService.GetOrderEntityDto(orderNo);
                        if (orderPath == null || orderPath.OrderInfo == null ||
                            orderPath.OrderExtInfo.OrderStatus == (int)OrderStatusEnum.Confirm)
                        {
                            _logger.Error("上传前分摊失败" + orderNo);
                            continue;
                        }
                    }
                    // ExecuteOrderUploadAsync logs its own failures and does not rethrow them, so
                    // the catch below sees only loading or sharing failures.
                    await ExecuteOrderUploadAsync(orderPath);
                }
                catch (Exception ex)
                {
                    _logger.Error($"准备上传，查询订单[{orderNo}信息失败]，错误原因{ex.Message}");
                }
            }
        }

        private async Task ExecuteOrderUploadAsync(LsOrderEntityDto item)
        {
            try
            {
                // The same uncompressed json is also passed as the last argument of SendAsync
                // below.
                var json = Order2UploadOrder(item.OrderInfo, item.OrderExtInfo, item.OrderDiscounts, item.OrderFlows,
                    item.OrderProducts).ToIgnoreJsn();

                _logger.Info(
                    $"---订单号{item.OrderInfo.OrderNo}上传:压缩前真实数据:{json}---");
                var gZip = CompressionUtil.GzipCompress(json, Encoding.UTF8);
                _logger.Info($"---订单号{item.OrderInfo.OrderNo}上传:压缩后的数据:{gZip}---");
                // The compressed payload goes in "data". The other envelope fields take terminal,
                // user and POS from the order, and trace_no is a new 32-hex-digit GUID (format
                // "N") for every attempt.
                var jsonData = new Dictionary<string, string>
                {
                    { "api_ver", "100" },
                    { "industryId", "0" },
                    { "sign_type", "4" },
                    { "terminal_no", item.OrderInfo.LcpayTerminalNo },
                    { "trace_no", Guid.NewGuid().ToString("N") },
                    { "user_id", item.OrderInfo.CreateUser },
                    { "pos_no", item.OrderInfo.PosNo },
                    { "data", gZip }
                };
                var rqContent = new StringContent(jsonData.ToIgnoreJsn(), Encoding.UTF8, "application/json");
                // Declares gzip in the request's Content-Encoding header.
                rqContent.Headers.ContentEncoding.Add("gzip");
                string url = UrlHelper.CreateUrl(ApplicationConfig.FcUrl, "order/upload");
                // The token comes from Global.UserInfo. If no user info is set, the header value
                // is null.
                var headers = new Dictionary<string, string>()
                {
                    { FcAuthentication, Global.UserInfo?.fcToken }
                };
                //开始上传
                var responseContent = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, rqContent, headers, json);
                // Only success is read here. When success is false, the order is logged and is not
                // marked uploaded.
                var response = responseContent.GetObject<UploadResponseBase>();

                if (response.success)
                {
                    // Called without await; the method is synchronous despite its name.
                    SetOrderStatusAsync(item.OrderInfo.OrderNo);
                    return;
                }

                _logger.Warn($"订单号{item.OrderInfo.OrderNo}上传失败");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "订单上传异常");
            }
        }

        /// <summary>
        /// Maps one order and its children to the short-key upload dictionary. Order and product
        /// amounts use "0.##", so 12.50 becomes "12.5" and 12.00 becomes "12". Pay-flow amounts
        /// mostly use "0.00" and keep two decimals, for example "12.00".
        /// </summary>
        public Dictionary<string, object> Order2UploadOrder(SymeDorOrderDto order, SymeDorOrderExtDto orderExt,
            List<SymeDorOrderDiscountDto> discounts, List<SymeDorOrderFlowDto> payFlows,
            List<SymeDorOrderDetailDto> products)
        {
            // True only when the main order status is Confirm. It sets optp to 1 and makes each
            // flow's "amt" use PaidAmt instead of PaymentAmt.
            var isCashierOrder = (order.OrderStatus == (int)OrderStatusEnum.Confirm);
            Dictionary<string, object> dicOrder = new Dictionary<string, object>();
            dicOrder["optp"] = isCashierOrder ? 1 : 0;
            dicOrder["sid"] = order.StoreId;
            dicOrder["lpm"] = order.LcpayMerchantNo;
            dicOrder["lpt"] = order.LcpayTerminalNo;
            dicOrder["wid"] = order.CashierId;
            dicOrder["wname"] = order.CashierName;
            dicOrder["ccd"] = order.PosNo;
            dicOrder["pno"] = order.PosNo;
            dicOrder["ono"] = order.OrderNo;
            dicOrder["rfono"] = order.RefundOrderNo;//退货单号
            dicOrder["rfrsn"] = order.RefundReason;//退货原因
            dicOrder["trc"] = order.TraceNo;
            dicOrder["tmt"] = order.TraceTime;
            dicOrder["osrc"] = order.OrderSource;
            dicOrder["ip"] = order.IpAddress;
            dicOrder["osts"] = order.OrderStatus;
            dicOrder["otm"] = order.OrderTime;
            dicOrder["odt"] = order.BusinessDate;
            //既然确认下单时间有值，那应该做确认订单时间，不然以收银下单时间为订单确认时间会有问题
            dicOrder["ctm"] = order.ConfirmTime ?? order.OrderTime;
            dicOrder["pctm"] = order.ProdCplTime;
            dicOrder["putm"] = order.PickUpTime;
            dicOrder["cptm"] = order.CompletedTime;
            dicOrder["sts"] = order.PayStatus;
            dicOrder["tno"] = order.TakeNo;
            // A null or empty memo is sent as "".
            dicOrder["memo"] = string.IsNullOrEmpty(order.Memo) ? "" : order.Memo;
            dicOrder["amt"] = order.Amt.ToString("0.##");
            dicOrder["dsc"] = order.DiscAmt.ToString("0.##");
            dicOrder["paid"] = order.PaidAmt.ToString("0.##");
            dicOrder["dsa"] = order.DiscStoreAmt.ToString("0.##");
            dicOrder["rcv"] = order.ReceiveAmt.ToString("0.##");
            dicOrder["pamt"] = order.ProdAmt.ToString("0.##");
            dicOrder["ppaid"] = order.ProdPaidAmt.ToString("0.##");
            dicOrder["pkamt"] = order.PackageAmt.ToString("0.##");
            dicOrder["pkpaid"] = order.PackagePaidAmt.ToString("0.##");
            dicOrder["sno"] = order.ShiftNo;
            dicOrder["sname"] = order.ShiftName;
            dicOrder["mno"] = order.MemberNo;
            dicOrder["mdno"] = order.MemberCardNo;
            dicOrder["mb"] = order.MemberBalance;
            dicOrder["mp"] = order.MemberPoints;
            // Sums MemberManager's GetScore over the discounts of activity type Recharge. The
            // result is 0 when there are none.
            dicOrder["up"] = discounts.Where(a => a.GetActivityTypeEnum() == ActivityType.Recharge).Sum(a => MemberManager.Instance.GetScore(a.DiscAmt, a.DiscountRatio.ToDecimal()));
            dicOrder["vs"] = "170";
            dicOrder["gp"] = order.GivePoints;
            dicOrder["ge"] = order.GiveExperience;

            dicOrder["cname"] = order.ConsumerName;
            dicOrder["cphone"] = order.ConsumerPhone;
            dicOrder["uid"] = order.OperatorId;
            //22.退货相关
            dicOrder["rfsts"] = order.RefundStatus;
            dicOrder["rfpamt"] = order.RefundPaidAmt;
            dicOrder["rfppamt"] = order.RefundProdPaidAmt;
            dicOrder["rfpapamt"] = order.RefundPackagePaidAmt;
            dicOrder["rfqnt"] = order.RefundQuantity;
            dicOrder["products"] = Order2UploadOrderDetail(products);
            // 21.上传分摊图...
            dicOrder["discList"] = Order2UpdateDetailDiscount(discounts);
            //22.嗨码返回参数:终端号，校园编码，商户号对接中央财务
            if (order.PmSign.IsSchoolPayPmsign() && !string.IsNullOrEmpty(orderExt.ThridPayContent))
            {
                var terminalRepResult = orderExt.ThridPayContent.ToObject<ObtarexTerminalParaResult>();
                if (terminalRepResult != null)
                {
                    dicOrder["etn"] = terminalRepResult.TerminalNo;
                    dicOrder["emn"] = terminalRepResult.MerchantNo;
                    dicOrder["esn"] = terminalRepResult.SchoolCode;
                }
            }

            // oes ends up 1 only when the order is not Finish and UnknownResultFlag is 1;
            // otherwise it is 0. The pay-flow filter below reads it too.
            int orderUploadStatus = 0;//订单未结错误
            //订单状态为已出票时，直接认为订单支付成功了（避免已出票状态下设置不上传的情况）
            if (order.OrderStatus != (int)OrderStatusEnum.Finish 
                && orderExt.UnknownResultFlag == 1)
            {
                orderUploadStatus = 1;
            }
            dicOrder["oes"] = orderUploadStatus;

            //22.流水相关
            if (payFlows != null && payFlows.Any())
            {
                var payList = new List<Dictionary<string, object>>();
                var couponList = new List<CouponDetail>();
                foreach (var flow in payFlows)
                {
                    //兼容大麦卡订单,暂时处理
                    if (flow.PayStatusCode != (int)OrderBillStatusEnum.PayWaiting && flow.PmSign == PmsignEnum.TheCard.GetCode() && orderUploadStatus == 0)
                    {
                        continue;
                    }

                    // Rewrites PmSign on the caller's flow object itself, not on a copy made here.
                    if (flow.PmSign == PmsignEnum.Charge.GetCode())
                    {
                        //空PmSign情况处理
                        flow.PmSign = PmsignEnum.Cash.GetCode();
                    }

                    // For paid orders that the cashier confirmed, every kept flow is sent as
                    // Payment. On QuariZa this also overwrites the order-level sts set earlier,
                    // but only if at least one flow gets this far.
                    if (order.PayStatus.ToInt() == (int)PayStatusEnum.Payment && orderExt.IsCashierSure == (int)YesOrNoEnum.Yes)
                    {
                        flow.PayStatusCode = (int)PayStatusEnum.Payment;
                        if (GlobalData.Instance.CurAppType == AppChannelType.QuariZa)
                        {
                            dicOrder["sts"] = (int)PayStatusEnum.PaymentReturn;
                        }
                    }

                    // 大麦卡原订单
                    if (GlobalData.Instance.CurAppType == AppChannelType.QuariZa &&
                        flow.PmSign.PmsignToPaymentType()== PmSignType.Quick)
                    {
                        // Also changes the caller's flow object. A group-buy flow later reads this
                        // OutTradeNo as its verifyNo.
                        flow.OutTradeNo = flow.TraceNo;
                    }

                    // Each flow that survives the checks above becomes one entry, with pt taken
                    // from GetPayTypeByFlow.
                    payList.Add(new Dictionary<string, object>()
                    {
                        {"pfno", flow.PayFlowNo},
                        {"pt", GetPayTypeByFlow(flow)},
                        {"ps", flow.PmSign},
                        {"otn",flow.OutTradeNo},
                        //交易金额:支付金额+撇零金额
                        {"amt", (isCashierOrder ? flow.PaidAmt.ToString("0.00") : flow.PaymentAmt.ToString("0.00"))},
                        {"dsc", flow.DiscAmt.ToString("0.00")},
                        {"chg", flow.ChangeAmt.ToString("0.00")},
                        {"pdamt", flow.PoundageAmt.ToString("0.##")},//手续费
                        {"paid", flow.PaidAmt.ToString("0.00")},
                        {"sts", flow.PayStatusCode},
                        {"tt", flow.TraceTime},
                        {"ptm", flow.PayTime},
                        {"rfamt", flow.RefundAmt},
                        {"rfsts", flow.RefundStatus},
                        {"osrc", flow.OrderSource},
                         {"cono",flow.ChannelOrderNo },
                    });
                    //46-团购验证码&核销单的单号的存储
                    if (flow.PmSign.IsGroupBuy())
                    {
                        // Records the flow's OutTradeNo as the coupon verify number.
                        var item = new CouponDetail { verifyNo = flow.OutTradeNo };
                        couponList.Add(item);
                    }
                }
                dicOrder["payFlows"] = payList;
                dicOrder["cpns"] = couponList; //45-46new票券核销
            }
            else
            {
                dicOrder["payFlows"] = new List<object>();
            }

            return dicOrder;
        }

        /// <summary>
        /// Only Bank and Quick sign types get a pay type. An empty value or "0" gives "", and any
        /// other value is left-padded to three digits, e.g. "5" becomes "005" and "12" becomes
        /// "012". Longer values are unchanged. All other sign types give "".
        /// </summary>
        private string GetPayTypeByFlow(SymeDorOrderFlowDto flowDto)
        {
            var enumPmSign = flowDto.PmSign.PmsignToPaymentType();
            if (enumPmSign == PmSignType.Bank || enumPmSign == PmSignType.Quick)
            {
                if (string.IsNullOrEmpty(flowDto.PayType) || flowDto.PayType == "0")
                {
                    return "";
                }

                return flowDto.PayType.PadLeft(3, '0');
            }

            return "";
        }

        /// <summary>
        /// A null list gives an empty list, and entries whose DiscAmt is zero are left out.
        /// </summary>
        private List<Dictionary<string, object>> Order2UpdateDetailDiscount(List<SymeDorOrderDiscountDto> list)
        {
            var discJson = new List<Dictionary<string, object>>();
            if (list == null)
            {
                return discJson;
            }
            foreach (var item in list)
            {
                if (item.DiscAmt == 0)
                {
                    continue;
                }
                var discount = new Dictionary<string, object>()
                {
                    {"psno", item.ProductSaleNo},{"dsc", item.DiscAmt} ,{"actp", item.ActivityType},
                    {"dtp", item.DiscountType} ,{"dmd", item.DiscountMode} ,{"drt", item.DiscountRatio} ,{"an", item.ActivityNumber} ,
                    {"ana",item.ActivityName}, {"ltp",item.LabelType},{"dfno",item.DiscountFlowNo},
                    {"pd",item.PayDisc},{"dt",item.DiscType}, {"sbd", item.SubtotalDisc}
                };
                discJson.Add(discount);
            }

            return discJson;
        }

        /// <summary>
        /// Static and free of instance state, so other code can call it directly. Id fields are
        /// sent as strings. ppamt and ptpaid both come from ProdPaidAmt, and disamt and pdisamt
        /// both come from ProdDiscAmt.
        /// </summary>
        public static List<Dictionary<string, object>> Order2UploadOrderDetail(List<SymeDorOrderDetailDto> products)
        {
            var list = new List<Dictionary<string, object>>();
            foreach (var orderDetail in products)
            {
                var orderProduct = new Dictionary<string, object>()
                {
                    {"opno", orderDetail.OrderProductNo},
                    {"psno", orderDetail.ProductSaleNo},
                    {"bgrsn", orderDetail.BargainReason}, //议价原因
                    {"pcevli", orderDetail.PriceVolatile},
                    {"prtid", orderDetail.ParentId},
                    {"ptyp",orderDetail.ProductType},
                    {"wway", orderDetail.WeightWay}, //称重方式
                    {"pid",orderDetail.ProductId.ToString()},
                    {"pname",orderDetail.ProductName},
                    {"stname",orderDetail.ShortName},
                    {"bc",orderDetail.BarCode},
                    {"sn",orderDetail.SubNo},
                    {"cimg",orderDetail.ProductImgUrl},
                    {"bid",orderDetail.BrandId.ToString()},
                    {"bname",orderDetail.BrandName ?? string.Empty},
                    {"spid",orderDetail.SpecId.ToString()},
                    {"spname",orderDetail.SpecName ?? string.Empty},
                    {"cid",orderDetail.CategoryId.ToString()},
                    {"cname",orderDetail.CategoryName},
                    {"unit",orderDetail.UnitId.ToString()},
                    {"uname",orderDetail.UnitName},
                    {"memo",orderDetail.Memo },
                    {"qnt",orderDetail.Quantity.ToString("0.##")},
                    {"snum",orderDetail.SaleQuantity},
                    {"puamt",orderDetail.ProdUnitAmt.ToString("0.##")},
                    {"pdpce",orderDetail.ProdPrice},
                    {"psamt",orderDetail.ProdSalesAmt.ToString("0.##")},
                    {"pcpce",orderDetail.PurchasePrice.ToString("0.##")},
                    {"psdsc",orderDetail.ProdSubtotalDiscAmt.ToString("0.##")},
                    {"amt",orderDetail.ProdSubtotalAmt.ToString("0.##")},
                    {"disamt",orderDetail.ProdDiscAmt.ToString("0.##")},
                    {"ptinfo",orderDetail.PromotionInfo},
                    {"ppamt",orderDetail.ProdPaidAmt.ToString("0.##")},
                    {"ptpaid",orderDetail.ProdPaidAmt.ToString("0.##")},
                    {"pdisamt",orderDetail.ProdDiscAmt.ToString("0.##")} ,
                    {"rfsts",orderDetail.RefundStatus},
                    {"rfpdpamt",orderDetail.RefundProdPaidAmt},
                    {"rfpdapamt",orderDetail.RefundPackagePaidAmt},
                    {"rfpdtpamt",orderDetail.RefundProdTotalPaidAmt},
                    {"rfpdamt",orderDetail.RefundProdDiscAmt},
                    {"rfpdsamt",orderDetail.RefundProdSalesAmt},
                    {"rfpdqnt",orderDetail.RefundQuantity},
                    {"ostamt",orderDetail.OriginalSubtotalAmt.ToString("0.##")},
                    {"invsts",orderDetail.InvStatus},
                    {"pdst",orderDetail.ProductSaleType},
                    {"vno",orderDetail.VerifyNo},
                    {"ptag",orderDetail.ProductTag},
                    {"pdodamt",orderDetail.ProdOrderAmt},
                    {"pdoddisamt",orderDetail.ProdOrderDiscAmt},
                };
                list.Add(orderProduct);
            }

            return list;
        }

        /// <summary>
        /// Runs synchronously despite its name, and logs only when SetOrderInfoLocalStatus returns
        /// true.
        /// </summary>
        private void SetOrderStatusAsync(string orderNo)
        {
            //订单更改上传状态为TRUE
            var setResult = _appOrderService.SetOrderInfoLocalStatus(orderNo);
            if (setResult)
            {
                _logger.Warn($"订单{orderNo}设置为已上传成功");
            }
        }

        /// <summary>
        /// Shape that the upload response is read into. Only success is used in this class.
        /// </summary>
        public class UploadResponseBase
        {
            public bool success { get; set; }
            public string trace_no { get; set; }
            public string message { get; set; }
        }
        /// <summary>
        /// 执行单个任务（统一异常处理）
        /// </summary>
        private async Task ExecuteJobAsync(Func<Task> action, string errorMsg)
        {
            try
            {
                await action();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, errorMsg);
            }
        }
        #endregion

        #region 上传交班记录
        /// <summary>
        /// Nothing is awaited here, so the whole job runs synchronously on the calling thread.
        /// ShiftService is resolved once per run, and OrderApi is resolved once for each shift
        /// record.
        /// </summary>
        private async Task UploadShiftAsync()
        {
            var shiftService = _containerProvider.Resolve<ShiftService>();
            foreach (var shiftLog in shiftService.GetShiftLogsForUpload())
            {
                try
                {
                    var shitId = shiftLog.ID.ToLong();
                    var shiftItems = shiftService.GetShiftItemsByShiftId(shitId);
                    // On true the record is passed to SetShiftUploaded. On false, or on an
                    // exception from the steps below, its try count is increased instead.
                    if (_containerProvider.Resolve<OrderApi>().UploadShiftLog(shiftLog, shiftItems))
                    {
                        shiftService.SetShiftUploaded(shiftLog);
                        _logger.Info($"交班记录{shiftLog.No}上传成功");
                    }
                    else
                    {
                        shiftService.IncreaseTryCount(shiftLog);
                        _logger.Info($"交班记录{shiftLog.No}上传失败");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"交班记录{shiftLog.No}上传失败");
                    shiftService.IncreaseTryCount(shiftLog);
                }
            }
        }
        #endregion

        #region 上传分享付订单
        /// <summary>
        /// Follows the same pattern as UploadOrdersAsync but without its null and Confirm checks
        /// and without re-running the share.
        /// </summary>
        private async Task UploadSharePayOrdersAsync()
        {
            List<SymeDorOrderDto> noUploadOrderList = _appOrderService.GetNoUploadSharePayOrderList();

            if (!noUploadOrderList.Any())
            {
                return;
            }

            foreach (var order in noUploadOrderList)
            {
                string orderNo = order.OrderNo;
                await UploadSharePayOrder(orderNo);
            }
        }

        /// <summary>
        /// Public, so one share-pay order can be uploaded directly. The loaded entity goes straight
        /// to ExecuteOrderUploadAsync with no checks, and that method catches and logs its own
        /// upload failures.
        /// </summary>
        public async Task UploadSharePayOrder(string orderNo)
        {
            //获取订单信息
            LsOrderEntityDto orderPath = new LsOrderEntityDto();
            try
            {
                orderPath = _appOrderService.GetOrderEntityDto(orderNo);
                await ExecuteOrderUploadAsync(orderPath);
            }
            catch (Exception ex)
            {
                _logger.Error($"准备上传分享付订单，查询订单[{orderNo}信息失败]，错误原因{ex.Message}");
            }
        }
        #endregion

    }
}
