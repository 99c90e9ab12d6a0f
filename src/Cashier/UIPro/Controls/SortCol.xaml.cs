/*
 * A sortable column header. Clicking it executes Command with SortName as the parameter, and the
 * two arrow shapes Up and Down are recoloured from SortDirection. Changes to SortDirection,
 * ActiveBrush or InactiveBrush all run ChangeColor, which gives each arrow ActiveBrush or
 * InactiveBrush. TitleName and ContentForeground are only stored as dependency properties here.
 */
using Cashier.UIPro.Controls;
using HandyControl.Controls;
using Infrastructure.Enums;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace Cashier.UIPro.Controls;

/// <summary>
/// 排序列控件
/// </summary>
public partial class SortCol : UserControl
{
    #region Command property

    /// <summary>
    /// 排序命令
    /// </summary>
    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }
    /// <summary>
    /// The default is null, so clicking does nothing until a command is set.
    /// </summary>
    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.Register(
            "Command",
            typeof(ICommand),
            typeof(SortCol),
            new PropertyMetadata(default(ICommand)));
    #endregion

    #region ContentForeground property

    /// <summary>
    /// 文字颜色
    /// </summary>
    public Brush ContentForeground
    {
        get => (Brush)GetValue(ContentForegroundProperty);
        set => SetValue(ContentForegroundProperty, value);
    }
    public static readonly DependencyProperty ContentForegroundProperty =
        DependencyProperty.Register(
            "ContentForeground",
            typeof(Brush),
            typeof(SortCol),
            new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"))));
    #endregion

    #region SortDirection property
    public SortType SortDirection
    {
        get => (SortType)GetValue(SortDirectionProperty);
        set => SetValue(SortDirectionProperty, value);
    }

    /// <summary>
    /// Arrow colours are applied only from change callbacks, so until SortDirection or a brush
    /// changes, the arrows keep whatever Fill the XAML gives them.
    /// </summary>
    public static readonly DependencyProperty SortDirectionProperty =
        DependencyProperty.Register("SortDirection", typeof(SortType), typeof(SortCol),
            new PropertyMetadata(OnSortChanged));



    private static void OnSortChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is SortCol sortCol)
            sortCol.ChangeColor();
    }
    #endregion

    #region SortName property
    public string SortName
    {
        get => (string)GetValue(SortNameProperty);
        set => SetValue(SortNameProperty, value);
    }
    public static readonly DependencyProperty SortNameProperty =
        DependencyProperty.Register("SortName", typeof(string), typeof(SortCol));
    #endregion

    #region TitleName
    public string TitleName
    {
        get => (string)GetValue(TitleNameProperty);
        set => SetValue(TitleNameProperty, value);
    }
    public static readonly DependencyProperty TitleNameProperty =
        DependencyProperty.Register("TitleName", typeof(string), typeof(SortCol));
    #endregion

    #region ActiveBrush property

    /// <summary>
    /// 激活时箭头颜色
    /// </summary>
    public Brush ActiveBrush
    {
        get => (Brush)GetValue(ActiveBrushProperty);
        set => SetValue(ActiveBrushProperty, value);
    }

    /// <summary>
    /// The default brush in metadata is one instance shared by every SortCol that does not set its
    /// own.
    /// </summary>
    public static readonly DependencyProperty ActiveBrushProperty =
        DependencyProperty.Register(
            "ActiveBrush",
            typeof(Brush),
            typeof(SortCol),
            new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1677FF")), OnBrushChanged));
    #endregion

    #region InactiveBrush property

    /// <summary>
    /// 未激活箭头颜色
    /// </summary>
    public Brush InactiveBrush
    {
        get => (Brush)GetValue(InactiveBrushProperty);
        set => SetValue(InactiveBrushProperty, value);
    }

    public static readonly DependencyProperty InactiveBrushProperty =
        DependencyProperty.Register(
            "InactiveBrush",
            typeof(Brush),
            typeof(SortCol),
            new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#999999")), OnBrushChanged));
    #endregion

    /// <summary>
    /// Shared by both brush properties, so a new brush reaches the arrows at once.
    /// </summary>
    private static void OnBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is SortCol sortCol)
            sortCol.ChangeColor();
    }

    #region construction

    public SortCol()
    {
        InitializeComponent();

    }
    #endregion

    protected override void OnMouseDown(MouseButtonEventArgs e)
    {
        // Any mouse button triggers the command, CanExecute is not consulted, and the command runs
        // before base handling.
        Command?.Execute(SortName);
        base.OnMouseDown(e);
    }


    private void ChangeColor()
    {
        // Up and Down are set by InitializeComponent, so a change arriving before it has run is
        // ignored.
        if (Up == null || Down == null)
            return;

        // Default leaves both arrows inactive, Desc highlights Up, and any other value highlights
        // Down.
        if (SortDirection == SortType.Default)
        {
            Up.Fill = InactiveBrush;
            Down.Fill = InactiveBrush;
        }
        else if (SortDirection == SortType.Desc)
        {
            Up.Fill = ActiveBrush;
            Down.Fill = InactiveBrush;
        }
        else
        {
            Up.Fill = InactiveBrush;
            Down.Fill = ActiveBrush;
        }
    }

}
