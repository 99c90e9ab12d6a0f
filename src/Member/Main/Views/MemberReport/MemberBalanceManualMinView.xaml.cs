using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Member.Main.ViewModels.MemberReport;

namespace Member.Main.Views.MemberReport;

/// <summary>
/// MemberBalanceManualMinView.xaml 的交互逻辑
/// </summary>
public partial class MemberBalanceManualMinView : UserControl
{
    public MemberBalanceManualMinView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The XAML names these three handlers, so they must exist for the generated
    /// InitializeComponent code to compile.
    /// </summary>
    private void MyPasswordBox_PreviewCanExecute(object sender, CanExecuteRoutedEventArgs e) { }


    private void confirmPswBox_GotFocus(object sender, RoutedEventArgs e)
    {
    }

    private void confirmPswBox_LostFocus(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// The password box offers no bindable password, so the typed text is handed to the view
    /// model here.
    /// </summary>
    private void confirmPswBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
        if (DataContext is MemberBalanceManualMinViewModel vm)
        {
            vm.Password = confirmPswBox.Password;
        }
    }
}
