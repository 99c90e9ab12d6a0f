/*
 * Code-behind for a toggle control that drives three commands. A click runs ToggleCommand with no
 * parameter and does not itself set IsOpen. Each change of IsOpen runs CheckedCmd with the new
 * boolean, then CheckedCmd2 with the control's DataContext, so the second command can tell which
 * bound item changed.
 */
using Prism.Commands;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UIPro.Controls;

public partial class PrintTemplateToggleButton : UserControl
{
    /// <summary>
    /// Has no metadata, so ToggleCommand stays null until bound, and clicks then do nothing.
    /// </summary>
    public static readonly DependencyProperty ToggleCommandProperty = DependencyProperty.Register(
    "ToggleCommand",                                       // 在xaml页面中绑定使用的属性名
    typeof(ICommand),                                   // 在属性上绑定相关属性的类型
    typeof(PrintTemplateToggleButton));                     // 属性定义所在的类

    public ICommand ToggleCommand
    {
        get { return (ICommand)GetValue(ToggleCommandProperty); }
        set { SetValue(ToggleCommandProperty, value); }
    }
    public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
        "IsOpen",                                       // 在xaml页面中绑定使用的属性名
        typeof(bool),                                   // 在属性上绑定相关属性的类型
        typeof(PrintTemplateToggleButton),                     // 属性定义所在的类
        new PropertyMetadata(default(bool), OnIsOpenChanged)    // PropertyMetadata：用于传入属性默认值，同时可以绑定属性更改时触发的事件
                                                                // OnIsOpenChanged：属性更改时触发的方法
    );
    /// <summary>
    /// 开关
    /// </summary>
    public bool IsOpen
    {
        get { return (bool)GetValue(IsOpenProperty); }
        set { SetValue(IsOpenProperty, value); }
    }

    public static readonly DependencyProperty CheckedCmdProperty = DependencyProperty.Register(
        "CheckedCmd",                                       // 在xaml页面中绑定使用的属性名
        typeof(DelegateCommand<object>),                                   // 在属性上绑定相关属性的类型
        typeof(PrintTemplateToggleButton),                     // 属性定义所在的类
        new PropertyMetadata(null)    // PropertyMetadata：用于传入属性默认值，同时可以绑定属性更改时触发的事件
    );

    public DelegateCommand<object> CheckedCmd
    {
        get { return (DelegateCommand<object>)GetValue(CheckedCmdProperty); }
        set { SetValue(CheckedCmdProperty, value); }
    }
    /// <summary>
    /// Receives the DataContext rather than the new value. The registered name used in bindings is
    /// "CheckedCmd2".
    /// </summary>
    public static readonly DependencyProperty CheckedCmdProperty2 = DependencyProperty.Register(
        "CheckedCmd2",                                       // 在xaml页面中绑定使用的属性名
        typeof(DelegateCommand<object>),                                   // 在属性上绑定相关属性的类型
        typeof(PrintTemplateToggleButton),                     // 属性定义所在的类
        new PropertyMetadata(null)    // PropertyMetadata：用于传入属性默认值，同时可以绑定属性更改时触发的事件
    );

    public DelegateCommand<object> CheckedCmd2
    {
        get { return (DelegateCommand<object>)GetValue(CheckedCmdProperty2); }
        set { SetValue(CheckedCmdProperty2, value); }
    }
    public PrintTemplateToggleButton()
    {
        InitializeComponent();
        // Aliased edge mode renders shape edges without anti-aliasing, keeping thin lines sharp.
        RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
    }

    private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is PrintTemplateToggleButton toggleButton)
        {
            // Runs before CheckedCmd2, and neither call checks CanExecute. WPF calls this only
            // when IsOpen actually changes value.
            toggleButton.CheckedCmd?.Execute((bool)e.NewValue);
            toggleButton.CheckedCmd2?.Execute(toggleButton.DataContext);
        }
    }

    private void ToggleButton_Click(object sender, RoutedEventArgs e)
    {
        // Passes null, so the command gets no state from this control.
        ToggleCommand?.Execute(null);
    }
}
