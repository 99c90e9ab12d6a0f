/*
 * Member panel for the fresh-weight screens. It exposes its commands, member details and display
 * flags as dependency properties for the host to bind. The class holds no logic: each static field
 * registers a property under a string name, and each CLR property only reads or writes it through
 * GetValue and SetValue. Bindings set values through the dependency property system directly, so
 * any code added to a CLR setter would not run for bound values.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views.FreshWeight;

/// <summary>
/// MemberModule.xaml 的交互逻辑
/// </summary>
public partial class MemberModule : UserControl
{
    public MemberModule()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The three command properties have no metadata, so they stay null until the host supplies
    /// commands. Each registered name must match its CLR property so XAML bindings resolve.
    /// </summary>
    public static readonly DependencyProperty LoginCommandProperty =
        DependencyProperty.Register("LoginCommand", typeof(System.Windows.Input.ICommand), typeof(MemberModule));


    public static readonly DependencyProperty MemberDetailCommandProperty =
        DependencyProperty.Register("MemberDetailCommand", typeof(System.Windows.Input.ICommand), typeof(MemberModule));

    public static readonly DependencyProperty ExitCommandProperty =
        DependencyProperty.Register("ExitCommand", typeof(System.Windows.Input.ICommand), typeof(MemberModule));

    /// <summary>
    /// Defaults to an empty string rather than null.
    /// </summary>
    public static readonly DependencyProperty PhoneProperty =
        DependencyProperty.Register("Phone", typeof(string), typeof(MemberModule), new PropertyMetadata(""));

    /// <summary>
    /// Money is held as text with the default "0"; any number formatting is the setter's job.
    /// </summary>
    public static readonly DependencyProperty MemberMoneyProperty =
        DependencyProperty.Register("MemberMoney", typeof(string), typeof(MemberModule), new PropertyMetadata("0"));

    /// <summary>
    /// Unlike the money, the score is an int with the default 0.
    /// </summary>
    public static readonly DependencyProperty MemberScoreProperty =
       DependencyProperty.Register("MemberScore", typeof(int), typeof(MemberModule), new PropertyMetadata(0));

    /// <summary>
    /// Starts false; nothing in this class changes it, so the host must set it.
    /// </summary>
    public static readonly DependencyProperty IsLoginProperty =
        DependencyProperty.Register("IsLogin", typeof(bool), typeof(MemberModule),new PropertyMetadata(false));

    //登录的快捷键
    public static readonly DependencyProperty LoginShortcutKeyProperty =
        DependencyProperty.Register("LoginShortcutKey", typeof(string), typeof(MemberModule), new PropertyMetadata(""));

    //注册的快捷键
    public static readonly DependencyProperty RegisterShortcutKeyProperty =
        DependencyProperty.Register("RegisterShortcutKey", typeof(string), typeof(MemberModule), new PropertyMetadata(""));

    //控制登/注按钮的显示
    public static readonly DependencyProperty BtnLoginRegVisProperty =
        DependencyProperty.Register("BtnLoginRegVis", typeof(bool), typeof(MemberModule), new PropertyMetadata(true));

    //登录之后显示的图片的边距
    public static readonly DependencyProperty ImageMarginProperty =
        DependencyProperty.Register("ImageMargin", typeof(Thickness), typeof(MemberModule), new PropertyMetadata(new Thickness(5, 0, 14, 0)));
    /// <summary>
    /// Wrapper for code access only; XAML bindings read and write LoginCommandProperty directly.
    /// </summary>
    public System.Windows.Input.ICommand LoginCommand
    {
        get
        {
            return (System.Windows.Input.ICommand)GetValue(LoginCommandProperty);
        }
        set
        {
            SetValue(LoginCommandProperty, value);
        }
    }
    public System.Windows.Input.ICommand MemberDetailCommand
    {
        get
        {
            return (System.Windows.Input.ICommand)GetValue(MemberDetailCommandProperty);
        }
        set
        {
            SetValue(MemberDetailCommandProperty, value);
        }
    }

    public System.Windows.Input.ICommand ExitCommand
    {
        get
        {
            return (System.Windows.Input.ICommand)GetValue(ExitCommandProperty);
        }
        set
        {
            SetValue(ExitCommandProperty, value);
        }
    }

    /// <summary>
    /// The getter casts straight to string and returns the empty-string default until a value is
    /// set.
    /// </summary>
    public string Phone
    {
        get
        {
            return (string)GetValue(PhoneProperty);
        }
        set
        {
            SetValue(PhoneProperty, value);
        }
    }

    /// <summary>
    /// Returns "0" until a value is set, because of the registered default.
    /// </summary>
    public string MemberMoney
    {
        get
        {
            return (string)GetValue(MemberMoneyProperty);
        }
        set
        {
            SetValue(MemberMoneyProperty, value);
        }
    }
    /// <summary>
    /// The unboxing cast to int is always valid, since the property is registered as int.
    /// </summary>
    public int MemberScore
    {
        get
        {
            return (int)GetValue(MemberScoreProperty);
        }
        set
        {
            SetValue(MemberScoreProperty, value);
        }
    }

    /// <summary>
    /// The unboxing cast to bool is always valid, since the property is registered as bool with
    /// default false.
    /// </summary>
    public bool IsLogin
    {
        get
        {
            return (bool)GetValue(IsLoginProperty);
        }
        set
        {
            SetValue(IsLoginProperty, value);
        }
    }

    /// <summary>
    /// Defaults to an empty string, like the register key below.
    /// </summary>
    public string LoginShortcutKey
    {
        get { return (string)GetValue(LoginShortcutKeyProperty); }
        set { SetValue(LoginShortcutKeyProperty, value); }
    }

    public string RegisterShortcutKey
    {
        get { return (string)GetValue(RegisterShortcutKeyProperty); }
        set { SetValue(RegisterShortcutKeyProperty, value); }
    }

    /// <summary>
    /// Defaults to true from the registration; the host must set false explicitly to change it.
    /// </summary>
    public bool BtnLoginRegVis
    {
        get { return (bool)GetValue(BtnLoginRegVisProperty); }
        set { SetValue(BtnLoginRegVisProperty, value); }
    }

    /// <summary>
    /// Thickness is a struct, so the default of Thickness(5, 0, 14, 0) is a value that every
    /// instance gets as its own copy.
    /// </summary>
    public Thickness ImageMargin
    {
        get { return (Thickness)GetValue(ImageMarginProperty); }
        set
        {
            SetValue(ImageMarginProperty, value);
        }
    }
}
