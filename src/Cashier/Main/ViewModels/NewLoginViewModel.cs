/*
 * Drives the login window. Init reloads the remembered accounts and shows the account/password
 * view, and LoginCommand runs Login with the password box. On success, Login writes the global
 * login state, persists the login record and tokens, then fetches permissions, opens or resumes
 * the shift, loads data, swaps the login window for the main view and starts the data download.
 * GetPermissionList, GetPayMasterList and GetMerchantConfig each call a service and write the
 * result into shared globals (Global, GlobalData, PermissionsManager), logging a warning when the
 * call fails. PosLoginOut clears the logged-in flag and tells the server, waiting a bounded time.
 */
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Infrastructure.Security;
using Cashier.Main.Business.DownData;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.RequestParam.Login;
using Cashier.Service.Interface;
using Cashier.Service.Shift;
using Cashier.Service.Sys;
using Cashier.UIPro.Prompt;
using Newtonsoft.Json;
using NLog;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using ServiceMark.Share.Interfaces;
using ServiceMark.Share.Model.Request;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Toast = Cashier.UIPro.Prompt.Toast;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// 登录页面逻辑：登录账号、退出登录，以及登录后拉取的权限、支付方式和商家配置
    /// </summary>
    public class NewLoginViewModel : BindableBase
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly ILoginService _loginService;
        private readonly IMiveDorPayService _miveDorPayService;
        private readonly IServiceMarkService _serviceMarkService;
        private readonly IContainerProvider _containerProvider;
        private readonly NavManager _navManager;
        /// <summary>
        /// Created directly rather than injected; login records, tokens, the remember-account
        /// setting and cached permissions are all read and written through it.
        /// </summary>
        private readonly UserService _userService = new UserService();

        public NewLoginViewModel(ILoginService loginService, IMiveDorPayService miveDorPayService, IServiceMarkService serviceMarkService, IContainerProvider containerProvider, NavManager navManager)
        {
            _loginService = loginService;
            _miveDorPayService = miveDorPayService;
            _serviceMarkService = serviceMarkService;
            _containerProvider = containerProvider;
            _navManager = navManager;
            // The command parameter is the password box itself, so the password is read from the
            // control only when the command runs.
            LoginCommand = new DelegateCommandAsync<HandyControl.Controls.PasswordBox>(Login);
        }

        /// <summary>
        /// 登录页软键盘的区域管理器（LoginMivedorKeyBoardRegion 所在）
        /// </summary>
        public IRegionManager TRegionManager => _navManager.IRegionManager;

        private string _account;

        /// <summary>
        /// 登录账号（输入或从历史账号中选择）
        /// </summary>
        public string Account
        {
            get => _account;
            // SetProperty raises PropertyChanged only when the value actually differs.
            set => SetProperty(ref _account, value);
        }

        /// <summary>
        /// 账号密码登录，参数为密码框
        /// </summary>
        public DelegateCommandAsync<HandyControl.Controls.PasswordBox> LoginCommand { get; }

        /// <summary>
        /// 历史登录账号（记住账号的）
        /// </summary>
        public ObservableCollection<pos_user_login_data> Accounts { get; } = new ObservableCollection<pos_user_login_data>();

        /// <summary>
        /// 显示登录窗口前初始化：重新读取记住的账号，打开账号密码登录页
        /// </summary>
        public void Init()
        {
            // Cleared before refilling so that calling Init again does not duplicate entries.
            Accounts.Clear();
            foreach (var item in _userService.GetOneLoginHistory())
            {
                Accounts.Add(item);
            }
            // Each Init navigates the right-hand region back to the account/password view.
            _navManager.RequestNavigate<LoginUserPasswordView>("LoginRightRegion");
        }

        /// <summary>
        /// 账号密码登录：成功后保存登录记录和token、拉取权限、加载数据，进入收银主界面；失败提示服务端信息
        /// </summary>
        private async Task Login(HandyControl.Controls.PasswordBox passwordBox)
        {
            // 密码与修改密码时一样：先MD5再用登录公钥RSA加密
            var request = new LoginRequest
            {
                userName = Account,
                password = RsaUtil.EncryptBase64(Md5Util.Md5(passwordBox.Password, false), OemParameters.LOGIN_RSA_KEY),
                loginType = "1"
            };
            // The response can be null, so both null and an unsuccessful result are handled below.
            var res = await _loginService.Login(request);
            // On failure the method returns before any global or stored state is written; with a
            // null response the toast receives a null message.
            if (res == null || !res.Success)
            {
                Toast.Show(res?.ReturnMsg, IconTypeEnum.Info);
                return;
            }
            // Set first because Pos.Instance.LoadData below reads Global.UserInfo, and PosLoginOut
            // later takes the loginToken from it.
            Global.UserInfo = res.Data;
            // 已登录：请求带token；终端token用于签名；后台接口地址（BusinessAddress，未配置时为systemData.apiUrl）
            Global.IsLogin = true;
            // Null when the response has no user_info.
            PosInfo.PosToken = res.Data.user_info?.posToken;
            Consts.Api = ApplicationConfig.BusinessAddress;
            // 更新已有的登录记录（没有则新建，登录类型 1:账号密码），再保存两个token
            var history = _userService.GetAllLoginHistory().FirstOrDefault(o => o.userid == Account && o.loginType == request.loginType)
                ?? new pos_user_login_data { userid = Account, loginType = request.loginType };
            history.system_data = res.Data.systemData.ToJson();
            history.user_data = res.Data.ToJson();
            history.username = res.Data.accountName;
            history.terminalNo = res.Data.terminalNo;
            history.merchantNo = res.Data.merchantNo;
            history.storeNo = res.Data.storeCode;
            // Stored as 1 or 0 according to the remember-account setting at the time of this
            // login.
            history.rememberAccount = (short)(_userService.IsRememberAccount() ? 1 : 0);
            // Timestamp kept as text in the fixed yyyy-MM-dd HH:mm:ss format.
            history.update_date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The same call is used whether the record was found above or newly created.
            _userService.AddLoginHistory(history);
            _userService.SaveBussToken(res.Data.loginToken);
            _userService.SaveFcToken(res.Data.fcToken);
            // Marks the stored session as not logged out.
            _userService.SaveIsLoginOut(false);
            // 首次登录的数据下载（isFirstLogin）不取权限，由登录在进入主界面前取
            await GetPermissionList(res.Data, res.Data.userId, false);
            // 会员开关（1开启）：登录应答未带时取实时消息保存的值
            Global.MemberOpenSwitch = (res.Data.memberOpenSwitch ?? _userService.GetMemberOpenSwitch(res.Data)) == "1";
            // 当前班次：本人未交班的班次，没有（如交班后）则新开；新班次在数据下载后录备用金
            ShiftViewModel.PosShiftLog = new ShiftService().GetOrAddShift(res.Data, ShiftViewModel.GetPosWork(), Global.DeviceInfo, out var isNewShift);
            // The shift number is taken from whichever shift GetOrAddShift returned, existing or
            // new.
            Global.ShiftNo = ShiftViewModel.PosShiftLog.No;
            Pos.Instance.LoadData(Global.UserInfo);
            // GetWindow can return null, hence the null-conditional Hide.
            System.Windows.Window.GetWindow(passwordBox)?.Hide();
            // The main view is shown before the download starts, and isNewShift is handed to that
            // download.
            _containerProvider.Resolve<MainView>().Show();
            _containerProvider.Resolve<DownData>().DownLoadData(true, false, false, true, isNewShift);
        }

        /// <summary>
        /// 退出登录（isLoginOut：true 退出登录，false 退出程序）
        /// </summary>
        public void PosLoginOut(bool isLoginOut)
        {
            _logger.Info(isLoginOut ? "退出登录" : "退出程序");
            // Cleared before the token check, so the flag is false even when there is no token to
            // send.
            Global.IsLogin = false;
            if (string.IsNullOrEmpty(Global.UserInfo?.loginToken))
            {
                // With no login token there is nothing to tell the server, so no request is made.
                return;
            }
            try
            {
                var headers = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
                // 程序退出时不能无限等待服务端
                Task.Run(() => _loginService.LoginOut(headers)).Wait(TimeSpan.FromSeconds(3));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "退出登录通知服务端失败");
            }
        }

        /// <summary>
        /// 是否允许静默登录：记住了账号且有上次登录信息
        /// </summary>
        public bool IsSilentLoginAllowed()
        {
            // Both conditions are needed: a remembered account without a stored last login does
            // not allow a silent login.
            return _userService.IsRememberAccount() && _userService.GetLastLoginInfo() != null;
        }

        /// <summary>
        /// 获取权限列表，保存到本地并设置当前业务权限
        /// </summary>
        /// <param name="userInfo">登录信息</param>
        /// <param name="userId">用户ID</param>
        /// <param name="isRefresh">true 总是从服务端获取；false 本地权限版本一致时用本地</param>
        public async Task GetPermissionList(UserInfo userInfo, string userId, bool isRefresh)
        {
            // Locally saved permissions for this user; null when none are stored.
            var permission = _userService.GetCurUserPermission(userId);
            // The server is called on a forced refresh, on a missing local row, or on a version
            // mismatch. For example, a local "3" against a login version of "4" triggers a fetch,
            // while "4" against "4" reuses the local row.
            if (isRefresh || permission == null || permission.permissionVersion != userInfo.permissionVersion)
            {
                // Uses the token from the userInfo argument, not a stored token.
                var headers = new Dictionary<string, string> { { "Authorization", userInfo.loginToken } };
                var res = await _loginService.GetPermissionList(headers);
                if (res == null || !res.Success || res.Data == null)
                {
                    // On failure, permission keeps the local row, which may be an older version or
                    // null, and that row is still applied below.
                    _logger.Warn("获取权限列表失败：" + res?.ReturnMsg);
                }
                else
                {
                    // The menu, resource and business lists are stored as JSON strings, and the
                    // version is stored as text so it compares directly with the login's version.
                    permission = new pos_user_permission
                    {
                        userid = userId,
                        username = userInfo.accountName,
                        terminalNo = userInfo.terminalNo,
                        merchantNo = userInfo.merchantNo,
                        storeNo = userInfo.storeCode,
                        update_date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        menuAuths = JsonConvert.SerializeObject(res.Data.MenuList),
                        resourceAuths = JsonConvert.SerializeObject(res.Data.ResourceList),
                        businessPermission = JsonConvert.SerializeObject(res.Data.BusinessPermission),
                        permissionVersion = res.Data.PermissionVersion.ToString()
                    };
                    _userService.AddAndUpdateUserPermission(permission);
                }
            }
            // Called even when permission is null, in which case both arguments are null.
            PermissionsManager.Instance.SetPermissions(permission?.menuAuths, permission?.resourceAuths);
            // CurBusinessPermission is replaced only when business-permission JSON exists;
            // otherwise it keeps whatever value it already held.
            if (!string.IsNullOrEmpty(permission?.businessPermission))
            {
                Global.CurBusinessPermission = JsonConvert.DeserializeObject<BusinessPermissionDto>(permission.businessPermission);
            }
        }

        /// <summary>
        /// 获取支付方式，保存到本地并刷新全局支付方式列表
        /// </summary>
        public async Task GetPayMasterList()
        {
            var res = await _miveDorPayService.GetPayMasterList();
            // On failure, the local pay modes and AllPayMasterList are left as they were.
            if (res == null || !res.Success || res.ActualData == null)
            {
                _logger.Warn("获取支付方式失败：" + res?.Msg);
                return;
            }
            // Integer flags become bools by comparing with 1, so 0 and any other value such as 2
            // both map to false.
            var payModes = res.ActualData.Select(o => new SymeDorPayMode
            {
                Id = o.Id,
                BrandGroupId = o.BrandGroupId,
                MasterId = o.MasterId,
                PmSign = o.PmSign,
                PmName = o.PmName,
                PmReception = o.PmReception == 1,
                PmBackstage = o.PmBackstage == 1,
                PmRecharge = o.PmRecharge == 1,
                PmIntegral = o.PmIntegral == 1,
                PmNetReceipts = o.PmNetReceipts == 1,
                PmImg = o.PmImg,
                BuiltIn = o.BuiltIn == 1,
                DeleteFlag = o.DeleteFlag == 1,
                Enabled = o.Enabled == 1,
                OpenCashBox = o.OpenCashBox == 1,
                Memo = o.Memo,
                Pro = o.Pro == 1,
                SecondaryCard = o.SecondaryCard == 1,
                Sort = o.Sort,
                CreateUser = o.CreateUser,
                CreateDate = o.CreateDate,
                ModifyUser = o.ModifyUser,
                ModifyDate = o.ModifyDate
            }).ToList();
            var payConfigService = new PayConfigService();
            // The downloaded list is written to local storage first, then the global list is
            // reread from storage, so the global reflects what storage returns.
            payConfigService.BatchInsertPosPayMode(payModes);
            GlobalData.Instance.AllPayMasterList = payConfigService.GetAllPayMasterList();
        }

        /// <summary>
        /// 获取商家配置（已开通的功能）
        /// </summary>
        /// <param name="isHeadOffice">true 按总店查询，false 按本店查询</param>
        public async Task GetMerchantConfig(bool isHeadOffice)
        {
            // type is 2 for a head-office query and 1 for this store.
            var res = await _serviceMarkService.QueryMerchantConfig(new MerchantConfigQueryReq { type = isHeadOffice ? 2 : 1 });
            if (res == null || !res.Success || res.ActualData == null)
            {
                _logger.Warn("获取商家配置失败：" + res?.Msg);
                return;
            }
            // Replaces the whole list; on failure the previous list stays.
            GlobalData.FunctionCodeInfoList = res.ActualData.FunctionCodeInfoList;
        }
    }
}
