/*
 * Drives the waiting screen for a scan-code or N7 payment. OnNavigatedTo reads the pay context,
 * and an optional merge-pay context, from the navigation parameters, updates the customer display
 * and starts Load. Load saves the order, subscribes to the payment service's result event and
 * sends the request. Results come back through AppPayResultDataReceived, which routes success,
 * failure and timeout to handlers that settle the order, update member info or open the fail,
 * unanswered or success views in the MaskHost region. A null _mergePayContext marks a single
 * payment, and _paycontext must be set by OnNavigatedTo before Load runs.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Extens;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Dtos.Pay;
using Cashier.Infrastructure.Global;
using Cashier.Interfaces;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business.Pay.SaveOrder;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Pay.Scan;
using Cashier.Model.Pay;
using Cashier.Model.Pay.Item;
using Cashier.Model.Pay.New;
using Cashier.Model.RequestParam.Pay;
using Cashier.Service.Pay.PayProcess;
using Cashier.Service.Singleton;
using Cashier.UIPro.Prompt;
using Member.Share;
using NLog;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Helper;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cashier.Common.Enums.PayEnums;
using Cashier.Core.Event;
using System.Threading.Tasks;
using System.Windows; 
using System.Windows.Threading;

namespace Cashier.Main.ViewModels.Pay.Scan
{
    public class PayPendingViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IExecuteMergePay _executeMergePay;
        private readonly IDialogService _dialogService;
        private readonly NavManager _navManager;
        private readonly AppPaymentService _appPaymentService;

        /// <summary>
        /// _paycontext comes from the "ScanPayContext" parameter, and _mergePayContext from
        /// "MergePayContext". Nulling _mergePayContext makes every later handler take the
        /// single-payment path.
        /// </summary>
        PaysContext _paycontext;
        MergePayContext _mergePayContext;

        /// <summary>
        /// Created in Load only for single payments that pass the source check. It is stopped and
        /// released in OnNavigatedFrom.
        /// </summary>
        private DispatcherTimer _showErrorOrderTimer = null!;
        private bool _isMergePayToScan = false;
        /// <summary>
        /// True only when navigation brought a MergePayContext. It picks which customer-display
        /// message is shown on entry and hidden on exit.
        /// </summary>
        public bool IsMergePayToScan
        {
            get { return _isMergePayToScan; }
            set
            {
                if (_isMergePayToScan == value)
                {
                    return;
                }
                _isMergePayToScan = value;
                OnPropertyChanged(nameof(IsMergePayToScan));
            }
        }
        private ObservableCollection<PayResultItem> _payItems;
        public ObservableCollection<PayResultItem> PayItems
        {
            get { return _payItems; }
            set
            {
                if (Equals(_payItems,value))
                {
                    return;
                }
                _payItems = value;
                OnPropertyChanged(nameof(PayItems));
            }
        }

        /// <summary>
        /// 是否显示进入错误订单模块
        /// </summary>
        private bool isErrorOrder;
        /// <summary>
        /// Set false on entry and at the start of Load, and set true by the timer tick when no
        /// payment result has arrived in time.
        /// </summary>
        public bool IsErrorOrder
        {
            get { return isErrorOrder; }
            set
            {
                if (isErrorOrder == value)
                {
                    return;
                }
                SetProperty(ref isErrorOrder, value);
            }
        }
        
        private bool _isMember = false;
        public bool IsMember
        {
            get { return _isMember; }
            set
            {
                if (_isMember == value)
                {
                    return;
                }
                _isMember = value;
                OnPropertyChanged(nameof(IsMember));
            }
        }

        public PayPendingViewModel(IContainerProvider containerProvider, IEventAggregator eventAggregator,AppPaymentService appPaymentService,
            NavManager navManager, IExecuteMergePay executeMergePay, IDialogService dialogService) : base()
        {
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _appPaymentService = appPaymentService;
            _navManager = navManager;
            _executeMergePay = executeMergePay;
            _dialogService = dialogService;
        }

        /// <summary>
        /// 执行支付
        /// </summary>
        public async Task Load()
        {
            this.IsErrorOrder = false;
            IsMember = MemberManager.Instance.GetMember() != null;
            // BarCode selects ScanPayment and any other type selects N7Payment; the TitleText
            // setter stores the localized string for that key.
            this.TitleText = _paycontext.PayParamter.PayTypeEnum == PayTypeEnumsDto.BarCode ? PayConsts.ScanPayment : PayConsts.N7Payment;

            string mark_name = _paycontext.PayParamter.PayTypeEnum == PayTypeEnumsDto.BarCode ? "扫码" : "N7";
            // BarCode passes an empty pay name to the saved order, while N7 passes the N7Payment
            // key.
            var pay_name = _paycontext.PayParamter.PayTypeEnum == PayTypeEnumsDto.BarCode ? "" : PayConsts.N7Payment;
            bool scan_member = false; 
            // A logged-in member paying by barcode is switched to aggregate pay further down, so
            // member points and balance can be settled with the payment.
            if (IsMember && _paycontext.PayParamter.PayTypeEnum == PayTypeEnumsDto.BarCode)
            {
                scan_member = true;
            }

            // IsPay is copied from the "IsPay" navigation parameter. When it is false, Load only
            // refreshes the member flag and the title and sends nothing.
            if (_paycontext.IsPay)
            {
                var isPreSale = _paycontext.PayType == PayTypeEnumsDto.PreSale;
                var terminal_trace = OrderNoHelper.BuildTerminalTrace();
                var terminal_time = DateTime.Now.FormatyyyyMMddHHmmss();

                // PreSale orders are saved with the PreSale sign; every other type is saved as
                // Scan.
                PmSignType pmSignType = _paycontext.PayType == PayTypeEnumsDto.PreSale ? PmSignType.PreSale : PmSignType.Scan;

                var iSaveOrderCmd = _containerProvider.Resolve<ISaveOrderCmd>();
                // The amount is passed both as the receivable and as the paid amount, with 0 as
                // the third money argument, together with the new trace, time, pay name and scan
                // source.
                var payParamter = new ISaveOrderCmd.PayParamter(pmSignType, default(MiveDorSaleOrderType), _paycontext.PayParamter.Amount, _paycontext.PayParamter.Amount, 0, terminal_trace, terminal_time, string.Empty, pay_name, _paycontext.ScanPaySource);

                // If another payment is already in progress, Load returns before saving, so no
                // second order or request is created for the same screen.
                if (PayConfig.Instance.IsPay)
                {
                    _logger.Info($"正在支付中,忽略---终端流水：{terminal_trace}");
                    return;
                }
                
                // On a failed save, Load warns and returns before it subscribes to results or
                // calls Pay, so the screen stays open with no request sent.
                var res = iSaveOrderCmd.ExecuteSaveOrder(payParamter);
                if (!res)
                {
                    _logger.Warn($"[{mark_name}]订单保存失败！");
                    Toast.Show("订单保存失败感叹号");
                    return;
                }

                // Merge payments get no error-order timer. For single payments the condition on
                // ScanPaySource decides whether it starts. Once started, it ticks every five
                // seconds until OnNavigatedFrom stops it.
                if (_mergePayContext == null)
                {
                    if (_paycontext.ScanPaySource != PaySource.Ali || _paycontext.ScanPaySource == PaySource.UnionPay)
                    {
                        _showErrorOrderTimer = new DispatcherTimer();
                        _showErrorOrderTimer.Tick += ShowErrorOrderTimer_Tick;
                        _showErrorOrderTimer.Interval = new TimeSpan(0, 0, 0, 5, 0);
                        _showErrorOrderTimer.Start();
                    }
                }


                _eventAggregator.GetEvent<OrderFlowChangeEvent>().Publish();

                // The trace is stored on the parameters because PerformConfirmCancelCmd later uses
                // it to mark this payment's order as offline.
                _paycontext.PayParamter.terminal_trace = terminal_trace;
                _paycontext.PayParamter.terminal_time = terminal_time;
                _paycontext.PayParamter.AggregatePayReq = null;//初始化前始终为null,包括合并支付

                //注册支付结果
                _appPaymentService.AppPayResultDataReceived -= AppPayResultDataReceived;
                // Removing the handler before adding it keeps one subscription when Load runs
                // again on a reused instance, so each result is handled once.
                _appPaymentService.AppPayResultDataReceived += AppPayResultDataReceived;

                if (scan_member)
                {
                    bool isPayItems_1 = false;
                    // The list of merge pay modes is passed to the aggregate request only when the
                    // merge has more than one mode, for example cash plus aggregate. Otherwise the
                    // list is null.
                    if (_mergePayContext != null)
                    {
                        if (_mergePayContext.PosPayModes.Count > 1)
                        {
                            isPayItems_1 = true;
                        }
                    }

                    var poslist = isPayItems_1 ? _mergePayContext.PosPayModes.ToList() : null;
                    var tmpReq = _containerProvider.Resolve<PayCommandManager>().GetAggregateRequestModel(_paycontext.PayParamter.auth_no, poslist, 0);

                    _paycontext.PayParamter.AggregatePayReq = tmpReq;

                    // After this switch, OnFail rebuilds the order for AggregatePay, OnSuccess
                    // skips the recharge flag and updates member score, and UpdateMemberScore
                    // reads AggregatePayReq.
                    _paycontext.PayParamter.PayTypeEnum = PayTypeEnumsDto.AggregatePay;
                    
                }
                
                // Pay only sends the request. Its outcome arrives later through
                // AppPayResultDataReceived.
                await _appPaymentService.Pay(_paycontext.PayParamter);
            }
        }


        /// <summary>
        /// 确认标记为错误订单
        /// </summary>
        private DelegateCommand addToErrorOrderCmd;
        public ICommand AddToErrorOrderCmd
        {
            get { return addToErrorOrderCmd ?? (addToErrorOrderCmd = new DelegateCommand(PerformAddToErrorOrderCmd)); }
        }
        /// <summary>
        /// The "AddOfflineOrderView" dialog asks for confirmation. The order is marked offline only
        /// when it closes with OK.
        /// </summary>
        private void PerformAddToErrorOrderCmd()
        {
            _dialogService.ShowDialog("AddOfflineOrderView", null, (dr) =>
            {
                if (dr.Result == ButtonResult.OK)
                {
                    PerformConfirmCancelCmd();
                }
            });
        }

        /// <summary>
        /// 确认不继续支付处理
        /// </summary>
        private void PerformConfirmCancelCmd()
        {
            var appOrderClient = _containerProvider.Resolve<IAppOrderService>();

            // The order is marked offline using the terminal trace saved in Load. With no pay
            // context, a null trace is passed.
            var orderNo = appOrderClient.OrderInfo.OrderNo;
            var isSucess = appOrderClient.SetOfflineOrder(_paycontext?.PayParamter?.terminal_trace); 
            _logger.Info($"手动确认为离线订单,订单[" + appOrderClient.OrderInfo?.OrderNo + "]支付流水号:" + (_paycontext?.PayParamter?.terminal_trace));


            //这里存在一种情况，刚好支付成功，查询支付中的订单，会跳到收银断线重连中，检测无网后，弹出添加错误订单遮罩层，导致错误订单遮罩层显示在收银断线重连遮罩层后面，无法继续付款。 需要加入此取消。
            this.CancelPay();
            if (isSucess)
            {
                _navManager.CloseMask("MaskHost");

                // When the offline order is already fully paid, it is settled as an offline order
                // and the success view opens if there are pay flows to show.
                if (appOrderClient.QueryResult() == PaymentStatus.FullyPaid)
                {
                    _containerProvider.Resolve<PayCommandManager>().OrderSettlement(isOffLineOrder: true);
                    var jumpSucessView = _containerProvider.Resolve<JumpSuccess>();
                    var flowList = appOrderClient.GetPaySuccessFlowList();
                    if (flowList != null && flowList.Any())
                    {
                        jumpSucessView.ShowSuccessView(flowList, true,true);
                    }
                }
            }
        }

        /// <summary>
        /// 退出支付
        /// </summary>
        private DelegateCommand cancelPayCmd;
        public ICommand CancelPayCmd
        {
            get { return cancelPayCmd ?? (cancelPayCmd = new DelegateCommand(PerformCancelPayCmd)); }
        }
        /// <summary>
        /// The cancel-confirmation view opens over this one in MaskHost, and it gets the same
        /// context and service so it can act on this payment. OnNavigatedFrom leaves the display
        /// state unchanged for that target.
        /// </summary>
        private void PerformCancelPayCmd()
        {
            NavigationParameters para = new NavigationParameters();
            para.Add("PayContext", _paycontext);
            para.Add("PayService", _appPaymentService);

            _navManager.RequestNavigate<PayIsCancelView>("MaskHost", para);
        }

        private void ShowErrorOrderTimer_Tick(object sender, EventArgs e)
        {
            //很久没有收到回调，显示错误订单处理界面
            this.IsErrorOrder = true;
        }

        /// <summary>
        /// 支付结果回调函数
        /// </summary>
        /// <param name="dto"></param>
        private void AppPayResultDataReceived(PayResultDataDto dto)
        {
            // The result code is cast straight to PaymentResult. The handler is removed once the
            // result counts as complete, so later events for this payment are ignored.
            var payEnums = (PaymentResult)dto.PayResult;
           
            if (payEnums.IsComplete())
            {
                _appPaymentService.AppPayResultDataReceived -= AppPayResultDataReceived;
            }

            switch (payEnums)
            {
                case PaymentResult.Success:
                    OnSuccess(dto);
                    break;
                case PaymentResult.Fail:
                    OnFail(dto);
                    break;
                case PaymentResult.Paying:
                    OnPaying(dto);
                    break;
                case PaymentResult.TimeOut:

                    // A single payment that times out goes to OnTimeout. A merge payment with an
                    // aggregate (JHZF) mode gets a synthesized failure with the message "支付超时",
                    // and any other merge payment goes to OnTimeout.
                    if (_mergePayContext == null)
                    {
                        //单笔支付超时跳转到测试超时页
                        OnTimeout();
                    }
                    if (_mergePayContext != null)
                    {
                        //合并支付中包含了聚合支付
                        if (_mergePayContext.PosPayModes.FirstOrDefault(f => f.PmSign.PmsignToPaymentType() == PmSignType.JHZF) != null)
                        {
                            //特殊处理：支付中的情况可能是因为支付超时，通讯中断而一直处于支付中的情况
                            //因为没有获取提前支付的流水号，所以不能主动请求提前支付状态
                            //所以直接将超时设置成支付失败，这样用户也不用等待，也不用走调拒流程
                            _logger.Info($"聚合支付支付超时，跳转到失败页面处理");
                            dto = new PayResultDataDto();
                            dto.ResponseData = new ResponsePayDto();
                            dto.ResponseData.return_msg = "支付超时";
                            OnFail(dto);
                        }
                        else
                        {
                            //合并支付中的最后一笔是扫码支付或者聚合支付也出现了支付中的情况，认为支付超时
                            OnTimeout();
                        }
                    }
                    break;
                case PaymentResult.UnAnswer:
                    OnUnAnswer();
                    break;
            }
        }

        /// <summary>
        /// 支付成功
        /// </summary>
        /// <param name="dto"></param>
        private void OnSuccess(PayResultDataDto dto)
        {
            // A null _mergePayContext means a single payment, which is handled by
            // OnSingePaySuccess and ends here.
            _logger.Info("支付成功：" + dto.ResponseData?.ToJson());

            if (_mergePayContext == null)
            {
                //非合并支付中的支付 成功处理
                OnSingePaySuccess(dto);
                return;
            }

            //合并支付的处理
            //1.设置支付信息：支付状态和支付方式
            _containerProvider.Resolve<IAppOrderService>()
                .SetMobilePaySuccess(dto);

            //2.开始处理下单事件
            PmSignType pmSignType = PmSignType.Scan;
            // The merge defaults to a Scan sign with the recharge flag set. PreSale changes the
            // sign, and an aggregate payment clears the flag and updates member info before the
            // merge runs.
            bool is_recharge_order = true;
            if (_paycontext?.PayType == PayTypeEnumsDto.PreSale)
            {
                pmSignType = PmSignType.PreSale;
            }
            if(_paycontext?.PayParamter?.PayTypeEnum == PayTypeEnumsDto.AggregatePay)
            {
                is_recharge_order = false;
                this.UpdateMemberScore(dto.ResponseData.score, dto.ResponseData.experience);
            }
            // The merge is started but not awaited, so _mergePayContext is cleared right away and
            // any later success is handled as a single payment.
            _executeMergePay.ExecuteMergePayAsync(_mergePayContext, pmSignType, is_recharge_order, 
                                dto.ResponseData.memberOutTradeNo, dto.ResponseData.score );

            //设置null表示合并支付结束
            _mergePayContext = null;
        }

        /// <summary>
        /// 单笔支付支付成功
        /// </summary>
        /// <param name="dto"></param>
        private void OnSingePaySuccess(PayResultDataDto dto)
        {
            PaymentStatus resulta = PaymentStatus.Unknown;

            var appOrderClient = _containerProvider.Resolve<IAppOrderService>();
    
            // Orders handled here get the success recorded and member info updated, and their
            // status is read back, so a partial payment leaves resulta below FullyPaid. Existing
            // orders are treated as fully paid and only the context's OnSuccess callback runs.
            if (_paycontext.IsOrderHandler())
            {
                //新订单的下单，设置支付结果,获取订单状态
                appOrderClient.SetMobilePaySuccess(dto);
                UpdateMemberScore(dto.ResponseData.score,dto.ResponseData.experience);
                resulta = appOrderClient.QueryResult();
            }
            else
            {
                //系统已经存在的订单，不会对订单产生其他的改变，支付已经成功，仅需要回调就OK
                resulta = PaymentStatus.FullyPaid;
                _paycontext.OnSuccess?.Invoke(dto);
            }

            _navManager.CloseMask("MaskHost");

            //跳转到成功页面
            if (resulta == PaymentStatus.FullyPaid && _paycontext.ScanPaySource != PaySource.WX)
            {
                _containerProvider.Resolve<PayCommandManager>().OrderSettlement(isEditPayStatus: true);

                int discountAmount = dto.ResponseData.total_fee.ToInt();

                var flowList = appOrderClient.GetPaySuccessFlowList();
                if (flowList != null && flowList.Any())
                {
                    _containerProvider.Resolve<JumpSuccess>().ShowSuccessView(flowList, true, false);
                }
            }
        }

        /// <summary>
        /// 支付失败处理
        /// </summary>
        /// <param name="dto"></param>
        private async void OnFail(PayResultDataDto dto)
        {
            _logger.Info("支付失败：" + dto.ResponseData?.return_msg);

            // The context's failure callback runs first. Then, for aggregate pay, a new order is
            // built before the fail view opens with the response's return_msg.
            _paycontext.OnFail?.Invoke(dto);

            if (_containerProvider.Resolve<IAppOrderService>() != null && _paycontext.PayParamter.PayTypeEnum == PayTypeEnumsDto.AggregatePay)
            {
                _containerProvider.Resolve<PayCommandManager>().BuliderNewOrder(true);
            }

            NavigationParameters para = new NavigationParameters();
            para.Add("PayFailMsg", dto.ResponseData.return_msg);

            _navManager.RequestNavigate<PayFailView>("MaskHost", para);

            // Clears the paying state on the customer display.
            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.PayingChanged, false));
        }

        /// <summary>
        /// 支付中
        /// </summary>
        /// <param name="dto"></param>
        private void OnPaying(PayResultDataDto dto)
        {
            
            _logger.Info("支付中...");
        }

        /// <summary>
        /// 超时未支付处理[改造之前中途超时也会进入此处理，改造后支付超时不会跳转到此方法，而是会跳转失败页]
        /// 1、单笔支付超时：跳转到支付超时页
        /// 2、合并支付超时: 1、聚合支付超时(包括)  2：只有现金和扫码、POS支付方式时超时
        /// </summary>
        private void OnTimeout()
        {
            _logger.Warn("支付超时");

            // isMergePay is true only for a combined PreSale, as set in OnNavigatedTo. That path
            // cancels the payment and shows the fail view; otherwise the unanswered view receives
            // the pay context to follow up.
            if (_paycontext.PayParamter.isMergePay)
            {
                //合并支付超时，退出收款，跳转到支付失败界面
                CancelPay();
                NavigationParameters para = new NavigationParameters();
                para.Add("PayFailMsg", "支付超时");
                _navManager.RequestNavigate<PayFailView>("MaskHost", para);
            }
            else
            {
                NavigationParameters para = new NavigationParameters();
                para.Add("PayContext", _paycontext);
                _navManager.RequestNavigate<PayUnanswerView>("MaskHost", para);
            }
        }

        /// <summary>
        /// 调拒Timeout超时处理
        /// </summary>
        private void OnUnAnswer()
        {
        }

        /// <summary>
        /// 合并支付成功的处理
        /// </summary>
        private void OnMergePaySuccessCollBack()
        {
            //会员退出
            _eventAggregator.GetEvent<MemberLogOutEvent>().Publish();
        }

        /// <summary>
        /// 标题
        /// </summary>
        private string titleText;
        /// <summary>
        /// The setter stores the localized text of the key it receives, so TitleText holds display
        /// text and not the key.
        /// </summary>
        public string TitleText
        {
            get { return titleText; }
            set
            {
                if (string.Equals(titleText,value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref titleText, LocalizationHelper.GetString(value));
            }
        }


        /// <summary>
        /// 取消支付
        /// </summary>
        private void CancelPay()
        {
            // The service's CancelPay is called with false. This is used before the fail view on
            // merge timeout and when an order is confirmed as offline.
            _appPaymentService.CancelPay(false);
        }
        
        private static readonly object _lock = new object();

        /// <summary>
        /// 更新会员相关信息
        /// </summary>
        private void UpdateMemberScore(int score, int experience)
        {
           try
           {           
              var appOrderClient = _containerProvider.Resolve<IAppOrderService>();
        
              if (this.IsMember == true)
              {
                  decimal amount = 0;
                  int balance = 0;
                  int useScore = 0;
                  int returnScore = score;
                  decimal pay_amount = 0;
                  var member = MemberManager.Instance.GetMember();
                     if (member != null)
                     {
                        //单笔支付上下文
                        if (_paycontext.PayParamter.AggregatePayReq != null)
                        {
                            //计算会员消费
                            var memberPayInfo = _paycontext.PayParamter.AggregatePayReq.BasePayListInfoList.FirstOrDefault(f => f.pmSign.PmsignToPaymentType() == PmSignType.JHZF);
                            if (memberPayInfo != null)
                            {
                                useScore = memberPayInfo.score.ToInt();

                                if (this._mergePayContext != null)
                                {
                                    // In a merge, the deducted amount is the receivable of the
                                    // JHZF mode; in a single payment it is the whole payment
                                    // amount.
                                    pay_amount = this._mergePayContext.PosPayModes.FirstOrDefault(f => f.PmSign.PmsignToPaymentType() == PmSignType.JHZF).ReceivableMoney;
                                }
                                else
                                {
                                    //如果是会员单笔支付，则更新界面会员账户信息
                                    pay_amount = this._paycontext.PayParamter.Amount;
                                }
                            }
                            amount = member.balance - pay_amount;
                            balance = member.score + score - useScore;
                        }
                        else
                        {
                            amount = member.balance;
                            balance = member.score + score;
                        }

                         // The local variable balance carries the points total, and returnScore is
                         // the score reported by the payment.
                         appOrderClient.UpadteMemberInfo(appOrderClient.OrderInfo.OrderNo, amount, balance, useScore, returnScore, experience);

                     }
              }
           }
           catch (Exception e)
           {
               _logger.Error($"更新会员信息发生错误，错误原因:{e.Message}");
           }
        }

        /// <summary>
        /// 导航之前
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes the region reuse this instance, so OnNavigatedTo resets the
            // state that carries over between payments.
            return true;
        }

        /// <summary>
        /// 导航之后
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            
            // The timer is stopped for every target, including the overlays skipped below, so the
            // error-order prompt cannot fire after leaving.
            if (_showErrorOrderTimer != null)
            {
                _showErrorOrderTimer.Tick -= ShowErrorOrderTimer_Tick;
                _showErrorOrderTimer.Stop();
                _showErrorOrderTimer = null;
            }
            if (navigationContext.Uri == null)
            {
                return;
            }
            var target = navigationContext.Uri.ToString();
            // Cancel-confirmation and error-order views open over this screen, so the payment is
            // still pending and the display and close-button state are left as they are.
            if (target.Contains(nameof(PayIsCancelView)) || target.Contains("AddErrorOrderView"))
            {
                return; 
            }

            // Counterpart of the false published at the end of OnNavigatedTo.
            _eventAggregator.GetEvent<PayCloseVisChangedEvent>().Publish(true);

            if (IsMergePayToScan)
            {
                _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.ScanCodePayWindow, false, null, null));
            }
            else
            {
                _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.MemberPayImageState, false));
            }
        }

        /// <summary>
        /// 导航到当前界面
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            this.IsMergePayToScan = false;
            decimal pendingMoney = 0;

            
                bool isPay = navigationContext.Parameters.GetValue<bool>("IsPay");

                // A MergePayContext makes this a merge payment. Its items and the receivable of
                // its first Scan or PreSale mode are sent to the customer display.
                if (navigationContext.Parameters.ContainsKey("MergePayContext"))
                {
                    _mergePayContext = navigationContext.Parameters["MergePayContext"] as MergePayContext;
                    if (_mergePayContext != null)
                    {
                        if (_mergePayContext.PayItems != null)
                        {
                            this.PayItems = new ObservableCollection<PayResultItem>(_mergePayContext.PayItems);
                        }
                    }
                    // The pending amount shown on the customer display comes from the first scan (XJ in
                    // the saved order) or PreSale mode of the merge.
                    pendingMoney = _mergePayContext.PosPayModes.FirstOrDefault(b =>
                                                                 b.PmSign.PmsignToPaymentType() == PmSignType.Scan || b.PmSign.PmsignToPaymentType() == PmSignType.PreSale)
                                                                .ReceivableMoney;
                    this.IsMergePayToScan = true;
                }
                else
                {
                    _mergePayContext = null;
                }

                if (isPay)
                {
                    this.IsErrorOrder = false;

                    // A pay request without "ScanPayContext" clears the context and throws, so
                    // Load never runs without one.
                    if (!navigationContext.Parameters.ContainsKey("ScanPayContext"))
                    {
                        this._paycontext = null;
                        throw new Exception("支付上下文不能为null");
                    }
                    _paycontext = navigationContext.Parameters.GetValue<PaysContext>("ScanPayContext");

                    _paycontext.IsPay = isPay;

                    // isMergePay starts as false even when a MergePayContext is present. Only a
                    // combined PreSale turns it on, which decides the OnTimeout branch.
                    _paycontext.PayParamter.isMergePay = false;

                    if (_paycontext.PayType == PayTypeEnumsDto.PreSale && _paycontext.IsCombinedPayment)
                    {
                        //提前支付也可以进行合并支付
                        _paycontext.PayParamter.isMergePay = _paycontext.IsCombinedPayment;
                    }

                    if (this.IsMergePayToScan)
                    {
                        //副屏显示扫码支付界面
                        _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.ScanCodePayWindow, true, this.PayItems, pendingMoney));
                    }
                    else
                    {
                        //副屏显示扫码支付界面
                        _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.MemberPayImageState, true));
                    }

                    //发起支付
                    this.Load();
                }
            _eventAggregator.GetEvent<PayCloseVisChangedEvent>().Publish(false);
        }
    }
}
