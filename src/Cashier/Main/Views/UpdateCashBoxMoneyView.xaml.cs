/*
 * A dialog for editing the shift's cash-box float (imprest). On load it resolves ShiftService and
 * puts focus in the text box with its text selected. OK parses the text, writes the amount to the
 * current shift log, saves it through the service and closes the dialog.
 */
using Cashier.Interfaces;
using Cashier.Main.ViewModels;
using Cashier.Service.Shift;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// UpdateCashBoxMoneyView.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateCashBoxMoneyView : Cashier.UI.Controls.XWindow
    {
        private ShiftService _shiftService;
        public Action Action { get; set; }

        public UpdateCashBoxMoneyView()
        {
            InitializeComponent();
            Loaded += UpdateCashBoxMoneyView_Loaded;
        }

        private void UpdateCashBoxMoneyView_Loaded(object sender, RoutedEventArgs e)
        {
            _shiftService = Infrastructure.GlobalContainer.Resolve<ShiftService>();
            try
            {
                // A failure to activate the window is swallowed, and the focus step below still
                // runs.
                Activate();
            }
            catch { }
            // The focus step is queued at Input priority so it runs after loading finishes;
            // SelectAll lets typing replace the amount shown.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    txt.Focus();
                    Keyboard.Focus(txt);
                    FocusManager.SetFocusedElement(this, txt);
                    txt.SelectAll();
                }
                catch { }

            }), System.Windows.Threading.DispatcherPriority.Input);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Action?.Invoke();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // When the text doesn't parse, imprest stays 0 and 0 is stored. _shiftService is set
            // only in Loaded, so this handler relies on the window having loaded first.
            decimal.TryParse(txt.Text.Trim(), out decimal imprest);
            ShiftViewModel.PosShiftLog.Imprest = imprest;
            _shiftService.UpdateImprest(ShiftViewModel.PosShiftLog, imprest);

            this.Close();
        }
    }
}
