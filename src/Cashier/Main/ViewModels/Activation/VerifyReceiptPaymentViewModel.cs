/*
 * Lets the user pick one of several receiving accounts and bind it as the merchant after SMS
 * verification. Navigation fills ItemSouce from the "Infos" parameter and preselects the first
 * account, setting SelectedId and Phone. GetCodeMethod sends an SMS for SelectedId, moves Status
 * from 1 to 2 and starts a 60-second countdown. CodeKeyDown accepts up to four characters only
 * while Status is not 1. VerifyCodeMethod binds the checked account with that code and closes the
 * "MaskHost" mask on success. Switching accounts after a code was sent needs confirmation and
 * drops back to Status 1.
 */
using Cashier.Common.Base;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Model.Login;
using Cashier.Main.Mask;
using Cashier.Model.DbEntity;
using Cashier.Model.RequestParam.Login;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

using Prism.Commands;
using Prism.Regions;
using Prism.Services.Dialogs;

using Cashier.Main.Assests;
using Cashier.Main.ViewModels.Dialogs;
using Cashier.Model;
using Cashier.Model.Activation;
using Cashier.Model.Context;
using Product.Core.Interfaces;
using Shared.Language.Strings;

namespace Cashier.Main.ViewModels.Activation
{
    [AddINotifyPropertyChangedInterface]
    public class VerifyReceiptPaymentViewModel : INavigationAware
    {
        private readonly ILoginService _loginService = null;
        private readonly NavManager _navManager = null;
        private readonly INavRegionManager _navRegionManager = null;
        public DelegateCommand CancelCommand { get; set; }
        public DelegateCommand<object> SelectedCommand { get; set; }
        public DelegateCommandAsync GetCodeCommand { get; set; }
        public DelegateCommandAsync VerifyCodeCommand { get; set; }
        public DelegateCommand<object> KeyDownCommand { get; set; }
        public ObservableCollection<AccountInfo> ItemSouce { get; set; }
        public string ButtonText { get; set; }
        public bool ShowGetCode { get; set; }
        public string Timer { get; set; }
        public string LoginPhone { get; set; }
        public string Phone { get; set; }
        public string Code { get; set; } = "";
        public bool ShowSMS { get; set; }
        public bool ShowTimer { get; set; }
        public bool ShowVerifyCode { get; set; }
        /// <summary>
        /// Starts true but is set false on every navigation, and set true again after a failed
        /// bind.
        /// </summary>
        public bool Failed { get; set; } = true;
        public bool Reset { get; set; }
        public string Title => "验证收款账号";
        /// <summary>
        /// 1 means no code has been sent yet and 2 means an SMS was sent. It controls keypad input
        /// and whether an account switch needs confirmation.
        /// </summary>
        public int Status { get; set; }

        private readonly UserService _userService = new UserService();
        /// <summary>
        /// Null when the account list is empty; GetCodeMethod and VerifyCodeMethod then refuse with
        /// a "select merchant" toast.
        /// </summary>
        private long? SelectedId;
        public VerifyReceiptPaymentViewModel(ILoginService loginService, NavManager navManager, INavRegionManager navRegionManager)
        {
            _navRegionManager = navRegionManager;
            _navManager = navManager;
            _loginService = loginService;
            CancelCommand = new DelegateCommand(CancelMethod);
            SelectedCommand = new DelegateCommand<object>(SelectedMethod);
            GetCodeCommand = new DelegateCommandAsync(GetCodeMethod);
            VerifyCodeCommand = new DelegateCommandAsync(VerifyCodeMethod);
            KeyDownCommand = new DelegateCommand<object>(CodeKeyDown);
        }

        /// <summary>
        /// 控制收款账号验证页面关闭
        /// </summary>
        public bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>
        /// 收款账号验证页面关闭
        /// </summary>
        public void OnDialogClosed()
        {
        }

