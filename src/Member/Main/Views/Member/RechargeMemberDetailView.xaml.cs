/*
 * Code-behind for a user control defined wholly in XAML; its constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Member.Main.Views.Member
{
    /// <summary>
    /// RechargeMemberDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class RechargeMemberDetailView : UserControl
    {
        public RechargeMemberDetailView()
        {
            InitializeComponent();
        }
    }
}
