/*
 * Initializes the NFC reader through a container-resolved NfcCasher in two ways. LoadNFC shows a
 * loading dialog that displays progress and closes when the initialization callback fires.
 * LoginLoadNFC runs silently and stores the outcome in the global sale configuration. Both show an
 * error toast when initialization reports failure.
 */
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Invocation;
using Cashier.Service.NFC;
using Cashier.UI.Controls;
using Cashier.UIPro.Prompt;
using Prism.Ioc;

namespace Cashier.Main.ViewModels.NFC
{
    public class NFCHandle
    {
        public readonly IContainerProvider _containerProvider;
        public NFCHandle(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;
        }

        public bool LoadNFC()
        {
            LoadingWindow loadingWindow = null;
            // The window is created on the UI thread, and later callbacks also dispatch back to it
            // before touching the window.
            InvocationHelper.DispatchInUiThread(() =>
            {
                loadingWindow = new LoadingWindow()
                {
                    Tip = "加载中"
                };

            });
            NfcCasher nfcCasher = _containerProvider.Resolve<NfcCasher>();
            bool isLoaded = false;
            // Set by the completion callback once it has closed the window, so the dialog is not
            // shown again after that.
            bool closed = false;
            nfcCasher.InitializeNfcAsync((isSuccess, message) =>
            {
                if (!isSuccess)
                {
                    Toast.Show(message, IconTypeEnum.Error);
                }
                isLoaded = isSuccess;
                InvocationHelper.DispatchInUiThread(() =>
                {
                    closed = true;
                    loadingWindow.Close();
                });
            },
            (posses) =>
            {
                // Progress callback: each reported value replaces the tip text on the UI thread.
                InvocationHelper.DispatchInUiThread(() =>
                {
                    loadingWindow.Tip = posses.ToString();
                });
            });
            InvocationHelper.DispatchInUiThread(() =>
            {
                // Skips showing the dialog when initialization already finished and closed the
                // window.
                if (!closed)
                {
                    loadingWindow.ShowDialogTopmost();
                }
            });
            // Returns whatever the completion callback stored; it stays false if that callback has
            // not run or reported failure.
            return isLoaded;
        }


        public void LoginLoadNFC()
        {
            NfcCasher nfcCasher = _containerProvider.Resolve<NfcCasher>();
            nfcCasher.InitializeNfcAsync((isSuccess, message) =>
            {
                if (!isSuccess)
                {
                    Toast.Show(message, IconTypeEnum.Error);
                }
                // A failure sets IsNFC to false, so the flag follows the latest initialization
                // result.
                GlobalObject.SaleConfig.IsNFC = isSuccess;
            },
            (posses) =>
            {
            });
        }
    }
}