        /// <summary>
        /// 收款账号验证页面开启
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            ButtonText = "获取验证码";
            Status = 1;
            // Only the presence of the "Phone" parameter matters. When present, it is replaced by
            // the masked userid of the first stored login record.
            LoginPhone = parameters.GetValue<string>("Phone");
            if (!string.IsNullOrEmpty(LoginPhone))
            {
                var loginHistory = _userService.GetAllLoginHistory();
                LoginPhone = MaskPhoneNumber(loginHistory.FirstOrDefault().userid);
            }
            // This path copies fewer fields than OnNavigatedTo: Merchantname and SalesmanName stay
            // unset.
            var value = parameters.GetValue<List<ReceiveAccountInfoResps>>("Infos");
            var itemSouce = new ObservableCollection<AccountInfo>();
            for (int i = 0; i < value.Count; i++)
            {
                ReceiveAccountInfoResps item = value[i];
                var info = new AccountInfo
                {
                    Accountphone = item.accountphone,
                    Cardbank = item.cardbank,
                    Cardnum = item.cardnum,
                    Id = item.id,
                    Legalname = item.legalname,
                    Merchantno = item.merchantno
                };
                // The first account starts checked, so Phone and SelectedId match a visible
                // selection without a click.
                if (i == 0)
                {
                    SelectedId = info.Id;
                    Phone = info.Accountphone;
                    info.IsChecked = true;
                }
                itemSouce.Add(info);
            }
            ItemSouce = itemSouce;
        }

