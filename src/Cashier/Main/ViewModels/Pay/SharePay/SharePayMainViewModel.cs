/*
 * Drives the share-pay dialog. Navigation parameters fill the model with the pay source, amount
 * and order number. Unless the source is Reserve, the order is then saved and
 * ShareOrderShareDiscount runs on it before a share-pay code is requested. The code request is
 * polled until it succeeds or the retries run out. A success turns the returned url into a QR
 * image, shows how long the code stays valid, mirrors it to the secondary screen and may print it.
 * PayConfig.Instance.IsSharePay is set on entry, and leaving the dialog resets the model and hides
 * the secondary-screen code.
 */
using System;
using System.Threading.Tasks;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Helper;
using Cashier.Common.Toast;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Device;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business.Pay.SaveOrder;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Pay.School;
using Cashier.Model.Pay;
using Cashier.Model.Pay.New;
using Cashier.Service.Singleton;
using Cashier.UIPro.Prompt;
using HardwareDevice.Core;
using Infrastructure.Interfaces;
using Order.Core.Event;
using Order.Core.Interfaces;
using Order.Core.Models;
using Order.Core.Models.Response;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Shared.Language.Strings;
using Shared.Model;
using Shared.Services;
using Toast = Cashier.UIPro.Prompt.Toast;

namespace Cashier.Main.ViewModels.Pay.SharePay
{
    public class SharePayMainViewModel : BindableBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly NavManager _navManager;
        private readonly ILsLogger _lsLogger;
        private readonly IAppOrderService _appOrderService;
        private const string PayStatusEnum = "SharePAY";
        /// <summary>
        /// Allows up to 15 requests with a 5 s wait between them and none after the last, so at
        /// most 14 × 5 = 70 s is spent waiting on top of the request times.
        /// </summary>
        private const int MaxRetryCount = 15; 
        private const int IntervalSeconds = 5;

        public SharePayMainViewModel(IContainerProvider containerProvider,
            IEventAggregator eventAggregator,
            NavManager navManager,
            ILsLogger lsLogger,
            IAppOrderService appOrderService)
        {
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _navManager = navManager;
            _lsLogger = lsLogger;
            _appOrderService = appOrderService;
            // OnNavigatedFrom replaces the model again, so values from one opening never carry
            // over into the next.
            DataModel = new SharePayMainModel();
            InitCommand();
        }

        private SharePayMainModel _dataModel;

        public SharePayMainModel DataModel
        {
            get => _dataModel;
            set
            {
                if (Equals(_dataModel, value)) return;
                _dataModel = value;
                OnPropertyChanged(nameof(DataModel));
            }
        }
        
        private bool _requestFocus;
        public bool RequestFocus
        {
            get => _requestFocus;
            set
            {
                if (_requestFocus == value) return;
                SetProperty(ref _requestFocus, value);
            }
        }

        private DelegateCommand _closeCommand;
        public DelegateCommand CloseCommand
        {
            get => _closeCommand;
            set
            {
                if (Equals(_closeCommand, value)) return;
                _closeCommand = value;
                OnPropertyChanged(nameof(CloseCommand));
            }
        }

        private DelegateCommand _sharePayTipsCommand;
        public DelegateCommand SharePayTipsCommand
        {
            get => _sharePayTipsCommand;
            set
            {
                if (Equals(_sharePayTipsCommand, value)) return;
                _sharePayTipsCommand = value;
                OnPropertyChanged(nameof(SharePayTipsCommand));
            }
        }

        private DelegateCommand _queryOrderDetailCommand;

        public DelegateCommand QueryOrderDetailCommand
        {
            get => _queryOrderDetailCommand;
            set
            {
                if (Equals(_queryOrderDetailCommand, value)) return;
                _queryOrderDetailCommand = value;
                OnPropertyChanged(nameof(QueryOrderDetailCommand));
            }
        }

        private DelegateCommand _printShareCodeCommand;

        public DelegateCommand PrintShareCodeCommand
        {
            get => _printShareCodeCommand;
            set
            {
                if (Equals(_printShareCodeCommand, value)) return;
                _printShareCodeCommand = value;
                OnPropertyChanged(nameof(PrintShareCodeCommand));
            }
        }
        
