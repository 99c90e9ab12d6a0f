/*
 * Builds a member registration QR code when the view loads, from the configured registration URL
 * followed by the store code of the logged-in user, then binds the image and publishes it to the
 * secondary screen. On unload it publishes the same image with a false flag. The guide command
 * opens ScanQrCodeGuideView in MaskHost_NoClose.
 */
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Member.Main.ViewModels.RegisterLogin
{
    public class ScanQrCodeRegisterMemberViewModel : MemberBaseViewModel
    {
        private readonly IRegionManager _regionManager;

        private BitmapImage _qrCodeImage;
        public BitmapImage QRCodeImage
        {
            get { return _qrCodeImage; }
            set { SetProperty(ref _qrCodeImage, value); }
        }
        private DelegateCommand showScanQrCodeGuideCmd;
        private IEventAggregator _ea;
        public ICommand ShowScanQrCodeGuideCmd => showScanQrCodeGuideCmd ?? (showScanQrCodeGuideCmd =
            new DelegateCommand(OnShowScanQrCodeGuideMethod));

        public ScanQrCodeRegisterMemberViewModel(IRegionManager regionManager, IEventAggregator ea)
        {
            _regionManager = regionManager;
            _ea = ea;
        }

        public override void LoadCmdMthod()
        {
            // Global.UserInfo is cast to LoginConfirmResultData, so a login result of any other
            // type throws here.
            string url = ApplicationConfig.Register_Member_Url + ((LoginConfirmResultData)Global.UserInfo).user_info.storeCode;
            QRCodeImage = QrCoderHelper.GenerateQRCode(url);

            _ea.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.MemberReg, true, QRCodeImage));
        }

        public override void UnloadCmdMthod()
        {
            // Sends the same MemberReg message type with false so that the secondary screen can
            // stop showing the code.
            _ea.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.MemberReg, false, QRCodeImage));
        }

        private void OnShowScanQrCodeGuideMethod()
        {
            _regionManager.RequestNavigate("MaskHost_NoClose", "ScanQrCodeGuideView");
        }
    }
}
