/*
 * Lets the user check the merchant's network-access status from a masked dialog that shows an
 * access QR code. OK_Click queries the login service, stores the returned URL and status in
 * ShareData, and passes the numeric status to Show, which updates ShareData, the top bar and this
 * view. OnNavigatedTo reads the same ShareData fields to redraw the QR code and the prompt text,
 * so the result of an earlier query reappears whenever the view is shown again.
 */
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model.Login;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Service.Interface;
using Prism.Ioc;
using Prism.Regions;
using Cashier.Main.Mask;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Shared.Language.Strings;
using Cashier.Main.Assests;

namespace Cashier.Main.Views.Activation
{
    /// <summary>
    /// MerchantAccessQrcodeView.xaml 的交互逻辑
    /// </summary>
    public partial class MerchantAccessQrcodeView : UserControl, INavigationAware
    {
        private readonly ILoginService _loginService;
        private readonly NavManager _navManager;
        private readonly IContainerProvider _containerProvider;

        public MerchantAccessQrcodeView(IContainerProvider containerProvider, ILoginService loginService,NavManager navManager)
        {
            InitializeComponent();
            _containerProvider = containerProvider;
            _loginService = loginService;
            _navManager = navManager;
            // XAML bindings resolve against the view itself rather than a separate view model.
            DataContext = this;
        }

        /// <summary>
        /// Marking the click handled stops it from bubbling up to the elements above the grid.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Close and cancel both just close the mask hosted in "MaskHost" and leave the access
        /// state unchanged.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            _containerProvider.Resolve<NavManager>().CloseMask("MaskHost");
        }
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            _containerProvider.Resolve<NavManager>().CloseMask("MaskHost");
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            InvocationHelper.DispatchInUiThread(async () =>
            {
                var rsp = await _loginService.MerchantAccessQuery();
                // A null response, a failed one, or one with empty data only shows its message
                // (null when the response itself is null) and leaves ShareData untouched.
                if (rsp is null || !rsp.Success || string.IsNullOrEmpty(rsp.data))
                {
                    Toast.Show(rsp?.message, IconTypeEnum.Info);
                    return;
                }
                // The data field arrives as a string and is turned into the typed result here.
                rsp.ReturnData = rsp.data.ToObject<MerchantAccessResultData>();
                // Saved so that the next OnNavigatedTo can draw the QR code from it.
                ShareData.AccessQrCode = rsp.ReturnData.accessUrl;
                AccessHelper.UpdateLogionInfo(rsp.ReturnData);
                Show(rsp.ReturnData.accessStatus);
            });
        }
        /// <summary>
        /// Maps the server's status code: 1 and 2 close the dialog, 3 keeps it open for
        /// resubmission, and any other value, such as 0, is treated as not accessed.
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
                // Unlike code 1, a success also opens a confirmation box after the mask is closed.
                case 2:
                    ShareData.AccessStatus = AccessStatus.AccessSuccess;
                    _containerProvider.Resolve<NavManager>().CloseMask("MaskHost");
                    _containerProvider.Resolve<MainTopBarViewModel>().ActivationStatusChange();
                    CyMessageBox.Show_SucessModel(Strings.OKCancelDialog1, Strings.OKCancelDialog2, Strings.Common_GotIt);
                    break;
                case 3:
                    ShareData.AccessStatus = AccessStatus.Reject;
                    _containerProvider.Resolve<MainTopBarViewModel>().ActivationStatusChange();
                    // This text matches OnNavigatedTo, so the prompt reads the same whether it was
                    // set by a query or on navigation.
                    bdNotic.Visibility = System.Windows.Visibility.Visible;
                    txt.Text = "扫码重新提交入网资料";
                    break;
                default:
                    ShareData.AccessStatus = AccessStatus.NotAccess;
                    txt.Text = "提交资料，完成入网激活";
                    Toast.Show("您未完成入网请继续提交资料", IconTypeEnum.Info);
                    break;
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (!string.IsNullOrEmpty(ShareData.AccessQrCode))
            {
                // With no stored URL, the image keeps whatever source it already had.
                image.Source = QrCoderHelper.GenerateQRCode(ShareData.AccessQrCode);
            }
            if (ShareData.AccessStatus == AccessStatus.Reject)
            {
                bdNotic.Visibility = System.Windows.Visibility.Visible;
                txt.Text = "扫码重新提交入网资料";
            }
            else if (ShareData.AccessStatus == AccessStatus.NotAccess)
            {
                txt.Text = "提交资料，完成入网激活";
            }
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to the view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
