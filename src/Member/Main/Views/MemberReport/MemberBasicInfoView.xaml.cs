/*
 * Loads the control's XAML and nothing more; its layout and bindings are all declared in markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Member.Main.Views.MemberReport;

/// <summary>
/// MemberBasicInfoView.xaml 的交互逻辑
/// </summary>
public partial class MemberBasicInfoView : UserControl
{
    public MemberBasicInfoView()
    {
        InitializeComponent();
    }
}
