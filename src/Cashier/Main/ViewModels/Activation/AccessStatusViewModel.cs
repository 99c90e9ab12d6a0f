/*
 * Drives the merchant access status dialog shown in the MaskHost mask. On navigation it
 * deserializes the status record passed as JSON and fills the title, message and button texts. A
 * rejected record also gets a QR code of its access URL, and IsShowImg marks that state. In that
 * state Confirm queries the current status through ILoginService, stores the returned access URL
 * and login details, and passes the new status to Show, which updates ShareData.AccessStatus and
 * asks the top bar to refresh. In every other state Confirm and Cancel simply close the mask.
 */
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Model.Login;
using Cashier.Main.Assests;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Model.RequestParam.Login;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Regions;
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using WPFLocalizeExtension.Engine;
using Shared.Language.Strings;

namespace Cashier.Main.ViewModels.Activation
{
    /// <summary>
    /// Raises change notifications itself: every setter compares with the stored value and calls
    /// the local OnPropertyChanged only when the value changes.
    /// </summary>
    public class AccessStatusViewModel : INotifyPropertyChanged, INavigationAware
    {
        private readonly NavManager _navManager;
        private readonly ILoginService _loginService;
        private readonly MainTopBarViewModel _mainTopBarViewModel;

        public event PropertyChangedEventHandler PropertyChanged;

