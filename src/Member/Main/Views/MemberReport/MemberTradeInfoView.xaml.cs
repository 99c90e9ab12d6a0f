/*
 * Code-behind that only builds this control's XAML content, with no extra behaviour.
 */
using System.Windows.Controls;

namespace Member.Main.Views.MemberReport
{
    public partial class MemberTradeInfoView : UserControl
    {
        public MemberTradeInfoView()
        {
            InitializeComponent();
        }
    }
}
