/*
 * Runs the same access-status check as the QR-code dialog, but reports rejected and pending states
 * only through toasts. OK_Click queries the login service, stores the URL in ShareData and passes
 * the status to Show. OnNavigatedTo redraws the QR code from ShareData. When the stored status is
 * already AccessSuccess, it replays the success handling shortly afterwards. Navigations that
 * arrive within 500 ms of the previous one are skipped.
 */
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model.Login;
using Cashier.Main.Assests;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Prism.Ioc;
using Prism.Regions;
using Cashier.Main.Mask;
using Shared.Language.Strings;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Cashier.Main.Views.Activation
{
    /// <summary>
    /// MerchantAccessView.xaml 的交互逻辑
    /// </summary>
    public partial class MerchantAccessView : UserControl,INavigationAware
    {
        private readonly ILoginService _loginService;
        private readonly NavManager _navManager;
        private readonly IContainerProvider _containerProvider;
        public MerchantAccessView(IContainerProvider containerProvider, ILoginService loginService, NavManager navManager)
        {
            InitializeComponent();
            _containerProvider = containerProvider;
            _loginService = loginService;
            _navManager = navManager;
            // XAML bindings resolve against the view itself.
            DataContext = this;
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the click handled stops it from bubbling to the grid's ancestors.
            e.Handled = true;
        }


        private void OK_Click(object sender, RoutedEventArgs e)
        {
            InvocationHelper.DispatchInUiThread(async () =>
            {
                var rsp = await _loginService.MerchantAccessQuery();
                // A null, failed or empty-data response only shows its message as a toast and
                // changes no shared state.
                if (rsp is null || !rsp.Success || string.IsNullOrEmpty(rsp.data))
                {
                    Toast.Show(rsp?.message, IconTypeEnum.Info);
                    return;
                }
                rsp.ReturnData = rsp.data.ToObject<MerchantAccessResultData>();
                // Stored so that later navigations to either access view can draw this QR code.
                ShareData.AccessQrCode = rsp.ReturnData.accessUrl;
                AccessHelper.UpdateLogionInfo(rsp.ReturnData);
                Show(rsp.ReturnData.accessStatus);
            });
        }
        /// <summary>
        /// Codes 1 and 2 close the mask; code 3 and any other value keep the dialog open, set the
        /// status and show a toast.
        /// </summary>
        private void Show(int accessStatus)
        {
            switch (accessStatus)
            {
                case 1:
                    ShareData.AccessStatus = AccessStatus.Access;
                    _containerProvider.Resolve<NavManager>().CloseMask("MaskHost");
                    _containerProvider.Resolve<MainTopBarViewModel>().ActivationStatusChange();
                    break;
                case 2:
                    ShareData.AccessStatus = AccessStatus.AccessSuccess;
                    _containerProvider.Resolve<MainTopBarViewModel>().ActivationStatusChange();
                    // Here the confirmation box appears before the mask closes, the reverse of the
                    // order in the QR-code dialog.
                    CyMessageBox.Show_SucessModel(Strings.OKCancelDialog1, Strings.OKCancelDialog2, Strings.Common_GotIt);
                    _containerProvider.Resolve<NavManager>().CloseMask("MaskHost");
                    break;
                case 3:
                    ShareData.AccessStatus = AccessStatus.Reject;
                    _containerProvider.Resolve<MainTopBarViewModel>().ActivationStatusChange();
                    Toast.Show("您提交的入网资料已驳回", IconTypeEnum.Info);
                    break;
                default:
                    ShareData.AccessStatus = AccessStatus.NotAccess;
                    Toast.Show("您未完成入网请扫码查看审核状态", IconTypeEnum.Info);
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
        /// Holds the Environment.TickCount of the last OnNavigatedTo call and starts at 0.
        /// </summary>
        private int preTickCount;
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (!string.IsNullOrEmpty(ShareData.AccessQrCode))
            {
                image.Source = QrCoderHelper.GenerateQRCode(ShareData.AccessQrCode);
            }
            // With navigations at ticks 10000 and 10300 the difference is 300, which is not above
            // 500, so the second navigation does not replay the success dialog.
            if (Environment.TickCount - preTickCount > 500 && ShareData.AccessStatus == AccessStatus.AccessSuccess)
            {
                // The replay runs at least 100 ms after this method returns. BeginInvoke brings it
                // back to the UI thread at Render priority, because Show touches controls and
                // opens a modal box.
                Task.Run(async () =>
                {
                    await Task.Delay(100);
                    await this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                    {
                        Show((int)AccessStatus.AccessSuccess);
                    }));
                });
            }
            // This is updated on every navigation, whether or not a replay was scheduled, so quick
            // repeated navigations keep pushing the window forward.
            preTickCount = Environment.TickCount;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance, which keeps preTickCount across
            // navigations.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
