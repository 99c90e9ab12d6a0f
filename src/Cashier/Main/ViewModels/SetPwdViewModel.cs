/*
 * View model for the change-password overlay, bound through Prism commands and change-notifying
 * properties. The user fills OriginPwd, NewPwd and ConfirmPwd, and UpdatePasswordCmd or
 * ConfirmCommand runs the same checks in order: old password present, new password matching
 * PasswordRegex, and confirmation equal. The request then goes to ILoginService with the session
 * token. On success the overlay closes, the main window is hidden and the login view is shown.
 * Navigation into the view copies the account name into LoginName.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Toast;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Security;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Model.RequestParam.Login;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Toast = Cashier.UIPro.Prompt.Toast;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// Implements INavigationAware so that Prism region navigation calls OnNavigatedTo and
    /// IsNavigationTarget on this model.
    /// </summary>
    public class SetPwdViewModel : BindableBase, INavigationAware
    {
        private readonly ILoginService _loginService;
        private readonly NavManager _navManager;
        private readonly IRegionManager _regionManager;

        private readonly IContainerProvider _containerProvider;

        /// <summary>
        /// Allows 8 to 15 characters from letters, digits and !@#$&amp;*+. only. Each lookahead
        /// rejects a string drawn entirely from two of the four groups (upper, lower, digit,
        /// symbol), so at least three groups must appear. "abcd1234" fails the lowercase-and-digits
        /// lookahead, while "Abcd1234" passes.
        /// </summary>
        private static readonly Regex PasswordRegex = new Regex(@"^(?![A-Za-z]+$)(?![A-Z0-9]+$)(?![A-Z!@#$&*+.]+$)(?![a-z0-9]+$)(?![a-z!@#$&*+.]+$)(?![0-9!@#$&*+.]+$)[A-Za-z0-9!@#$&*+.]{8,15}$");

        public IRegionManager TRegionManager => _regionManager;

        public SetPwdViewModel(
            ILoginService loginService,
            IContainerProvider provider,
            IRegionManager regionManager,
            NavManager navManager
        )
        {
            _loginService = loginService;
            _containerProvider = provider;
            _regionManager = regionManager;
            _navManager = navManager;
        }

        private DelegateCommand cancelCmd;

        /// <summary>
        /// Created on first read and cached, so bindings always receive the same command instance.
        /// </summary>
        public ICommand CancelCmd => cancelCmd ?? (cancelCmd = new DelegateCommand(PerformCancelCmd));

        private void PerformCancelCmd()
        {
            // Closes whatever is shown in the region named "OverlayRegion", which dismisses this
            // dialog without sending anything.
            _navManager.CloseSubNavigate("OverlayRegion");
        }

        private DelegateCommandAsync updatePasswordCmd;

        public DelegateCommandAsync UpdatePasswordCmd =>
            updatePasswordCmd ?? (updatePasswordCmd = new DelegateCommandAsync(PerformUpdatePasswordCmd));

        /// <summary>
        /// Each failed check shows a toast and returns before the loading indicator appears, so no
        /// request is sent.
        /// </summary>
        private async Task PerformUpdatePasswordCmd()
        {
            if (string.IsNullOrEmpty(OriginPwd))
            {
                Toast.Show("旧密码不能为空", IconTypeEnum.Info);
                return;
            }

            if (string.IsNullOrEmpty(NewPwd) || !PasswordRegex.IsMatch(NewPwd))
            {
                Toast.Show("请输入8-15位由字母和数字组成的新密码！", IconTypeEnum.Info);
                return;
            }

            if (NewPwd != ConfirmPwd)
            {
                Toast.Show("两次密码输入不一致", IconTypeEnum.Info);
                return;
            }

            LoadingWindowHelper.ShowLoading("修改中");
            // Each password is first put through Md5Util.Md5 and then RSA-encrypted to Base64 with
            // the OEM login key, so plain text never enters the request.
            var request = new LoginUpdatepwdRequest
            {
                oldPassword = RsaUtil.EncryptBase64(Md5Util.Md5(OriginPwd, false), OemParameters.LOGIN_RSA_KEY),
                newPassword = RsaUtil.EncryptBase64(Md5Util.Md5(NewPwd, false), OemParameters.LOGIN_RSA_KEY)
            };
            // Authorization carries the current session's loginToken, so a user must already be
            // logged in for this call.
            var headers = new Dictionary<string, string>
            {
                { "Authorization", Global.UserInfo.loginToken },
                { "Language", Global.Language }
            };
            var result = await _loginService.LoginUpdatepwd(request, headers);
            // The loading indicator is closed before the result is inspected, so it disappears on
            // both success and failure.
            LoadingWindowHelper.CloseLoading();
            if (result.Success)
            {
                Toast.Show("修改成功，请重新登录！", IconTypeEnum.Info);
                PerformCancelCmd();
                // Queued at ApplicationIdle on the UI thread, so the window switch runs after
                // pending UI work, including closing the overlay.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    var mainWindow = _containerProvider.Resolve<MainView>();
                    // Hide is called only when the resolved main window is currently visible.
                    if (mainWindow is { Visibility: Visibility.Visible })
                    {
                        mainWindow.Hide();
                    }

                    _containerProvider.Resolve<NewLoginView>().Show();
                }, DispatcherPriority.ApplicationIdle);
            }
            else
            {
                // On failure the service's message is shown and the entered fields are kept.
                Toast.Show(result.ReturnMsg, IconTypeEnum.Info);
            }
        }

        private string originPwd;
        private string newPwd;
        private string confirmPwd;
        private string loginName;
        private DelegateCommand confirmCommand;

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Refreshes the displayed account name from the global user info on every navigation
            // to this view.
            LoginName = Global.UserInfo.accountName;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false stops Prism from reusing an existing instance when navigating to
            // this view.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// 旧密码
        /// </summary>
        public string OriginPwd
        {
            get { return originPwd; }
            set
            {
                // An ordinal match with the stored value returns early, so no change notification
                // is raised. The other three properties follow the same pattern.
                if (string.Equals(originPwd, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }
                this.SetProperty(ref originPwd, value);
            }
        }

        /// <summary>
        /// 新密码
        /// </summary>
        public string NewPwd
        {
            get { return newPwd; }
            set
            {
                if (string.Equals(newPwd, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }
                this.SetProperty(ref newPwd, value);
            }
        }

        /// <summary>
        /// 确认密码
        /// </summary>
        public string ConfirmPwd
        {
            get { return confirmPwd; }
            set
            {
                if (string.Equals(confirmPwd, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }
                this.SetProperty(ref confirmPwd, value);
            }
        }

        public string LoginName
        {
            get => loginName;
            set
            {
                if (string.Equals(loginName, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }
                this.SetProperty(ref loginName, value);
            }
        }

        /// <summary>
        /// 确认命令
        /// </summary>
        public ICommand ConfirmCommand => confirmCommand ?? (confirmCommand = new DelegateCommand(Confirm));

        /// <summary>
        /// 确认
        /// </summary>
        private void Confirm()
        {
            // Starts the same validation and update flow as UpdatePasswordCmd. The returned task
            // is not awaited here.
            PerformUpdatePasswordCmd();
        }
    }
}