        public MerchantAccessResultData AccessResult
        {
            get => _accessResult;
            set
            {
                if (Equals(_accessResult, value))
                {
                    return;
                }

                _accessResult = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(AccessResult)));
            }
        }

        private string _topTitleText; // 头部文案（第一行）

        public string TopTitleText
        {
            get => _topTitleText;
            set
            {
                if (string.Equals(_topTitleText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _topTitleText = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(TopTitleText)));
            }
        }

        private string _mainTitleText; // 主标题文案

        public string MainTitleText
        {
            get => _mainTitleText;
            set
            {
                if (string.Equals(_mainTitleText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _mainTitleText = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(MainTitleText)));
            }
        }

        private BitmapImage _accessUrl; // 营业执照图片

        public BitmapImage AccessUrl
        {
            get => _accessUrl;
            set
            {
                if (Equals(_accessUrl, value))
                {
                    return;
                }

                _accessUrl = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(AccessUrl)));
            }
        }


        private string _btnText; // 按钮文案

        public string BtnText
        {
            get => _btnText;
            set
            {
                if (string.Equals(_btnText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _btnText = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(BtnText)));
            }
        }

        private string _imageIcon; // 直角logo

        public string ImageIcon
        {
            get => _imageIcon;
            set
            {
                if (string.Equals(_imageIcon, value, StringComparison.Ordinal))
                {
                    return;
                }

                _imageIcon = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(ImageIcon)));
            }
        }

        private bool _isShowImg; // 是否显示图片

        public bool IsShowImg
        {
            get => _isShowImg;
            set
            {
                if (_isShowImg == value)
                {
                    return;
                }

                _isShowImg = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsShowImg)));
            }
        }

        private DelegateCommand _cancelCommand;

        public DelegateCommand CancelCommand
        {
            get => _cancelCommand;
            set
            {
                if (Equals(_cancelCommand, value))
                {
                    return;
                }

                _cancelCommand = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(CancelCommand)));
            }
        }

        private DelegateCommand _confirmCommand;

        public DelegateCommand ConfirmCommand
        {
            get => _confirmCommand;
            set
            {
                if (Equals(_confirmCommand, value))
                {
                    return;
                }

                _confirmCommand = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(ConfirmCommand)));
            }
        }

        /// <summary>
        /// Both commands are built once here. Both close the mask; Confirm does so only after the
        /// re-query when IsShowImg is set.
        /// </summary>
        public AccessStatusViewModel(NavManager navManager,
            ILoginService loginService,
            MainTopBarViewModel mainTopBarViewModel)
        {
            _navManager = navManager;
            _loginService = loginService;
            CancelCommand = new DelegateCommand(CancelMethod);
            ConfirmCommand = new DelegateCommand(ConfirmMethod);
            _mainTopBarViewModel = mainTopBarViewModel;
        }

        public void CancelMethod()
        {
            _navManager.CloseMask("MaskHost");
        }

        /// <summary>
        /// Runs as async void from the command, so the button returns before the query finishes and
        /// the mask is closed afterwards.
        /// </summary>
        public async void ConfirmMethod()
        {
            if (IsShowImg)
            {
                var response =
                    await _loginService.MerchantAccessQuery();
                // A failed call or an empty data payload shows the service message and returns
                // early, which leaves the mask open so the user can retry.
                if (response?.Success != true || string.IsNullOrEmpty(response.data))
                {
                    Toast.Show(response?.message, IconTypeEnum.Error);
                    return;
                }
                // The data payload is a JSON string converted into MerchantAccessResultData. Its
                // accessUrl is kept in ShareData.AccessQrCode, and the whole record updates the
                // stored login info.
                response.ReturnData = response.data.ToObject<MerchantAccessResultData>();

                //保存登录信息
                ShareData.AccessQrCode = response.ReturnData.accessUrl;
                AccessHelper.UpdateLogionInfo(response.ReturnData);

                Show(response.ReturnData.accessStatus);
            }
            // Reached on success for every status and whenever IsShowImg is false, so the mask is
            // closed even when Show has already closed it or has only shown a toast.
            _navManager.CloseMask("MaskHost");
        }

        private void Show(int accessStatus)
        {                //准入审核状态（1审核成功 2审核中 3审核失败)
            // Normal and Review close the mask and refresh the top bar, and Review also shows a
            // confirmation box. Reject records the status and refreshes the top bar but leaves
            // closing to the caller. An unknown value only shows a tip and does not touch
            // ShareData.
            switch (accessStatus)
            {
                case (int)AccessStatus.Normal:
                    ShareData.AccessStatus = AccessStatus.Normal;
                    _navManager.CloseMask("MaskHost");
                    _mainTopBarViewModel.ActivationStatusChange();
                    break;
                case (int)AccessStatus.Review:
                    ShareData.AccessStatus = AccessStatus.Review;
                    _navManager.CloseMask("MaskHost");
                    _mainTopBarViewModel.ActivationStatusChange();
                    CyMessageBox.Show_SucessModel(Strings.OKCancelDialog1, Strings.OKCancelDialog2, Strings.Common_GotIt);
                    break;
                case (int)AccessStatus.Reject:
                    ShareData.AccessStatus = AccessStatus.Reject;
                    _mainTopBarViewModel.ActivationStatusChange();
                    Toast.Show(Strings.AccessStatusTip1);
                    break;
                default:
                    Toast.Show(Strings.AccessStatusTip2);
                    break;
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The status arrives as JSON under the jsondata key. A payload that deserializes to
            // null leaves all texts and IsShowImg as they were.
            var jsonData = navigationContext.Parameters.GetValue<string>("jsondata");
            AccessResult= JsonConvert.DeserializeObject<Cashier.Infrastructure.Model.Login.MerchantAccessResultData>(jsonData);
            if (AccessResult == null)
            {
                return;
            }
            // IsShowImg is cleared first, so only a Reject record enables the QR image and the
            // re-query in ConfirmMethod. Statuses other than Review and Reject keep the texts from
            // any earlier visit.
            IsShowImg = false;
            switch (AccessResult.accessStatus)
            {
                //审核中
                    case (int)AccessStatus.Review:
                        TopTitleText = Strings.Activation_AccessStatus_AuditPending;
                        MainTitleText = Strings.AccessStatus2;
                        BtnText = Strings.Common_Close;
                        break;
                    //审核失败
                    case (int)AccessStatus.Reject:
                        TopTitleText = Strings.Activation_AccessStatus_AuditFail;
                        MainTitleText = AccessResult?.handleReason;
                        // The server's handleReason becomes the main message, and the QR image is
                        // generated from accessUrl.
                        AccessUrl = QrCoderHelper.GenerateQRCode(AccessResult.accessUrl);
                        BtnText = Strings.AccessStatus_SubmitBtn;
                        IsShowImg = true;
                        break;
            }
          
        }


        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Handlers run synchronously on the calling thread; with no subscribers nothing happens.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Starts as an empty record so bindings have an object before the first navigation
        /// replaces it.
        /// </summary>
        private MerchantAccessResultData _accessResult = new MerchantAccessResultData();
    }
}
