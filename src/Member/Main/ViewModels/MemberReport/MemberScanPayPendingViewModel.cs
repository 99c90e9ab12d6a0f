/*
 * Drives a member barcode-pay top-up after the scan page hands over a prepared request. On
 * navigation it stamps the request with a new trace and time and submits it. The first result code
 * decides what follows: "01" shows the result and prints, "02" reports the failure, and "03"
 * starts polling. Polling reuses the same trace, time and trade number for up to MaxRetries
 * queries. It stops on a final code, a "99" or unknown code, cancellation, or timeout. Leaving the
 * page or pressing cancel fires the shared CancellationTokenSource, which ends any poll in
 * progress.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.UIPro.Windows;
using Infrastructure.Enums;
using Mapster;
using Member.Main.Extensions;
using Member.Main.Models;
using Member.Main.Services;
using Member.Main.Views.MemberReport;
using Member.Share.Event;
using Member.Share.Models;
using Member.Share.Models.Dto;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Printer.Core.Interface;
using System.Threading;

namespace Member.Main.ViewModels.MemberReport;

public class MemberScanPayPendingViewModel : MemberBaseViewModel, INavigationAware
{
    private readonly MemberService _memberService;
    private readonly IRegionManager _regionManager;
    private readonly IEventAggregator _eventAggregator;
    private readonly IPrinterModulsService _printerModulsService;
    /// <summary>
    /// The request passed in by navigation; Load writes the trace and time into it, and the poll
    /// queries reuse them.
    /// </summary>
    private ReqRechargeBarcodePay _ctx;
    /// <summary>
    /// Read from navigation; controls whether Print sends the receipt.
    /// </summary>
    bool IsPrint;
    /// <summary>
    /// Created only when polling starts; it stays null until then, hence the null-conditional
    /// Cancel calls.
    /// </summary>
    private CancellationTokenSource cancellationTokenSource;

    public MemberScanPayPendingViewModel(IRegionManager regionManager, MemberService memberService,
        IPrinterModulsService printerModulsService, IEventAggregator eventAggregator)
    {
        _regionManager = regionManager;
        _memberService = memberService;
        _printerModulsService = printerModulsService;
        _eventAggregator = eventAggregator;
    }


    #region NavigationAware

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return true;
    }

    /// <summary>
    /// Leaving the page cancels any running poll, so no later query result can act on a page that
    /// is gone.
    /// </summary>
    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        cancellationTokenSource?.Cancel();
    }

    /// <summary>
    /// A missing pay context throws. Load is started without awaiting, so navigation completes
    /// while the request is in flight.
    /// </summary>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        if (navigationContext.Parameters.ContainsKey(NavigationContextKey.PayContext) == false)
        {
            _ctx = null;
            throw new Exception("支付上下文不能为null");
        }

        _ctx = navigationContext.Parameters.GetValue<ReqRechargeBarcodePay>(NavigationContextKey.PayContext);
        if (navigationContext.Parameters.ContainsKey(NavigationContextKey.IsPrint) == false)
        {
            IsPrint = false;
        }

        IsPrint = navigationContext.Parameters.GetValue<bool>(NavigationContextKey.IsPrint);
        Load();
    }

    public async Task Load()
    {
        // 终端请求流水号
        var traceNo = OrderNoHelper.BuildTerminalTrace(orderType: MiveDorSaleOrderType.Recharge);
        //终端时间：YYYYMMDD hh:mm:ss
        var tradeTime = DateTimeExtensions.FormatyyyyMMddHHmmss(DateTime.Now);

        // Load stamps these fields into the shared request; PollPaymentStatusAsync copies them so
        // the server can match the query to this submit.
        _ctx.TerminalTime = tradeTime;
        _ctx.TerminalTrace = traceNo;

        var baseResponsesModel = await _memberService.MemberBalanceRechargeBarcodePay(_ctx);

        if (baseResponsesModel != null && baseResponsesModel.Success && baseResponsesModel.Data != null)
        {
            var resp = JsonConvert.DeserializeObject<RespRechargePay>(baseResponsesModel.Data);
            AppPayResultDataReceived(resp);
        }
        else
        {
            // When the submit response is missing or unsuccessful, a warning is logged, the user is
            // told and the pay result page is closed.
            _logger.Warn("会员充值(付款码支付)异常：" + baseResponsesModel?.Message);
            CyMessageBox.Show("充值失败", baseResponsesModel?.Message ?? "充值失败");
            _regionManager.CloseRegion(RegionNames.PayResultRegion);
        }
    }

    /// <summary>
    /// Maps the first submit result: "01" success, "02" failure, "03" poll, "99" nothing further,
    /// and any other code is treated as failure.
    /// </summary>
    private void AppPayResultDataReceived(RespRechargePay resp)
    {
        var payResult = resp.PayResultCode;
        switch (payResult)
        {
            // 充值成功
            case "01":
                OnSuccess(resp);
                break;
            //支付失败
            case "02":
                OnFail(resp);
                break;
            // 继续调用查单
            case "03":
                OnPaying(resp);
                break;
            // 终态未知
            case "99":
                OnUnAnswer();
                break;
            default:
                OnFail(resp);
                break;
        }
    }


    /// <summary>
    /// 支付失败
    /// </summary>
    private void OnFail(RespRechargePay resp)
    {
        // Logs and shows the server's return message, then closes the pay result region.
        _logger.Info("支付失败：" + resp.ReturnMsg);
        CyMessageBox.Show("充值失败", resp.ReturnMsg);
        //关闭支付结果页面
        _regionManager.CloseRegion(RegionNames.PayResultRegion);
    }

    /// <summary>
    /// 支付成功
    /// </summary>
    private async void OnSuccess(RespRechargePay resp)
    {
        // The result page receives the amount under a fixed scan-pay label, taken from the request
        // and not from the response.
        _logger.Info("支付成功：" + resp.ToJson());
        Dictionary<string, decimal> _payItems = new Dictionary<string, decimal>()
        {
            {"扫码支付",_ctx.TotalFee.ToDecimal()}
        };

        // 调转支付结果页面
        NavigationParameters navigationParameters = new NavigationParameters()
        {
            { "payItems", _payItems },
            { "actualAmount", _ctx.TotalFee },
            { "showActualAmount", true }
        };
        // The result page is shown, the receipt is printed and the success event is published
        // before the mask host dialog is closed.
        _regionManager.RequestNavigate(RegionNames.PayResultRegion, nameof(MemberRechargeResultView),
            navigationParameters);
        Print(resp);

        _eventAggregator.GetEvent<OnMemberRechargeSuccessEvent>().Publish();
        // 关闭弹框
        _regionManager.CloseRegion(RegionNames.NotClose_MaskHost);
    }

    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="resp"></param>
    private void Print(RespRechargePay resp)
    {
        if (IsPrint == false) return;
        // Printing errors are caught and logged, so a printer fault cannot stop the success flow
        // that calls this method.
        try
        {
            var printResp = resp.Adapt<Printer.Core.Models.RechargePay>();
            _printerModulsService.PrintRechargePay(printResp);
        }
        catch (Exception e)
        {
            _logger.Error("打印充值单错误:" + e.StackTrace);
            return;
        }
    }

    /// <summary>
    /// 支付进行中
    /// </summary>
    private void OnPaying(RespRechargePay resp)
    {
        // A new token source is made for each poll, and that is the one navigation-away and cancel
        // will fire.
        cancellationTokenSource = new CancellationTokenSource();
        PollPaymentStatusAsync(cancellationTokenSource.Token, resp);
    }

    /// <summary>
    /// 轮询次数
    /// </summary>
    const int MaxRetries = 15;

    /// <summary>
    /// 轮询支付查询
    /// </summary>
    private async Task PollPaymentStatusAsync(CancellationToken cancellationToken, RespRechargePay resp)
    {
        // Each round checks for cancellation, waits the interval for this round, checks again,
        // then queries. For example, the first round waits PollingInterval.GetPollValue(1) before
        // its first query.
        try
        {
            for (int attempt = 0; attempt < MaxRetries; attempt++)
            {
                // 如果外层取消，这里会尽快退出
                if (cancellationToken.IsCancellationRequested)
                {
                    _logger.Info("轮询已取消");
                    return;
                }

                _logger.Info($"轮询第 {attempt + 1} 次...");

                // 延迟也会响应取消
                await Task.Delay(PollingInterval.GetPollValue(attempt + 1), cancellationToken);

                // 再次确认外层取消（双保险）
                if (cancellationToken.IsCancellationRequested)
                {
                    _logger.Info("轮询已取消");
                    return;
                }

                // The query carries the original terminal time, the original trace and the trade
                // number from the submit response.
                ReqQueryRecharge reqQueryTransaction = new ReqQueryRecharge();
                reqQueryTransaction.TerminalTime = _ctx.TerminalTime;
                reqQueryTransaction.TerminalTrace = _ctx.TerminalTrace;
                reqQueryTransaction.TradeNo = resp.TradeNo;
                var model = await _memberService.QueryRecharge(reqQueryTransaction);

                // Final or unknown results end the loop without calling TimeOut, and Paying or
                // Empty results go on to the next round.
                var (continued, state) = ParsePayResponse(model);
                if (continued == false)
                {
                    return;
                }
            }
        }
        catch (OperationCanceledException)
        {
            // A cancel during Task.Delay lands here and returns, so the region is not closed a
            // second time.
            _logger.Info("触发OperationCanceledException异常，轮询被取消");
            return;
        }

        // 超时
        TimeOut();
    }

    /// <summary>
    /// 解析查询接口响应
    /// </summary>
    /// <param name="baseResponsesModel"></param>
    /// <returns></returns>
    public (bool continued, PollingState pollingState) ParsePayResponse(BaseResponsesModel<string> baseResponsesModel, bool isPay = false)
    {
        // A parsed "01" or "02" acts at once and ends polling; "03" keeps polling; "99" and any
        // other code end polling with no further action. isPay is not read.
        if (baseResponsesModel != null && baseResponsesModel.Success && baseResponsesModel.Data != null)
        {
            var resp = JsonConvert.DeserializeObject<RespRechargePay>(baseResponsesModel.Data);
            var payResult = resp.PayResultCode;
            switch (payResult)
            {
                // 支付成功
                case "01":
                    OnSuccess(resp);
                    return (continued: false, PollingState.Final);
                case "02":
                    OnFail(resp);
                    return (continued: false, PollingState.Final);
                // 继续调用查单
                case "03":
                    return (continued: true, PollingState.Paying);
                // 终态未知
                case "99":
                    return (continued: false, PollingState.Unknown);
                default:
                    return (continued: false, PollingState.Unknown);
            }
        }

        {
            // A missing, unsuccessful or empty response is logged and treated as still pending, so
            // polling goes on.
            _logger.Warn("会员充值查询：" + baseResponsesModel?.Message + "，进入轮询");
            return (continued: true, PollingState.Empty);
        }
    }


    /// <summary>
    /// The "99" code from the first submit leads here, and this method leaves the page as it is.
    /// </summary>
    private void OnUnAnswer()
    {
    }



    private DelegateCommand cancelPayCmd;
    public ICommand CancelPayCmd
    {
        get { return cancelPayCmd ?? (cancelPayCmd = new DelegateCommand(PerformCancelPayCmd)); }
    }


    /// <summary>
    /// Fires the poll token first, so no late result acts after the region is closed.
    /// </summary>
    private void PerformCancelPayCmd()
    {
        cancellationTokenSource?.Cancel();
        _regionManager.CloseRegion(RegionNames.PayResultRegion);
    }

    /// <summary>
    /// Reached only after MaxRetries rounds without a final result; it closes the pay result
    /// region.
    /// </summary>
    private void TimeOut()
    {
        _regionManager.CloseRegion(RegionNames.PayResultRegion);
    }

    #endregion
}