        private DelegateCommand _resetQueryCommand;
        public DelegateCommand ResetQueryCommand
        {
            get => _resetQueryCommand;
            set
            {
                if (Equals(_resetQueryCommand, value)) return;
                _resetQueryCommand = value;
                OnPropertyChanged(nameof(ResetQueryCommand));
            }
        }
        
        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            // The commands are built once here, and the property setters still raise change
            // notifications so bindings pick them up.
            CloseCommand = new DelegateCommand(Close);
            SharePayTipsCommand = new DelegateCommand(SharePayTips);
            QueryOrderDetailCommand = new DelegateCommand(QueryOrderDetail);
            PrintShareCodeCommand = new DelegateCommand(PrintShareCode);
            ResetQueryCommand = new DelegateCommand(ResetQuery);
        }
        
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // For Reserve the save and discount steps are skipped, so DataModel.OrderNo is only
            // what the orderNo navigation parameter supplied.
            if (DataModel.PaySource != PaySource.Reserve)
            {
                var resolve = _containerProvider.Resolve<ISaveOrderCmd>();
                // The order amount fills both amount slots, with zero and empty strings for the
                // remaining arguments.
                var payParameter = new ISaveOrderCmd.PayParamter(PmSignType.SharePay, MiveDorSaleOrderType.Sale, DataModel.OrderAmt,  DataModel.OrderAmt, 0, "", "", "", "", DataModel.PaySource, null);
                // On a failed save the method returns before the code request, so no QR code is
                // fetched and IsSharePay is not set.
                if (!resolve.ExecuteSaveOrder(payParameter))
                {
                    _lsLogger.Warn($"[分享付]订单保存失败！");
                    Toast.Show("订单保存失败感叹号");
                    return;
                }
                // The order number is read back from the order service after saving, and it is
                // null when OrderInfo is null.
                DataModel.OrderNo = _appOrderService.OrderInfo?.OrderNo;
                _containerProvider.Resolve<PayCommandManager>().ShareOrderShareDiscount(DataModel.OrderNo);
            }

            // Reset before the request so that an earlier remaining time is not shown while
            // loading.
            DataModel.PayRemainingTime = "0";
            // The task is not awaited, so control returns here at its first pending await and
            // IsSharePay is set while the request may still be running.
            GetSharePayCode();
            PayConfig.Instance.IsSharePay = true;
        }

        /// <summary>
        /// 获取分享付二维码
        /// </summary>
        /// <returns></returns>
        private async Task GetSharePayCode()
        {
            try
            {
                LoadingWindowHelper.ShowLoading("");
                // The refresh button is disabled during polling and is re-enabled when no
                // successful result arrives.
                DataModel.IsRefreshBtn = false;
                var result = await PollUntilSuccessAsync();
                LoadingWindowHelper.CloseLoading();
                // Null means every attempt failed or threw.
                if (result == null)
                {
                    DataModel.IsRefreshBtn = true;
                    return;
                }

                if (result is { Success: true })
                {
                    // The url becomes the on-screen QR image and is also stored against the order
                    // number in the order service.
                    DataModel.QRCodeImage= QrCoderHelper.GenerateQRCode(result.ActualData.url);
                    _appOrderService.SetSharePayCodeUrl(DataModel.OrderNo, result.ActualData.url);
                    if (!string.IsNullOrEmpty(result.ActualData.createDate))
                    {
                        // Validity is taken as seven days from createDate, measured against the
                        // helper's current time. For example, 2.29 days remaining rounds up to 3
                        // and is shown as 3 followed by Strings.Day.
                        var dt = DateTime.TryParse(result.ActualData.createDate, out var parsedTime);
                        var oneWeekLater = parsedTime.AddDays(7);
                        DateTime dateTimeUtilsHelper = Common.Helper.DateTimeUtilsHelper.GetCurrentTime();
                        var timeSpan = oneWeekLater - dateTimeUtilsHelper;
                        if (timeSpan.TotalDays >= 0)
                        {
                            int days = (int)Math.Ceiling(timeSpan.TotalDays);
                            DataModel.PayRemainingTime = $"{days}{Strings.Day}";
                        }
                        else
                        {
                            DataModel.PayRemainingTime = $"{timeSpan.Hours:D2}:{timeSpan.Minutes:D2}:{timeSpan.Seconds:D2}";
                        }

                    }
                    DataModel.OrderStatus = result.ActualData.orderStatus;
                    // The code is shown only when orderStatus is 1, while OrderStatus keeps the
                    // raw value for every state.
                    DataModel.IsShowQrCode = result.ActualData.orderStatus == 1;
                    // The secondary screen gets true plus the QR image, and OnNavigatedFrom later
                    // sends false and null to hide it.
                    _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.SharePay, new object[]{true,DataModel.QRCodeImage}));
                    // The success toast and automatic print apply only to orders this dialog
                    // saved, and printing also requires Global.IsOpenPrint.
                    if (DataModel.PaySource != PaySource.Reserve)
                    {
                        if (Global.IsOpenPrint)
                        {
                            Toast.Show("下单成功并已发送打印请求");
                            ExcutePrint();
                        }
                        else
                        {
                            Toast.Show("下单成功");
                        }
                    }
                }
                else
                {
                    DataModel.IsRefreshBtn = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the polling loop, such as from QR generation or date
                // handling, are logged and the loading window is closed.
                _lsLogger.Error($"查询分享付订单失败，错误原因：{ex}");
                LoadingWindowHelper.CloseLoading();
            }
        }
        
        private async Task<SharePayCodeResultModel> PollUntilSuccessAsync()
        {
            var resultResponse = default(SharePayCodeResultModel);
            for (var retryCount = 0; retryCount < MaxRetryCount; retryCount++)
            {
                try
                {
                    _lsLogger.Info($"分享付第 {retryCount + 1} 次请求");
                    // An exception in one attempt is logged and swallowed so the loop continues,
                    // and a null response or one with Success false also counts as a failed
                    // attempt.
                    resultResponse  = await _appOrderService.GetSharePayCode(DataModel.OrderNo);
                    if (resultResponse != null && resultResponse.Success)
                    {
                        return resultResponse;
                    }
                }
                catch (Exception ex)
                {
                    _lsLogger.Info($"第 {retryCount + 1} 次请求发生异常: {ex.Message}");
                }
                
                // There is no delay after the final attempt, so a total failure returns straight
                // after the 15th request.
                if (retryCount < MaxRetryCount - 1)
                {
                    await Task.Delay(TimeSpan.FromSeconds(IntervalSeconds));
                }
            }
            return null;
        }

        /// <summary>
        /// 重新请求校验接口
        /// </summary>
        private void ResetQuery()
        {
            // Reruns the whole poll for the current order number without saving the order again.
            GetSharePayCode();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void Close()
        {
            //已有本地订单单号，弹出提示
            if (DataModel.PaySource != PaySource.Reserve) Toast.Show(Strings.CheckStatusToOrder);
            // Clears through JumpSuccess before closing the mask, while the toast above appears
            // only for sources other than Reserve.
            ClearOrder();
            _navManager.CloseMask(Region.MaskHostRegion);
        }

        /// <summary>
        /// 温馨提示
        /// </summary>
        private void SharePayTips()
        {
            DataModel.IsOpenTipText = true;
        }

        /// <summary>
        /// 查看订单
        /// </summary>
        private void QueryOrderDetail()
        {
            // Cleared first for both sources, but only non-Reserve orders then switch to the order
            // list.
            ClearOrder();
            if (DataModel.PaySource != PaySource.Reserve)
            {
                //跳转到拥有订单的界面
                _lsLogger.Info("跳转到订单页面,查询分享付订单");
                // The filter covers today from 00:00:00 to 23:59:59 (tomorrow's midnight minus one
                // second) and targets this order number as a Reserve share-pay order.
                var parametersNavMsg = new ToOffLineOrderListModel
                {
                    StartDateTime = DateTime.Now.Date.ToString(Cashier.Common.Extens.DateTimeExtensions.DATE_TIME_FORMAT),
                    EndDateTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1).ToString(Cashier.Common.Extens.DateTimeExtensions.DATE_TIME_FORMAT),
                    PmSignType = PmSignType.SharePay,
                    PaySource = PaySource.Reserve,
                    OrderNo = DataModel.OrderNo
                };
                // The filter travels as JSON in the second slot of the SwitchOrderEvent tuple.
                _eventAggregator.GetEvent<SwitchOrderEvent>().Publish((0, parametersNavMsg.ToJson(), null));
            }
            _navManager.CloseMask(Region.MaskHostRegion);
        }
        
        /// <summary>
        /// 打印二维码
        /// </summary>
        private void PrintShareCode()
        {
            Toast.Show("已发送打印请求");
            ExcutePrint();
        }

        private void ExcutePrint()
        {
            var orderService = _containerProvider.Resolve<IAppOrderService>();
            // Resolves the order service from the container and asks it to pre-print the share-pay
            // code for the current order number.
            orderService?.SharePayPrePrint(DataModel.OrderNo, true);
        }

        /// <summary>
        /// 清除订单
        /// </summary>
        private void ClearOrder()
        {
            _containerProvider.Resolve<JumpSuccess>().ClearPlat();
        }
        
        /// <summary>
        /// Returning false makes Prism create a fresh view and view model for each navigation
        /// instead of reusing this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Undoes what InitData set up: it clears the share-pay flag, drops the model and tells
            // the secondary screen to hide the code.
            PayConfig.Instance.IsSharePay = false;
            DataModel = new SharePayMainModel();
            RequestFocus = false;
            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.SharePay, new object[]{false,null}));
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each key is optional, and a missing key leaves the model's current value in place.
            if (navigationContext.Parameters.ContainsKey("PaySource"))
            {
                DataModel.PaySource = navigationContext.Parameters.GetValue<PaySource>("PaySource");
            }

            if (navigationContext.Parameters.ContainsKey("SharePayAmount"))
            {
                DataModel.OrderAmt = navigationContext.Parameters.GetValue<decimal>("SharePayAmount");
            }

            if (navigationContext.Parameters.ContainsKey("orderNo"))
            {
                DataModel.OrderNo = navigationContext.Parameters.GetValue<string>("orderNo");
            }
            
            // InitData runs only after all parameters are copied, because it reads PaySource,
            // OrderAmt and OrderNo.
            InitData();
            // Set after InitData, and OnNavigatedFrom sets it back to false so that the next true
            // raises a change.
            RequestFocus = true;
        }
    }
}
