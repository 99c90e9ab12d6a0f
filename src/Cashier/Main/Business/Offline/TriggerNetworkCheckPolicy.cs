/*
 * Turns connectivity changes and weak-network reports into user-facing network checks and mode
 * switches. Start subscribes once to both monitors. A connectivity change is logged and leads to
 * CheckOnce, which probes only the pay server on a background task, publishes the result, and then
 * switches online or offline mode or shows a notice in the OfflineNotice region, depending on
 * AutoSwitchOffline. SetOfflineModel saves and publishes the mode. Going offline cancels
 * pending-order handling. Going online refreshes the login token, falls back to a silent login,
 * reloads data and processes pending orders. Weak-network notices are limited to one per 30
 * minutes.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Core.Event;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Security;
using Cashier.Interfaces;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.PayVerify;
using Cashier.Main.Views.Offline.Message;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;
using Cashier.Model.RequestParam.Login;
using Cashier.Service;
using Cashier.Service.Interface;
using Cashier.Service.Singleton;
using Cashier.Service.Sys.Setting;
using NLog;
using Prism.Events;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Cashier.Main.Business.Offline;

public class TriggerNetworkCheckPolicy
{
    private readonly IDispatcherService _dispatcherService;
    private readonly NavManager _navManager;
    private readonly IEventAggregator _eventAggregator;

    private bool payingNetChange = false;
    private static readonly TriggerNetworkCheckPolicy _instance = new TriggerNetworkCheckPolicy();
    private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
    /// <summary>
    /// The instance created here is replaced in the constructor by the one resolved from
    /// GlobalContainer.
    /// </summary>
    private readonly PosSettingService _posSettingService = new PosSettingService();
    /// <summary>
    /// Created by each HandleErrOrder run and cancelled when switching to offline mode; null until
    /// the first run.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    public static TriggerNetworkCheckPolicy Instance
    {
        get { return _instance; }
    }
    /// <summary>
    /// Stops a second HandleErrOrder from starting while one is in progress.
    /// </summary>
    private bool _isHandlePendingOrder;
    /// <summary>
    /// MinValue makes the elapsed-time test pass, so the next weak-network report is shown at once.
    /// </summary>
    private DateTime lastWeakNetTime = DateTime.MinValue;
    private bool _isStart;

    private TriggerNetworkCheckPolicy()
    {
        _dispatcherService = GlobalContainer.Resolve<IDispatcherService>();
        _navManager = GlobalContainer.Resolve<NavManager>();
        _posSettingService = GlobalContainer.Resolve<PosSettingService>();
        _eventAggregator = GlobalContainer.Resolve<IEventAggregator>();
    }

    public void Start()
    {
        // Repeated calls return here, so each callback is subscribed only once.
        if (_isStart)
        {
            return;
        }

        _isStart = true;
        NetworkMonitorManger.Instance.Subscribe(OnConnectStatusCallback);
        NetworkAccessCounter.Instance.Subscribe(OnWeakNetworkCallBack);
        _logger.Info($"网络监控已启动");
    }

    /// <summary>
    /// Clears the weak-network throttle so the next report can show a notice right away.
    /// </summary>
    public void Reset()
    {
        lastWeakNetTime = DateTime.MinValue;
    }


    private void OnConnectStatusCallback(NLM_CONNECTIVITY nLM_)
    {
        var sb = new System.Text.StringBuilder();
        // Lists every enum member whose bits are all set in nLM_. A member whose value is zero
        // matches on every call.
        foreach (var item in Enum.GetValues(typeof(NLM_CONNECTIVITY)))
        {
            if ((nLM_ & (NLM_CONNECTIVITY)item) == (NLM_CONNECTIVITY)item)
            {
                sb.AppendLine(item.ToString());
            }
        }
        sb.AppendLine(NetworkMonitorManger.Instance.IsConnected ? "本地网络已连接" : "本地网络已断开");
        sb.AppendLine(NetworkMonitorManger.Instance.IsConnectedToInternet ? "Internet已连接" : "Internet已断开");
        _logger.Info("当前网络状态:" + sb.ToString());

        // No automatic check runs while the flag is set.
        if (GlobalData.Instance.IsUserCheckingNet)
        {
            return;
        }
        if (PayConfig.Instance.IsPay)
        {
            payingNetChange = true;
        }
        CheckOnce();

    }

    public void CheckOnce()
    {
        // Runs on the thread pool because the probes below block for seconds.
        _ = Task.Factory.StartNew(() =>
         {
             var checkResult = NetworkCheckPolicy.Instance.Start(new NetworkCheckResult { TriggerReson = NetWorkCheckTriggerReson.TriggerByConnect });
             // Null means another session is already running, and this trigger is dropped.
             if (checkResult == null)
             {
                 return;
             }
             // Only the pay server is probed here; its reachability alone decides the connection
             // state published below.
             var isPayServerReachable = NetworkCheckPolicy.Instance.Check_PayServerConnect(ref checkResult);
             checkResult = NetworkCheckPolicy.Instance.End();
             GlobalData.Instance.IsInternetConnected = isPayServerReachable;
             _eventAggregator.GetEvent<NetStatusChangeEvent>().Publish(isPayServerReachable);
             if (Global.UserInfo != null)
             {
                 if (GlobalObject.SaleConfig.AutoSwitchOffline)
                 {
                     // Switches only when reachability disagrees with the current mode. For
                     // example, unreachable while online calls SetOfflineModel(true). The
                     // dispatched action then reads IsOnline at the time it runs to choose the
                     // view.
                     if (GlobalData.Instance.IsInternetConnected != GlobalData.Instance.IsOnline)
                     {
                         SetOfflineModel(!GlobalData.Instance.IsInternetConnected);
                         _dispatcherService.BeginInvoke(() =>
                         {
                             if (GlobalData.Instance.IsOnline)
                             {
                                 _navManager.RequestNavigate<AutoOnlineView>("OfflineNotice");
                             }
                             else
                             {
                                 _navManager.RequestNavigate<AutoOfflineView>("OfflineNotice");
                             }
                         });
                     }
                 }
                 else if (GlobalData.Instance.IsOnline)
                 {
                     // Without auto-switching, an unreachable pay server while online only shows
                     // WeakNetworkView, with IsWeak false. The weak-network callback passes true
                     // instead.
                     if (!GlobalData.Instance.IsInternetConnected)
                     {
                         var parameters = new NavigationParameters();
                         parameters.Add("IsWeak", false);
                         _dispatcherService.BeginInvoke(() =>
                         {
                             _navManager.RequestNavigate<Views.Offline.Message.WeakNetworkView>("OfflineNotice", parameters);
                         });
                     }
                 }
                 else
                 {
                     // When offline without auto-switching, this notice is shown after every
                     // check, whether or not the server was reachable.
                     _dispatcherService.BeginInvoke(() =>
                     {
                         _navManager.RequestNavigate<UserExitOfflineView>("OfflineNotice");
                     });
                 }
             }
         });
    }

    public void SetOfflineModel(bool isOffline)
    {
        // The mode is saved and published before either branch below runs.
        _posSettingService.SaveOfflineMode(isOffline);
        _eventAggregator.GetEvent<OfflineChangeEvent>().Publish(isOffline);
        if (isOffline)
        {
            // The null check covers the case where HandleErrOrder has never run.
            _cancellationTokenSource?.Cancel();
        }
        else
        {
            // The async lambda catches its own exceptions, because the task returned by StartNew
            // is discarded.
            _ = Task.Factory.StartNew(async () =>
             {
                 try
                 {
                     // First tries to refresh the token using the current login token as the
                     // Authorization value.
                     Dictionary<string, string> paras = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
                     var loginService = GlobalContainer.Resolve<ILoginService>();
                     _logger.Info($"离线模式-刷新Token");
                     var result = await loginService.LoginRefreshJwt(paras);

                     var userService = GlobalContainer.Resolve<UserService>();
                     if (result.Success)
                     {
                         userService.SaveBussToken(result.Data);
                         _eventAggregator.GetEvent<RefreshFcTokenEvent>().Publish();
                     }
                     else
                     {
                         // When the refresh fails, a stored credential is used for a silent login.
                         // Its blob is stripped of a trailing OemParameters.MiveDorLoginSilent,
                         // decrypted with the device id and terminal number, then RSA-encrypted as
                         // Base64 for the request.
                         var credentialHelper = new Cashier.Infrastructure.Helper.CredentialHelper();
                         var userCredential = credentialHelper.QueryCredential(OemParameters.MiveDorLoginSilent);
                         if (!string.IsNullOrEmpty(userCredential.CredentialBlob))
                         {
                             string pwd = userCredential.CredentialBlob;

                             if (userCredential.CredentialBlob.EndsWith(OemParameters.MiveDorLoginSilent))
                             {
                                 // [..^n] drops the last n characters, here the length of the
                                 // suffix.
                                 pwd = userCredential.CredentialBlob[..^OemParameters.MiveDorLoginSilent.Length];
                             }
                             var commonMethods = new Cashier.Infrastructure.Helper.CommonMethods();
                             string pwdSlnc = commonMethods.SafeDecrypt(pwd, Global.DeviceInfo.DeviceId, Global.UserInfo.terminalNo);
                             var loginhistory = userService.GetLastLoginHistory();
                             LoginRequest request = new()
                             {
                                 userName = loginhistory.userid,
                                 password = RsaUtil.EncryptBase64(pwdSlnc, OemParameters.LOGIN_RSA_KEY)
                             };
                             // loginType is "2" for EnumLoginType.酒店 and "1" for every other login
                             // type.
                             if (loginhistory.loginType == EnumLoginType.酒店.ToString())
                             {
                                 request.loginType = "2";
                             }
                             else
                             {
                                 request.loginType = "1";
                             }


                             SaasResponseBase<UserInfo> res = await loginService.Login(request);
                             //登录成功
                             if (res.Success)
                             {
                                 // On success, the last login history record is updated with the
                                 // returned user data and saved, along with both tokens.
                                 pos_user_login_data pos_User_Login = loginhistory;
                                 pos_User_Login.system_data = res.Data.systemData.ToJson();
                                 pos_User_Login.user_data = res.Data.ToJson();
                                 pos_User_Login.username = res.Data.accountName;
                                 pos_User_Login.terminalNo = res.Data.terminalNo;
                                 pos_User_Login.merchantNo = res.Data.merchantNo;
                                 pos_User_Login.storeNo = res.Data.storeCode;
                                 userService.AddLoginHistory(pos_User_Login);
                                 userService.SaveBussToken(res.Data.loginToken);
                                 userService.SaveFcToken(res.Data.fcToken);
                             }
                             else
                             {
                                 // A failed silent login is only logged; data loading and order
                                 // handling below still run.
                                 _logger.Info($"静默登录失败");
                             }
                         }
                     }
                     // Reached whatever the refresh outcome, unless an exception skips straight to
                     // the catch.
                     Pos.Instance.LoadData(Global.UserInfo);
                     this.HandleErrOrder();
                 }
                 catch (Exception ex)
                 {
                     _logger.Error(ex, "退出离线模式");
                 }
             });
        }
    }

    /// <summary>
    /// async void, so the catch below keeps exceptions from escaping. A fresh token source each run
    /// lets SetOfflineModel(true) cancel this run.
    /// </summary>
    private async void HandleErrOrder()
    {

        // A second call while one is running returns at once, so repeated online switches do not
        // overlap.
        if (_isHandlePendingOrder)
        {
            return;
        }
        _cancellationTokenSource = new CancellationTokenSource();
        _isHandlePendingOrder = true;
        try
        {
            await GlobalContainer.Resolve<ErrorOrderViewModel>().HandlePendingOrderOnce(_cancellationTokenSource.Token);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "HandlePendingOrderOnce");
        }
        finally
        {
            // Cleared on success, failure or cancellation, so a later switch to online can run it
            // again.
            _isHandlePendingOrder = false;
        }
    }

    private void OnWeakNetworkCallBack(List<HttpRequestInfo> infos)
    {
        if (infos == null)
        {
            // A null report resets the throttle, so the next real report is shown at once.
            lastWeakNetTime = DateTime.MinValue;
            return;
        }
        // Shows a notice only when more than 30 minutes have passed since the last one, the app is
        // online and the setting is on. A report 20 minutes after the last notice is dropped; one
        // 31 minutes after is shown.
        if ((DateTime.Now - lastWeakNetTime).TotalMinutes > 30 && GlobalData.Instance.IsOnline && GlobalObject.SaleConfig.IsNoticeWeakNet)
        {
            // Stamped before the dispatch, so reports arriving before the view opens are already
            // throttled.
            lastWeakNetTime = DateTime.Now;
            _logger.Info($"弱网提示：{infos.ToJson()}");
            _dispatcherService.BeginInvoke(() =>
            {
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("IsWeak", true);
                _navManager.RequestNavigate<Views.Offline.Message.WeakNetworkView>("OfflineNotice", parameters);
            });
        }
    }

}
