/*
 * Runs bound commands when a Control is loaded, unloaded or becomes visible, always passing the
 * behavior itself as the parameter and not checking CanExecute. The same class also defines an
 * attached IsCanUncheck property. When it is true, it marks MouseLeftButtonUp handled on the
 * element it is set on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Cashier.UIPro.Behavior;
#pragma warning disable CS8622 // 参数类型中引用类型的为Null性与目标委托不匹配(可能是由于为Null性特性)。
/// <summary>
/// 用户控件状态行为
/// </summary>
public class UserControlBehavior : Behavior<Control>


{
    #region Command
    public static readonly DependencyProperty ShownCommandProperty = DependencyProperty.Register(nameof(ShownCommand),
        typeof(ICommand),
        typeof(UserControlBehavior));

    ///<summary>
    /// 显示时执行的命令
    ///</summary>
    public ICommand ShownCommand
    {
        get => (ICommand)GetValue(ShownCommandProperty);
        set => SetValue(ShownCommandProperty, value);
    }

    public static readonly DependencyProperty LoadCommandProperty = DependencyProperty.Register(nameof(LoadCommand),
        typeof(ICommand),
        typeof(UserControlBehavior), new(default(ICommand)));

    ///<summary>
    /// 加载时执行的命令
    ///</summary>
    public ICommand LoadCommand
    {
        get => (ICommand)GetValue(LoadCommandProperty);
        set => SetValue(LoadCommandProperty, value);
    }

    public static readonly DependencyProperty UnLoadCommandProperty = DependencyProperty.Register(nameof(UnLoadCommand),
        typeof(ICommand),
        typeof(UserControlBehavior), new(default(ICommand)));

    ///<summary>
    /// 卸载时执行的命令
    ///</summary>
    public ICommand UnLoadCommand
    {
        get => (ICommand)GetValue(UnLoadCommandProperty);
        set => SetValue(UnLoadCommandProperty, value);
    }
    #endregion

    public UserControlBehavior()
    {

    }

	#region Func:OnAttached 将行为连接到关联对象 protected override void OnAttached()
	protected override void OnAttached()
	{
		// Subscribes to visibility as well as Loaded and Unloaded, so ShownCommand runs on every
		// show, not only the first.
		this.AssociatedObject.IsVisibleChanged += AssociatedObject_IsVisibleChanged;
		this.AssociatedObject.Loaded += AssociatedObject_Loaded;
		this.AssociatedObject.Unloaded += AssociatedObject_Unloaded;
		base.OnAttached( );
	}
	#endregion

	#region Func:AssociatedObject_IsVisibleChanged 显示状态改变 private void AssociatedObject_IsVisibleChanged( object sender, DependencyPropertyChangedEventArgs e )
	private void AssociatedObject_IsVisibleChanged( object sender, DependencyPropertyChangedEventArgs e )
	{
		// This runs on each change to visible, including the first show. A change to hidden runs
		// nothing.
		if ((bool)e.NewValue)
		{
			if (ShownCommand != null)
			{
				// The parameter is the behavior itself, not the control. The command must reach
				// the control through AssociatedObject.
				ShownCommand.Execute(this);
			}
		}
	}
	#endregion

	#region Func:OnDetaching 断开行为与其关联对象之间的连接
	protected override void OnDetaching( )
	{
		this.AssociatedObject.Loaded -= AssociatedObject_Loaded;
		this.AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
	}
	#endregion

	#region Func:AssociatedObject_Loaded 加载 private void AssociatedObject_Loaded( object sender, RoutedEventArgs e )
	private void AssociatedObject_Loaded( object sender, RoutedEventArgs e )
	{
		if (LoadCommand == null)
			return;
		// Loaded can fire more than once if the control leaves the visual tree and comes back, so
		// LoadCommand may run several times.
		LoadCommand.Execute(this);
	}
	#endregion

	#region Func:AssociatedObject_Unloaded 卸载 private void AssociatedObject_Unloaded( object sender, RoutedEventArgs e )
	private void AssociatedObject_Unloaded( object sender, RoutedEventArgs e )
	{
		if (UnLoadCommand == null)
			return;
		UnLoadCommand.Execute(this);
	}
	#endregion

	/// <summary>
	/// Because the callback fires only when the value changes, setting true twice does not
	/// subscribe the handler twice.
	/// </summary>
	public static readonly DependencyProperty IsCanUncheckProperty = DependencyProperty.RegisterAttached("IsCanUncheck", typeof(bool), typeof(UserControlBehavior), new UIPropertyMetadata(false, OnIsCanUncheckChanged));

	public static bool GetIsCanUncheck(FrameworkElement item)
	{
		return (bool)item.GetValue(IsCanUncheckProperty);
	}

	/// <summary>
	/// 设置RadioButton是否可以取消click状态
	/// <para>将RadioButton或ToggleButto设置GroupName，然后设置此属性即可</para>
	/// </summary>
	/// <param name="item"></param>
	/// <param name="value"></param>
	public static void SetIsCanUncheck(FrameworkElement item, bool value)
	{
		item.SetValue(IsCanUncheckProperty, value);
	}

	private static void OnIsCanUncheckChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		FrameworkElement _this = (FrameworkElement)d;
		if ((bool)e.NewValue)
		{
			// The handler is static, so no behavior instance is needed. It is added to the element
			// on which the attached property is set.
			_this.MouseLeftButtonUp += Contorl_MouseRightButtonUp;
		}
		else
		{
			_this.MouseLeftButtonUp -= Contorl_MouseRightButtonUp;
		}
	}

	private static void Contorl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
	{
		// Marking the left button up as handled stops it from reaching later handlers on the
		// routed path of this element.
		e.Handled = true;
	}
}
#pragma warning restore CS8622
