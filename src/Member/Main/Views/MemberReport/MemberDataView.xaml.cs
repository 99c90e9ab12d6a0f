/*
 * Code-behind whose only work is loading the control's XAML markup.
 */
using System.Windows.Controls;

namespace Member.Main.Views.MemberReport;

/// <summary>
/// MemberDataView.xaml 的交互逻辑
/// </summary>
public partial class MemberDataView : UserControl
{
    public MemberDataView()
    {
        InitializeComponent();
    }
}
