/*
 * Code-behind that only builds the control's XAML content and adds no behaviour.
 */
using System.Windows.Controls;

namespace Member.Main.Views.MemberReport
{
    public partial class MemberScoreInfoView : UserControl
    {
        public MemberScoreInfoView()
        {
            InitializeComponent();
        }
    }
}
