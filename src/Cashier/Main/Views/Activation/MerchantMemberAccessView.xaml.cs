/*
 * Drives the merchant access dialog shown inside a mask. On navigation it renders the stored
 * access URL as a QR code. The OK button asks the login service for the current access status. A
 * successful query stores the URL and login info, then Show maps the status code to a
 * ShareData.AccessStatus value, refreshes the top bar view model, and either closes the "MaskHost"
 * mask or shows a toast. Navigating back while the status is Unuse replays the Unuse handling,
 * unless the previous navigation was under 500 ms earlier.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model.Login;
using Cashier.Main.Assests;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Model.RequestParam.Login;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Strings;

namespace Cashier.Main.Views.Activation
{
    /// <summary>
    /// 扫码注册
    /// </summary>
    public partial class MerchantMemberAccessView : UserControl,INavigationAware
    {
        private readonly ILoginService _loginService;
        private readonly NavManager _navManager;
        private readonly IContainerProvider _containerProvider;

        public MerchantMemberAccessView(
            IContainerProvider containerProvider,
            ILoginService loginService,
            NavManager navManager)
        {
            InitializeComponent();
            _containerProvider = containerProvider;
            _loginService=loginService;
            _navManager=navManager;
            // Lets XAML binding expressions resolve against this control's own members.
            this.DataContext = this;
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marks the click handled so it does not bubble up to ancestor elements.
            e.Handled = true;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The query runs inside a UI-thread dispatch, so the toast, the ShareData updates and
            // Show all run on the dispatcher thread after the await.
            InvocationHelper.DispatchInUiThread(async () =>
            {
                var data = await _loginService.MerchantAccessQuery();
                // A null response, a failed response and an empty payload all stop here. When data
                // itself is null, the interpolation yields an empty toast text.
                if (data == null || !data.Success || string.IsNullOrEmpty(data.data))
                {
                    Toast.Show($"{data?.message}");
                    return;
                }

                // The payload arrives as a serialized string. It is converted to
                // MerchantAccessResultData and kept on ReturnData before any of its fields are
                // read.
                data.ReturnData = data.data.ToObject<MerchantAccessResultData>();
                ShareData.AccessQrCode = data.ReturnData.accessUrl;

                AccessHelper.UpdateLogionInfo(data.ReturnData);

                Show(data.ReturnData.accessStatus);
            });

        }

        /// <summary>
        /// Takes the raw integer status and compares it with AccessStatus enum values. Any code
        /// that matches none of them falls to the default branch and becomes NotAccessed.
        /// </summary>
        private void Show(int accessStatus)
        {
            switch (accessStatus)
            {
                case (int)Infrastructure.Enums.AccessStatus.Success:
                    ShareData.AccessStatus = Cashier.Infrastructure.Enums.AccessStatus.Success;
                    // On Success the mask is closed first, then the top bar is told to refresh its
                    // activation display.
                    _containerProvider.Resolve<NavManager>().CloseMask("MaskHost");
                    _containerProvider.Resolve<MainTopBarViewModel>().ActivationStatusChange();
                    break;
                case (int)Infrastructure.Enums.AccessStatus.Unuse:
                    ShareData.AccessStatus = Cashier.Infrastructure.Enums.AccessStatus.Unuse;
                    _containerProvider.Resolve<MainTopBarViewModel>().ActivationStatusChange();
                    
                    // The message box call comes before CloseMask, so the mask closes only once
                    // that call returns.
                    CyMessageBox.Show_SucessModel(Strings.OKCancelDialog1, Strings.OKCancelDialog2,Strings.Common_GotIt);
                    
                    _containerProvider.Resolve<NavManager>().CloseMask("MaskHost");
                    break;
                case (int)Infrastructure.Enums.AccessStatus.Reject:
                    ShareData.AccessStatus = Cashier.Infrastructure.Enums.AccessStatus.Reject;
                    _containerProvider.Resolve<MainTopBarViewModel>().ActivationStatusChange();
                    // Reject leaves the mask open, so the QR code stays on screen.
                    Toast.Show("您提交的入网资料已驳回");
                    break;
                default:
                    // Any other status is recorded as NotAccessed and leaves the mask open.
                    ShareData.AccessStatus = Cashier.Infrastructure.Enums.AccessStatus.NotAccessed;
                    Toast.Show("您未完成入网，请扫码查看审核状态");
                    break;
            }
            
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            _containerProvider.Resolve<NavManager>().CloseMask("MaskHost");
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            _containerProvider.Resolve<NavManager>().CloseMask("MaskHost");
        }

        /// <summary>
        /// Environment.TickCount of the previous OnNavigatedTo call. It starts at 0 and keeps its
        /// value between navigations because IsNavigationTarget returning true lets Prism reuse
        /// this instance.
        /// </summary>
        private int preTickCount;

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Without a stored URL, the image keeps whatever source it already had.
            if (!string.IsNullOrEmpty(ShareData.AccessQrCode))
            {
                this.image.Source = QrCoderHelper.GenerateQRCode(ShareData.AccessQrCode);
            }

            // Debounce: a navigation within 500 ms of the previous one skips the Unuse replay. For
            // example, a previous tick of 10000 and a current tick of 10300 give 300, so the
            // replay is skipped.
            if (Environment.TickCount - preTickCount > 500)
            {
                if (ShareData.AccessStatus == Cashier.Infrastructure.Enums.AccessStatus.Unuse)
                {
                    // The replay waits 100 ms on a pool thread, then marshals Show back onto the
                    // dispatcher at Render priority.
                    Task.Run(async () =>
                    {
                        await Task.Delay(100);
                        await Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                        {
                            Show((int)Cashier.Infrastructure.Enums.AccessStatus.Unuse);
                        }));
                    });
                }
              
            }

            // Updated on every call, including when the replay was skipped.
            preTickCount = Environment.TickCount;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this view instead of creating a new one.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
