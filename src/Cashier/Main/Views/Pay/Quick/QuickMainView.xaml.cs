/*
 * Code-behind for a payment-mode picker made of radio buttons next to a text box, which gets focus
 * back after every click or press. While offline, the preview mouse-down handler stops WeChat Pay,
 * AliPay and UnionAllinPass modes from being selected and shows a warning toast. Left presses on
 * the grid are marked handled so they stop bubbling.
 */
using Cashier.Common.Global;
using Cashier.Model.Enums;
using Cashier.Model.Pay;
using Cashier.UI.Controls;
using Cashier.UIPro.Prompt;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Cashier.Common.Share.Consts;

namespace Cashier.Main.Views.Pay.Quick
{
    /// <summary>
    /// QuickMainView.xaml 的交互逻辑
    /// </summary>
    public partial class QuickMainView : UserControl
    {
        public QuickMainView()
        {
            InitializeComponent();
        }

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            this.textbox.Focus();
        }



        private void PART_Btn_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.textbox.Focus();

            // When online, every mode may be chosen, so nothing further is checked.
            if (GlobalData.Instance.IsOnline) return;

            if (sender is RadioButton btn)
            {
                // A mode that is already checked is left alone, so pressing it again shows no
                // warning.
                if (btn.IsChecked != null && btn.IsChecked.Value == true) return;

                var queryParam = btn.CommandParameter as MiveDorPosPayMode;

                if (queryParam != null)
                {
                    if (queryParam.MiveDorPayType == MiveDorPaymentMethod.WeChatPay || queryParam.MiveDorPayType == MiveDorPaymentMethod.AliPay || queryParam.MiveDorPayType == MiveDorPaymentMethod.UnionAllinPass)
                    {
                        Toast.Show(string.Format(OfflineBanPayType, queryParam.Pmname), IconTypeEnum.Warning);

                        // Handling the preview event stops the press before the radio button
                        // checks itself, so the blocked mode stays unselected.
                        e.Handled = true;

                        return;
                    }
                }
            }
        }




        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
