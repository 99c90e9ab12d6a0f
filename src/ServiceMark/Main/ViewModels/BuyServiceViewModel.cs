/*
 * Drives a Prism view for buying a service-market product. On navigation it reads the product,
 * return-region and refresh flags, then loads the SPU details and the SKU list in parallel. For a
 * paid SKU it requests a payment QR code and starts polling that order's payment status in the
 * background. A free-limited SKU skips the QR code and is opened through FreeBuy, and the
 * activation-code mode turns offline buying off. Polling is owned by _payQueryCts: starting a new
 * poll, switching operation or closing cancels the running loop. A successful payment or free
 * opening shows SMPayResultView, and pressing OK publishes a refresh event chosen by the
 * navigation flags and closes the region.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Cashier.Common.Enums;
using Cashier.Common.Helper;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Toast;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using ServiceMark.Main.Model;
using ServiceMark.Main.Window;
using ServiceMark.Share.Interfaces;
using ServiceMark.Share.Model.Request;
using ServiceMark.Share.Model.Response;
using SkuInfo = ServiceMark.Main.Model.SkuInfo;
using Shared.Language.Strings;
using Cashier.Common.Event;
using ServiceMark.Main.Enums;

namespace ServiceMark.Main.ViewModels
{
    /// <summary>
    /// 服务市场-商品购买-购买
    /// </summary>
    public class BuyServiceViewModel : INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISmNavRegionManager _smNavRegionManager;
        private readonly ILsLogger _lsLogger;
        private readonly IServiceMarkService _serviceMarkService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Fallback SPU code that OnNavigatedTo assigns when navigation supplies no non-empty
        /// productSpuCode.
        /// </summary>
        private const String _productSpuCode = "MKT001";
        /// <summary>
        /// Token source of the current polling loop. PayQuery cancels it and replaces it, and
        /// OnCancelPayQuery cancels it, so an older loop stops at its next cancellation check or
        /// during its delay.
        /// </summary>
        private CancellationTokenSource? _payQueryCts;
        /// <summary>
        /// Set by Buy only when it is called outside Init, which counts as a user press. The "03"
        /// and "04" poll results show the continue-payment toast and the refresh button only while
        /// this is true, then clear it, so the warning appears once per press.
        /// </summary>
        private bool _isBuyBtn;
        /// <summary>
        /// True for the whole of Init, so the Buy call that Init makes itself is not treated as a
        /// button press.
        /// </summary>
        private bool _isInit = false;
        /// <summary>
        /// Taken from navigation. After a successful payment it selects RefreshSmsCountEvent, which
        /// takes priority over the service-market and member-recharge events.
        /// </summary>
        private bool IsRefreshSmsCount;
        /// <summary>
        /// Reset on every navigation and then set from the IsMemberRecharge parameter. It is
        /// consulted only when neither the SMS-count flag nor IsServiceMark applies.
        /// </summary>
        private bool _IsMemberRecharge;


        /// <summary>
        /// Bound state, created once in the constructor. Init and the loaders clear its lists
        /// before refilling them, so repeated loads do not accumulate items.
        /// </summary>
        public BuyServiceModel DataModel { get; set; }
        /// <summary>
        /// 关闭
        /// </summary>
        public DelegateCommand CloseCommand { get; set; }
        /// <summary>
        /// 选择商品规格
        /// </summary>
        public DelegateCommand<object> SelectSkuCommand { get; set; }
        /// <summary>
        /// 购买
        /// </summary>
        public DelegateCommand BuyCommand { get; set; }
       
        /// <summary>
        /// 刷新支付二维码
        /// </summary>
        public DelegateCommand RefreshQrCodeCommand { get; set; }
        /// <summary>
        /// 选择操作
        /// </summary>
        
        public DelegateCommand SelectOperaCommand { get; set; }
        /// <summary>
        /// 激活
        /// </summary>
        public DelegateCommand ActiveCommand { get; set; }
        /// <summary>
        /// 退出
        /// </summary>
        public DelegateCommand ExitCommand { get; set; }
        /// <summary>
        /// 限时免费
        /// </summary>
        public DelegateCommand FreeBuyCommand { get; set; }
        public BuyServiceViewModel(IContainerProvider containerProvider, IEventAggregator eventAggregator
            , ISmNavRegionManager smNavRegionManager, ILsLogger lsLogger, IServiceMarkService serviceMarkService, IDialogService dialogService)
        {
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _smNavRegionManager = smNavRegionManager;
            _lsLogger = lsLogger;
            _serviceMarkService = serviceMarkService;
            _dialogService = dialogService;
            DataModel = new BuyServiceModel();
            InitCommand();
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            CloseCommand = new DelegateCommand(Close);
            SelectSkuCommand = new DelegateCommand<object>(SelectSku);
            BuyCommand = new DelegateCommand(Buy);
            RefreshQrCodeCommand = new DelegateCommand(RefreshQrCode);
            SelectOperaCommand = new DelegateCommand(SelectOpera);
            ActiveCommand = new DelegateCommand(Active);
            ExitCommand = new DelegateCommand(Exit);
            // DelegateCommand takes a synchronous delegate, so the async FreeBuy is wrapped in a
            // lambda. FreeBuy catches and logs its own exceptions.
            FreeBuyCommand = new DelegateCommand(async () => await FreeBuy());
        }
        /// <summary>
        /// 初始化item源
        /// </summary>
        private void InitItemSource()
        {
            DataModel.ItemList.Clear();
            // The scan-to-pay item is pre-checked, so the SelectOpera call below switches to
            // offline-buy mode. Both items carry Index 0; selection is tracked by IsCheck.
            DataModel.ItemList.Add(new ComboxItemInfo { IsCheck = true, Index = 0, Name = Strings.扫码支付, OperaTypeEnums = OperaTypeEnums.Pay });
            DataModel.ItemList.Add(new ComboxItemInfo { Index = 0, Name = Strings.Activation_Code, OperaTypeEnums = OperaTypeEnums.ActiveCode });
            // Cancels any running poll and sets IsOffLineBuy from the checked item. With
            // scan-to-pay pre-checked this makes the IsOffLineBuy check in Init true.
            SelectOpera();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        private async Task Init()
        {
            _isInit = true;
            // Records that a QR code was requested. Polling then starts only after the loading
            // window closes, and never when the matched SKU is free or no SKU matched.
            bool isQueryPay = false;
            InitItemSource();
            DataModel.IsShowRefreshQrCodeBtn = false;
            if (DataModel.IsOffLineBuy)
            {
                try
                {
                    DataModel.IsShowNoMessage = true;
                    // BuyNum is sent as the usage quantity in GetPayQrCode, so an offline purchase
                    // always starts with quantity 1.
                    DataModel.BuyNum = 1;
                    LoadingWindowHelper.ShowLoading("");
                    //调用服务市场查询接口，请求获取商品信息（缓存）
                    var task1 = FindSpuInfo();
                    //调用服务市场查询接口，请求获取商品规格列表（缓存）
                    var task2 = FindSkuList();
                    // The two requests fill different parts of DataModel and run concurrently.
                    // Waiting for both guarantees SkuList is complete before the SKU from
                    // navigation is looked up.
                    await Task.WhenAll(task1, task2);
                    //调用服务市场支付二维码
                    if (DataModel.SkuList != null && DataModel.SkuList.Any())
                    {
                        // Matches the productSkuId navigation parameter against the loaded SKUs.
                        // If no SKU matches, nothing is preselected, no QR code is fetched and no
                        // polling starts.
                        var firstSku = DataModel.SkuList.FirstOrDefault(f => f.ProductSkuId == DataModel.ProductSkuId);
                        if (firstSku != null)
                        {
                            firstSku.IsCheck = true;
                            DataModel.SkuInfo = firstSku;
                            // FreeType 1 marks a limited-time free SKU. The view shows its sale
                            // price instead of a QR code, and purchase goes through
                            // FreeBuyCommand.
                            if (firstSku.FreeType == 1)
                            {
                                DataModel.IsFreeType = true;
                                DataModel.IsShowNoMessage = false;
                                DataModel.Amount = firstSku.SalePrice;
                            }
                            else
                            {
                                DataModel.IsFreeType = false;
                                await GetPayQrCode(firstSku.ProductSkuId);
                                isQueryPay = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in either lookup or in QR generation is only logged. The finally
                    // still closes the loading window, and isQueryPay stays false if the QR
                    // request threw.
                    _lsLogger.Error($"在线购买查询接口失败，错误原因：{ex}");
                }
                finally
                {
                    LoadingWindowHelper.CloseLoading();
                }
                // Runs after the loading window has closed. Because _isInit is still true, Buy
                // starts polling without marking a button press.
                if (isQueryPay)
                {
                    Buy();
                }
            }
            // Cleared after the automatic Buy, so any later Buy call counts as a user press.
            _isInit = false;
        }
        /// <summary>
        /// 调用服务市场查询接口，请求获取商品信息（缓存）
        /// </summary>
        /// <returns></returns>
        private async Task FindSpuInfo()
        {
            FindSpuResultModel spuInfoResult = await _serviceMarkService.FindSpuInfo(DataModel.ProductSpuCode);
            // A null result returns silently and leaves SpuInfo unchanged. An unsuccessful result
            // shows the service message as a toast.
            if (spuInfoResult == null) return;
            if (spuInfoResult.Success && spuInfoResult.ActualData != null)
            {
                DataModel.SpuInfo = new Model.SpuInfo();
                DataModel.SpuInfo.ProductSpuId = spuInfoResult.ActualData.productSpuId;
                DataModel.SpuInfo.ProductName = spuInfoResult.ActualData.productName;
                DataModel.SpuInfo.MainPicUrl = spuInfoResult.ActualData.mainPicUrl;
                DataModel.SpuInfo.Introduction = spuInfoResult.ActualData.introduction;
                DataModel.SpuInfo.SaleModel = spuInfoResult.ActualData.saleModel;
                DataModel.SpuInfo.UseStatus = spuInfoResult.ActualData.useStatus;
                DataModel.SpuInfo.ExpirationTime = spuInfoResult.ActualData.expirationTime;
                DataModel.SpuInfo.FuncUsage = spuInfoResult.ActualData.funcUsage;
                DataModel.SpuInfo.FuncResidualUsage = spuInfoResult.ActualData.funcResidualUsage;
                DataModel.SpuInfo.UnitConvert = spuInfoResult.ActualData.unitConvert;
                //saleModel:销售规格：1-固定时长 2-固定期限 3-按量付费
                //固定时长、永久--已开通不显示
                if ((DataModel.SpuInfo.SaleModel == "1" && DataModel.SpuInfo.UseStatus == 1) || spuInfoResult.ActualData.useStatus == 5)
                {
                    DataModel.IsShowRemainingTbText = false;
                }
                else
                {
                    DataModel.IsShowRemainingTbText = true;
                }
                DataModel.IsShowTimeUnit = false;
                // saleModel "3" is pay-by-usage, so the label reads remaining quantity; every
                // other model reads remaining days.
                DataModel.RemainingTbText = spuInfoResult.ActualData.saleModel == "3" ? Strings.SM_RemainingQty : Strings.SM_RemainingDays;
                // Default shown when none of the branches below assigns a value, for example
                // status 0–2 on a non-fixed-term product.
                DataModel.ExpireDate = "0";
                if (spuInfoResult.ActualData.saleModel == "3")
                {
                    // For pay-by-usage, the residual usage string is shown as is, or "0" when it
                    // is empty.
                    DataModel.ExpireDate = !string.IsNullOrEmpty(spuInfoResult.ActualData.funcResidualUsage) ? spuInfoResult.ActualData.funcResidualUsage : "0";
                }
                else
                {
                    // Time-based models default the unit to days. The under-one-day branch below
                    // clears the unit because it shows a clock value instead.
                    DataModel.SpuInfo.UnitConvert = Strings.Day;
                    switch (spuInfoResult.ActualData.useStatus)
                    {
                        case 0:
                        case 1:
                        case 2:
                            DataModel.IsShowRemainingDay = true;
                            // A remaining time is computed only for fixed-term products (saleModel
                            // "2") whose expiration time parses. For example, 2.3 days left shows
                            // "3" with the day unit, 5h 4m 7s left shows "05:04:07" with no unit,
                            // and a past time shows an empty string.
                            if (!string.IsNullOrEmpty(spuInfoResult.ActualData.expirationTime) && spuInfoResult.ActualData.saleModel == "2" && DateTime.TryParse(spuInfoResult.ActualData.expirationTime, out DateTime exTime))
                            {

                                // The current time comes from DateTimeUtilsHelper, while the
                                // payment poll measures elapsed time with DateTime.Now.
                                var now = DateTimeUtilsHelper.GetCurrentTime();
                                TimeSpan remainingTime = exTime - now;

                                if (remainingTime <= TimeSpan.Zero)
                                {
                                    DataModel.ExpireDate = "";
                                }
                                else if (remainingTime.TotalDays >= 1)
                                {
                                    // Rounds partial days up, so 1.1 days left displays as 2.
                                    int days = (int)Math.Ceiling(remainingTime.TotalDays);
                                    DataModel.ExpireDate = $"{days}";
                                    DataModel.IsShowTimeUnit = true;
                                    DataModel.SpuInfo.UnitConvert = Strings.Day;
                                }
                                else
                                {
                                    // TotalDays is below 1 here, so Hours is at most 23 and the
                                    // clock never exceeds "23:59:59".
                                    DataModel.ExpireDate = $"{remainingTime.Hours:D2}:{remainingTime.Minutes:D2}:{remainingTime.Seconds:D2}";
                                    DataModel.SpuInfo.UnitConvert = "";
                                }
                            }
                            break;
                        case 3:
                        case 4:
                        case 5:
                            // Statuses 3 to 5 display a remaining value of "0".
                            DataModel.ExpireDate = "0";
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                Toast.Show(spuInfoResult.Message);
            }
        }
        /// <summary>
        /// 调用服务市场查询接口，请求获取商品规格列表（缓存）
        /// </summary>
        /// <returns></returns>
        private async Task FindSkuList()
        {
            // Cleared first so that reloading on a later navigation does not append duplicate
            // SKUs.
            DataModel.SkuList.Clear();
            FindSkuListReq findSkuListReq = new FindSkuListReq();
            findSkuListReq.productSpuId = DataModel.ProductSpuId;
            findSkuListReq.productSpuCode = DataModel.ProductSpuCode;
            FindSkuListResultModel skuListResult = await _serviceMarkService.FindSkuList(findSkuListReq);
            if (skuListResult == null) return;
            // Only a successful response with a non-empty list is copied. Otherwise SkuList stays
            // empty and Init selects nothing.
            if (skuListResult.Success && skuListResult.ActualData != null && skuListResult.ActualData.skuList.Any())
            {
                foreach (var skuInfo in skuListResult.ActualData.skuList)
                {
                    var skuInfoM = new Model.SkuInfo();
                    skuInfoM.ProductSkuId = skuInfo.productSkuId;
                    skuInfoM.ProductSpuId = skuInfo.productSpuId;
                    skuInfoM.ProductName = skuInfo.productName;
                    skuInfoM.MainPicUrl = skuInfo.mainPicUrl;
                    skuInfoM.Introduction = skuInfo.introduction;
                    skuInfoM.SalePrice = skuInfo.salePrice;
                    skuInfoM.Number = skuInfo.number;
                    skuInfoM.UnitName = skuInfo.unitName;
                    skuInfoM.FreeType = skuInfo.freeType;
                    skuInfoM.FreeLimitEndTime = skuInfo.freeLimitEndTime;
                    skuInfoM.IsFreeSwitch = skuInfo.isFreeSwitch;
                    skuInfoM.IsFreeType = skuInfo.freeType == 1 ? true : false;
                    if (!string.IsNullOrEmpty(skuInfoM.FreeLimitEndTime))
                    {
                        // FreeLimitEndTime must match "yyyy-MM-dd HH:mm:ss" exactly. Any other
                        // format makes ParseExact throw, which propagates to the caller's catch.
                        // The date is redisplayed as Chinese year-month-day text without leading
                        // zeros.
                        DateTime dateObj = DateTime.ParseExact(skuInfoM.FreeLimitEndTime, "yyyy-MM-dd HH:mm:ss", null);
                        skuInfoM.FreeLimitEndTimeStr = dateObj.ToString("yyyy年M月d日");

                    }
                    DataModel.SkuList.Add(skuInfoM);
                }
                //如服务规格只有一个，默认第一个
                if (DataModel.SkuList != null && DataModel.SkuList.Count == 1)
                {
                    // A single SKU is selected through SelectSku. In scan-to-pay mode this also
                    // refreshes the QR code when that SKU is paid.
                    SelectSku(DataModel.SkuList[0]);
                }
            }
        }
        /// <summary>
        /// 调用服务市场支付二维码
        /// </summary>
        /// <param name="ProductSkuId"></param>
        /// <returns></returns>
        private async Task GetPayQrCode(long ProductSkuId = 0)
        {
            // An id of 0 means "use the checked SKU in SkuList". Init passes an explicit id, while
            // RefreshQrCode passes none and relies on SelectSku having checked an item.
            long ProductSkuId1 = ProductSkuId;
            PayQrReq payQrReq = new PayQrReq();
            if (ProductSkuId1 == 0)
            {
                var sku = DataModel.SkuList.FirstOrDefault(f => f.IsCheck == true);
                payQrReq.productSkuId = sku.ProductSkuId;
            }
            else
            {
                payQrReq.productSkuId = ProductSkuId1;
            }
            // usage carries the purchase quantity from BuyNum.
            payQrReq.usage = DataModel.BuyNum;
            var payQrCodeResult = await _serviceMarkService.GetPayQrCode(payQrReq);
            // On a null or unsuccessful response DataModel keeps its previous OrderNo, amount and
            // QR image.
            if (payQrCodeResult == null) return;
            if (payQrCodeResult.Success && payQrCodeResult.ActualData != null)
            {
                //支付状态-00 待支付 01 支付成功 02 支付失败
                DataModel.PayStatus = payQrCodeResult.ActualData.payStatus;
                DataModel.OrderNo = payQrCodeResult.ActualData.orderNo;
                DataModel.Amount = payQrCodeResult.ActualData.amount;
                DataModel.PayUrl = payQrCodeResult.ActualData.payUrl;
                // The QR image encodes the PayUrl returned by the service. The user scans it to
                // pay, and the poll follows the matching OrderNo.
                DataModel.PayQrCodeImg = QrCoderHelper.GenerateQRCode(DataModel.PayUrl);
                DataModel.IsShowNoMessage = false;
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        private void Close()
        {
            // The poll is cancelled before the region closes, so no payment-result dialog appears
            // after the view is gone.
            OnCancelPayQuery();
            // Closes the region named by the CloseRegion navigation parameter, or "MaskHost" when
            // none was given.
            if (!string.IsNullOrEmpty(_CloseRegion))
            {
                _smNavRegionManager.CloseNavRegion(_CloseRegion, "BuyServiceView", true);
            }
            else
            {
                _smNavRegionManager.CloseNavRegion("MaskHost", "BuyServiceView", true);
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        private void Exit()
        {
            // Closes only when SmMesssageBox.Show returns false; a true result keeps the purchase
            // view open.
            if (!SmMesssageBox.Show("确认要取消购买吗？", "继续购买", "取消购买"))
            {
                Close();
            }
        }
        /// <summary>
        /// 限时免费
        /// </summary>
        /// <returns></returns>
        private async Task FreeBuy()
        {
            try
            {
                LoadingWindowHelper.ShowLoading("");
                FreeOpenReq freeOpenReq = new FreeOpenReq();
                // Opens the free product by SPU id with usage 1. This requires DataModel.SkuInfo,
                // which Init or SelectSku sets.
                freeOpenReq.productSpuId = DataModel.SkuInfo.ProductSpuId;
                freeOpenReq.usage = 1;
                var response = await _serviceMarkService.FreeOpen(freeOpenReq);
                // Closed here so the toast or dialog below is not hidden behind the loading
                // window. The finally closes it again on the exception path.
                LoadingWindowHelper.CloseLoading();
                if (response == null)
                {
                    Toast.Show(Strings.OptFail);
                    return;
                }
                if (response.Success)
                {
                    var smPayResultModel = new SMPayResultModel();
                    smPayResultModel.OKBtnText = "去使用";
                    smPayResultModel.MainText = "开通成功";
                    smPayResultModel.OtherText = DataModel.SpuInfo.ProductName;
                    if (!string.IsNullOrEmpty(DataModel.SkuInfo.UnitName))
                    {
                        // A unit name U turns the text into "ProductName(U)x 1".
                        string unitName = "(" + DataModel.SkuInfo.UnitName + ")x 1";
                        smPayResultModel.OtherText += unitName;
                    }
                    smPayResultModel.StatusImg = StatusIconType.Success;
                    smPayResultModel.IsShowOrderAmt = false;
                    string jsonstr = JsonConvert.SerializeObject(smPayResultModel);
                    DialogParameters parameters = new DialogParameters();
                    parameters.Add("jsonstr", jsonstr);
                    // On OK it publishes RefreshServiceMarkListEvent with FunctionCode, but only
                    // when the view was opened from the service market, and then closes. Any other
                    // dialog result leaves the view open.
                    _dialogService.ShowDialog("SMPayResultView", parameters, (dr) =>
                    {
                        if (dr.Result == ButtonResult.OK)
                        {
                            if (DataModel.IsServiceMark)
                            {
                                _eventAggregator.GetEvent<RefreshServiceMarkListEvent>().Publish(DataModel.FunctionCode);
                            }
                            Close();
                        }
                    });

                }
                else
                {
                    Toast.Show(response?.Message);
                }
            }
            catch (Exception ex)
            {
                _lsLogger.Error($"服务市场限时免费开通错误，错误原因：{ex}");
            }
            finally { LoadingWindowHelper.CloseLoading(); }
        }

        /// <summary>
        /// 选择规格
        /// </summary>
        /// <param name="obj"></param>
        private void SelectSku(object obj)
        {
            // The command parameter arrives as object; anything that is not a SkuInfo (the
            // Model.SkuInfo alias) is ignored.
            if (obj == null) return;
            var skuinfo = obj as SkuInfo;
            if (skuinfo == null) return;
            foreach (var item in DataModel.SkuList)
            {
                // Checks only items whose id matches. If ids were duplicated, several items would
                // be checked and the last one would become SkuInfo.
                item.IsCheck = item.ProductSkuId == skuinfo.ProductSkuId ? true : false;
                if (item.IsCheck)
                {
                    DataModel.SkuInfo = item;
                }
            }
            //线下购买二维码重新生成
            if (DataModel.IsOffLineBuy)
            {
                // In scan-to-pay mode a paid SKU gets a fresh QR code and a restarted poll. A free
                // SKU shows its sale price with no QR code.
                if (DataModel.SkuInfo.FreeType != 1)
                {
                    DataModel.IsFreeType = false;
                    RefreshQrCode();
                }
                else
                {
                    DataModel.IsFreeType = true;
                    DataModel.IsShowNoMessage = false;
                    DataModel.Amount = DataModel.SkuInfo.SalePrice;
                }
            }
        }
        /// <summary>
        /// 刷新支付二维码
        /// </summary>
        private async void RefreshQrCode()
        {
            // RefreshQrCode is async void so it can serve as a command handler and be called
            // without awaiting. Exceptions therefore have to be caught here, since no caller
            // observes them.
            try
            {
                await GetPayQrCode();
                // The timeout, paying and refresh-button flags are reset only after a new code has
                // been obtained. PayQuery then cancels the old loop and polls the current OrderNo.
                DataModel.IsShowRefreshQrCodeBtn = false;
                DataModel.IsPayTimeOut = false;
                DataModel.IsPaying = false;
                PayQuery();
            }
            catch (Exception ex)
            {
                _lsLogger.Error($"刷新支付二维码失败，错误原因：{ex}");
            }
        }
        /// <summary>
        /// 购买（点击购买并未购买成功再次进来购买触发）
        /// </summary>
        public void Buy()
        {
            // During Init this leaves _isBuyBtn false, so a "paying" or "timed out" result right
            // after loading stays silent.
            if (!_isInit)
            {
                _isBuyBtn = true;
            }
            PayQuery();
        }
        /// <summary>
        /// 支付查询
        /// </summary>
        private void PayQuery()
        {
            // Polling needs an order number; without one a warning is shown and nothing starts.
            if (string.IsNullOrEmpty(DataModel.OrderNo))
            {
                Toast.ShowTwo("订单号为空", MessageBoxImage.Warning);
                return;
            }
            // The previous loop is cancelled before a new source is created, so two loops do not
            // query in parallel. The discarded task handles its own exceptions in
            // PayQueryWithCancellation.
            _payQueryCts?.Cancel();
            _payQueryCts = new CancellationTokenSource();
            _ = PayQueryWithCancellation(_payQueryCts.Token);
        }
        /// <summary>
        /// 选择操作
        /// </summary>
        private void SelectOpera()
        {
            // Switching mode stops polling. Pay sets offline-buy mode; ActiveCode also clears
            // IsError. Neither case reloads products or restarts polling.
            OnCancelPayQuery();
            var optaItem = DataModel.ItemList.FirstOrDefault(f => f.IsCheck == true);
            if (optaItem == null) return;
            switch (optaItem.OperaTypeEnums)
            {
                case OperaTypeEnums.Pay:
                    DataModel.IsOffLineBuy = true;
                    break;
                case OperaTypeEnums.ActiveCode:
                    DataModel.IsError = false;
                    DataModel.IsOffLineBuy = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 激活
        /// </summary>
        private void Active()
        {
            // An empty activation code shows a prompt and returns.
            if (string.IsNullOrEmpty(DataModel.ActivationCode))
            {
                Toast.Show("请输入激活码");
                return;
            }
        }

        #region 支付查询
        /// <summary> 
        /// 支付查询带取消功能
        /// </summary>
        /// <param name="token">取消令牌</param>
        private async Task PayQueryWithCancellation(CancellationToken token)
        {
            try
            {
                // The start time is captured once, so elapsed time grows across iterations and
                // drives both the delay schedule and the one-hour limit.
                await PayQueryInternal(DateTime.Now, token);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is logged as info and other errors only by message; nothing is
                // rethrown because the caller discards the task.
                _lsLogger.Info($"取消轮询，查询订单[{DataModel?.OrderNo}]支付结果");
            }
            catch (Exception ex)
            {
                _lsLogger.Error($"轮询订单支付结果查询异常: {ex.Message}");
            }
        }

        /// <summary>
        /// 支付查询（可取消）
        /// </summary>
        private async Task PayQueryInternal(DateTime startTime, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                var elapsed = DateTime.Now - startTime;
                // The loop gives up after 60 minutes of polling with a warning toast.
                if (elapsed.TotalMinutes >= 60)
                {
                    Toast.ShowTwo("支付查询超时（超过1小时）", MessageBoxImage.Warning);
                    break;
                }
                // OrderNo is read on each iteration, and a failed or null response just logs and
                // waits for the next round.
                var response = await _serviceMarkService.ServiceMarkPayQuery(DataModel.OrderNo);
                if (response?.Success == true && response.ActualData != null)
                {
                    // "01" (success) and "02" (failure) end the loop with a dialog. "03" (paying)
                    // and "04" (timed out) keep polling, and any other code simply waits for the
                    // next round.
                    switch (response.ActualData.resultCode)
                    {
                        case "01":
                            var smPayResultModel = new SMPayResultModel();
                            smPayResultModel.OKBtnText = "去使用";
                            smPayResultModel.MainText = "支付成功";
                            smPayResultModel.OtherText = DataModel.SkuInfo?.ProductName;
                            if (!string.IsNullOrEmpty(DataModel.SkuInfo?.UnitName))
                            {
                                smPayResultModel.OtherText += $"({DataModel.SkuInfo?.UnitName})";
                            }
                            smPayResultModel.Amount = DataModel.Amount;
                            smPayResultModel.StatusImg = StatusIconType.Success;
                            smPayResultModel.IsShowOrderAmt = true;
                            string jsonstr = JsonConvert.SerializeObject(smPayResultModel);
                            DialogParameters parameters = new DialogParameters();
                            parameters.Add("jsonstr", jsonstr);
                            // On OK exactly one event is published: SMS count if flagged,
                            // otherwise the service-market list if IsServiceMark is set, otherwise
                            // the member-recharge event. The view then closes.
                            _dialogService.ShowDialog("SMPayResultView", parameters, (dr) =>
                            {
                                if (dr.Result == ButtonResult.OK)
                                {
                                    //将上一页面卡片状态改为开通即可使用
                                    if (IsRefreshSmsCount)
                                    {
                                        _eventAggregator.GetEvent<RefreshSmsCountEvent>().Publish();
                                    }    
                                    else if (DataModel.IsServiceMark)
                                    {
                                        _eventAggregator.GetEvent<RefreshServiceMarkListEvent>().Publish(DataModel.FunctionCode);
                                    }else if (_IsMemberRecharge)
                                    {
                                        _eventAggregator.GetEvent<DeviceActiveEvent>().Publish(new MessageBase(MessageOpType.AfterMemberRecharge));
                                    }
                                    Close();
                                }
                            });
                            // Returning ends polling for the paid order.
                            return;

                        case "02":
                            var smPayResultModel2 = new SMPayResultModel
                            {
                                OKBtnText = "重新支付",
                                CancelBtnText = "取消",
                                MainText = "支付失败",
                                OtherText = response?.Message
                            };
                            smPayResultModel2.StatusImg = StatusIconType.Fail;
                            // IsRefreshPay travels to the dialog inside the JSON. Pressing OK
                            // calls RefreshQrCode, which creates a new order and restarts polling.
                            smPayResultModel2.IsRefreshPay = true;
                            // 使用 JsonConvert.SerializeObject
                            string jsonstr2 = JsonConvert.SerializeObject(smPayResultModel2);

                            DialogParameters parameters2 = new DialogParameters();
                            parameters2.Add("jsonstr", jsonstr2);

                            _dialogService.ShowDialog("SMPayResultView", parameters2, (dr) =>
                            {
                                if (dr.Result == ButtonResult.OK)
                                {
                                    RefreshQrCode();
                                }
                            });
                            return;

                        case "03":
                            //支付中
                            DataModel.IsPaying = true;
                            // Only a user-pressed Buy gets the continue-payment warning and the
                            // refresh button; the flag is then cleared so later rounds stay
                            // silent.
                            if (_isBuyBtn)
                            {
                                Toast.ShowTwo(Strings.SM_PaymentIncompleteContinue, MessageBoxImage.Warning);
                                DataModel.IsShowRefreshQrCodeBtn = true;
                            }
                            _isBuyBtn = false;
                            break;

                        case "04":
                            //超时关闭
                            if (_isBuyBtn)
                            {
                                Toast.ShowTwo(Strings.SM_PaymentIncompleteContinue, MessageBoxImage.Warning);
                                DataModel.IsShowRefreshQrCodeBtn = true;
                            }
                            _isBuyBtn = false;
                            break;
                    }
                }
                else
                {
                    // 请求失败，继续轮询
                    _lsLogger.Info($"轮询支付结果失败，继续轮询");
                }
                // 计算延迟（毫秒）
                int delay = GetDelayByElapsed(elapsed);
                // Cancelling during the delay throws TaskCanceledException. It is caught here and
                // ends the loop quietly instead of reaching the outer handler.
                try
                {
                    await Task.Delay(TimeSpan.FromMilliseconds(delay), token);
                }
                catch (TaskCanceledException)
                {
                    // 取消时退出
                    break;
                }
            }
        }

        /// <summary>
        /// 取消支付查询
        /// </summary>
        private void OnCancelPayQuery()
        {
            // Cancel only signals the token; the loop exits at its next check or during its delay.
            // The log line is written even when no poll was running.
            _payQueryCts?.Cancel();
            _lsLogger.Info($"用户主动取消轮询，订单: {DataModel?.OrderNo}");
        }

        /// <summary>
        /// 计算轮询延迟
        /// </summary>
        /// <param name="elapsed"></param>
        /// <returns></returns>
        private int GetDelayByElapsed(TimeSpan elapsed)
        {
            // Backs off as elapsed time grows: 2 minutes gives 5 s, 7 minutes gives 15 s, 20
            // minutes gives 30 s and 45 minutes gives 60 s between queries.
            if (elapsed.TotalMinutes < 3)
                return 5000; // 前3分钟每5秒一次
            if (elapsed.TotalMinutes < 10)
                return 15000;
            if (elapsed.TotalMinutes < 30)
                return 30000;
            if (elapsed.TotalMinutes < 60)
                return 60000;
            return 10000; // 1小时后每10秒一次
        }
        #endregion

        #region INavigationAware
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view instance for each navigation instead
            // of reusing this one.
            return false;
        }

        /// <summary>
        /// Empty means Close falls back to the "MaskHost" region.
        /// </summary>
        private string _CloseRegion =string.Empty;

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // _isBuyBtn and _IsMemberRecharge are reset here; every other value comes from
            // parameters or keeps its current value.
            _isBuyBtn = false;
            _IsMemberRecharge = false;
            //1. 首先获取商品信息和规格
            if (navigationContext.Parameters.ContainsKey("productSpuId"))
            {
                long productSpuId = navigationContext.Parameters.GetValue<long>("productSpuId");
                DataModel.ProductSpuId = productSpuId;
            }
            var productSpuCode = navigationContext.Parameters?.GetValue<string>("productSpuCode");
            if (!string.IsNullOrEmpty(productSpuCode))
            {
                DataModel.ProductSpuCode = productSpuCode;
            }else
            {
                // Without a productSpuCode parameter the default product code is used.
                DataModel.ProductSpuCode = _productSpuCode;
            }
            if (navigationContext.Parameters.ContainsKey("productSkuId"))
            {
                long productSkuId = navigationContext.Parameters.GetValue<long>("productSkuId");
                DataModel.ProductSkuId = productSkuId;
            }
            if (navigationContext.Parameters.ContainsKey("isServiceMark"))
            {
                DataModel.IsServiceMark = navigationContext.Parameters.GetValue<bool>("isServiceMark");
            }
            if (navigationContext.Parameters.ContainsKey("functionCode"))
            {
                DataModel.FunctionCode = navigationContext.Parameters.GetValue<string>("functionCode");
            }
            if(navigationContext.Parameters.ContainsKey("CloseRegion"))
            {
                _CloseRegion = navigationContext.Parameters.GetValue<string>("CloseRegion");
            }
            if (navigationContext.Parameters.ContainsKey("IsRefreshSmsCount"))
            {
                IsRefreshSmsCount = navigationContext.Parameters.GetValue<bool>("IsRefreshSmsCount");
            }
            if (navigationContext.Parameters.ContainsKey("IsMemberRecharge"))
            {
                _IsMemberRecharge=navigationContext.Parameters.GetValue<bool>("IsMemberRecharge");
            }
            DataModel.Title = Strings.BuyOnline;
            // Init is not awaited, so OnNavigatedTo returns while loading continues. The
            // offline-buy path in Init catches and logs its own errors.
            Init();
        }
        #endregion
    }
}
