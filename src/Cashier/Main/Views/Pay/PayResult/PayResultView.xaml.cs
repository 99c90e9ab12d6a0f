/*
 * Code-behind for a user control whose constructor only loads its XAML markup, with no handlers or
 * state here.
 */
using Cashier.Common.Enums;
using Cashier.Model.Enums;
using System.Windows.Controls;

namespace Cashier.Main.Views.Pay.PayResult
{
    /// <summary>
    /// PayResultView.xaml 的交互逻辑
    /// </summary>
    public partial class PayResultView : UserControl
    {


        public PayResultView()
        {
            InitializeComponent();

        }
    }
}