        /// <summary>
        /// 导航到该页面的额外处理
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Resets all page state on each arrival. Setting ShowGetCode true also makes a
            // countdown still running from a previous visit stop at its next tick.
            Code = "";
            Failed = false;
            ShowGetCode = true;
            Reset = false;
            ButtonText = "获取验证码";
            Status = 1;
            var loginHistory = _userService.GetAllLoginHistory();
            LoginPhone = MaskPhoneNumber(loginHistory.FirstOrDefault().userid);
            var value = navigationContext.Parameters.GetValue<List<ReceiveAccountInfoResps>>("Infos");
            if (value == null)
            {
                value = new List<ReceiveAccountInfoResps>();
            }
            // Cleared before the loop so an empty list leaves no stale selection from a previous
            // visit.
            SelectedId = null;
            Phone = null;
            var itemSouce = new ObservableCollection<AccountInfo>();
            for (int i = 0; i < value.Count; i++)
            {
                ReceiveAccountInfoResps item = value[i];
                var info = new AccountInfo
                {
                    Accountphone = item.accountphone,
                    Cardbank = item.cardbank,
                    Cardnum = item.cardnum,
                    Id = item.id,
                    Legalname = item.legalname,
                    Merchantno = item.merchantno,
                    Merchantname=item.merchantname,
                    SalesmanName=string.IsNullOrEmpty( item.salesman_name)?"--":item.salesman_name
                };
                if (i == 0)
                {
                    SelectedId = info.Id;
                    Phone = info.Accountphone;
                    info.IsChecked = true;
                }
                itemSouce.Add(info);
            }
            ItemSouce = itemSouce;
        }

        /// <summary>
        /// 确认导航到该页面
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// 离开该页面的清理工作
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Setting ShowGetCode true stops a running countdown when the user leaves the page.
            ShowGetCode = true;
        }

        private void CancelMethod()
        {
            _navManager.CloseMask("MaskHost");
        }

        /// <summary>
        /// 收款账号切换
        /// </summary>
        private void SelectedMethod(object obj)
        {
            // Clicking the account that is already checked changes nothing.
            if (((AccountInfo)obj).IsChecked)
            {
                return;
            }
            // Once a code has been sent, switching accounts invalidates it. Confirming returns to
            // Status 1 and stops the countdown through ShowGetCode. Cancelling keeps the current
            // selection.
            if (Status != 1)
            {
                if (CyMessageBox.Show(Strings.VerifyReceiptPrompt1, Strings.VerifyReceiptPrompt2, CyMessageBoxButton.OKCancel, Strings.Common_Confirm))
                {
                    Failed = false;
                    ShowGetCode = true;
                    Status = 1;
                }
                else
                {
                    return;
                }
            }
            else
            {
                Failed = false;
                Status = 1;
            }
            // Items are compared by reference, so after this loop the clicked item is the only one
            // checked.
            foreach (var item in ItemSouce)
            {
                if (item == obj)
                {
                    SelectedId = item.Id;
                    Phone = item.Accountphone;
                    item.IsChecked = true;
                  
                }
                else
                {
                    item.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        private async Task GetCodeMethod()
        {
            Reset = false;
            Failed = false;
            if (!SelectedId.HasValue)
            {
                Toast.Show("请选择有效的商户", IconTypeEnum.Error);
                return;
            }
            if (string.IsNullOrEmpty(Phone))
            {
                Toast.Show("商户手机号为空请检查是否填写", IconTypeEnum.Error);
                return;
            }
            // The nullable id is sent as its number, e.g. 42 becomes "42".
            var result = await _loginService.SendSMS(SelectedId.ToString());
            if (result.Success)
            {
                //获取验证码成功，弹出对话框输入验证码，设置验证按钮可点击
                Calculagraph();
                ShowSMS = true;
                ShowVerifyCode = true;
                ButtonText = "获取验证码";
                // Status 2 unlocks keypad input in CodeKeyDown.
                Status = 2;
                Code = "";
            }
            else
            {
                Toast.Show("短信发送失败", IconTypeEnum.Error);
            }
        }

        /// <summary>
        /// 验证验证码
        /// </summary>
        private async Task VerifyCodeMethod()
        {
            // CodeKeyDown never goes past four characters, so on the keypad path this requires
            // exactly four.
            if (Code == null || Code.Length < 4)
            {
                Toast.Show("请输入验证码", IconTypeEnum.Error);
                return;
            }
            var item = new BindingMerchant();
            // The merchant number comes from the checked item and the id from SelectedId;
            // SelectedMethod and navigation always set the two together.
            var ac = ItemSouce?.FirstOrDefault(t => t.IsChecked);
            if (ac == null || !SelectedId.HasValue)
            {
                Toast.Show("请选择有效的商户", IconTypeEnum.Error);
                return;
            }
            item.AuthCode = Code;
            item.Id = SelectedId.Value;
            item.LcpayMerchantNo = ac.Merchantno.ToLong();
            var result = await _loginService.BindMerchant(item);
            if (result != null && result.Success)
            {
                // On success the mask is closed, which leaves the verification page.
                Toast.Show("绑定成功", IconTypeEnum.Error);
                _navManager.CloseMask("MaskHost");
            }
            else
            {
                // A null result shows no message, but the code is still cleared and Failed is set
                // so the user must re-enter it.
                if (result != null)
                {
                    Toast.Show(result.message, IconTypeEnum.Error);
                }
                Code = "";
                Failed = true;
            }
        }

        /// <summary>
        /// 收款账户页面输入验证码
        /// </summary>
        public void CodeKeyDown(object obj)
        {
            // Input is ignored until an SMS has been sent.
            if (Status == 1)
                return;
            // A null key means backspace and removes the last character; an empty code stays
            // empty.
            if (obj == null)
            {
                if (!string.IsNullOrEmpty(Code))
                {
                    Code = Code.Remove(Code.Length - 1);
                }
                return;
            }
            // Caps input at four characters, e.g. "123" plus 4 gives "1234", and the next key is
            // ignored.
            if (Code != null && Code.Count() >= 4)
            {
                return;
            }
            Code = Code + obj;
        }

        /// <summary>
        /// 计时器
        /// </summary>
        private async Task Calculagraph()
        {
            // Hides the get-code button and counts Timer from 60 down to 1, one second apart. If
            // ShowGetCode turns true elsewhere, it stops early with Reset false. A full run ends
            // with Reset true so the button can offer a resend.
            ShowGetCode = false;
            ShowTimer = true;
            for (int i = 60; i > 0; i--)
            {
                if (ShowGetCode)
                {
                    ShowTimer = false;
                    Reset = false;
                    ShowGetCode = true;
                    return;
                }
                Timer = i + "";
                await Task.Delay(1000);
            }
            ShowTimer = false;
            Reset = true;
            ShowGetCode = true;
        }


        /// <summary>
        /// 验证商户手机号，手机号特殊隐藏处理
        /// </summary>
        private string MaskPhoneNumber(string phoneNumber)
        {
            // Only 11-character numbers are masked, e.g. "12345678901" becomes "123****8901". Any
            // other length returns the invalid-number text.
            if (phoneNumber.Length == 11)
            {
                return phoneNumber.Substring(0, 3) + "****" + phoneNumber.Substring(7);
            }
            return "无效的手机号";
        }
        #region LevelIn

        /// <summary>
        /// 打开键盘
        /// </summary>
        public void OpenKeyboard(UserControl usercontrol)
        {
            // The target control is passed under "Control" so the number keyboard view can send
            // its keys to it.
            var param = new NavigationParameters();
            param.Add("Control", usercontrol);
            _navRegionManager.NavProductRegion("Keyboard", "", "NumberKeyBoardView", null, null, param);
        }
        #endregion
    }
}
