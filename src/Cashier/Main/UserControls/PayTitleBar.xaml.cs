/*
 * Title bar for the checkout pages, with no behaviour of its own beyond loading its XAML. Each
 * setting is a dependency property with a plain wrapper, so hosts configure it through bindings or
 * attribute values and its markup reads them back. Command is only stored here; nothing in this
 * class executes it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Cashier.Main.UserControls
{
    /// <summary>
    /// 收银台标题
    /// </summary>
    public partial class PayTitleBar : UserControl
    {
        /// <summary>
        /// 标题
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
           nameof(Title),
           typeof(string),
           typeof(PayTitleBar),
           new PropertyMetadata(string.Empty));

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public string Title
        {
            // Like each wrapper in this class, this only forwards to GetValue and SetValue; WPF
            // bindings set the property directly, so extra logic placed here would be bypassed.
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        //操作对象  
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
           nameof(Command),
           typeof(ICommand), typeof(PayTitleBar), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to null; any ICommand can be supplied, and this class neither checks nor runs
        /// it.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// 关闭权限
        /// </summary>
        public static readonly DependencyProperty CloseVisProperty = DependencyProperty.Register(
            nameof(CloseVis),
            typeof(bool),
            typeof(PayTitleBar),
            new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true, so the close option is on unless a host turns it off; the value is a
        /// bool, not a Visibility.
        /// </summary>
        public bool CloseVis
        {
            get { return (bool)GetValue(CloseVisProperty); }
            set { SetValue(CloseVisProperty, value); }
        }

        /// <summary>
        /// 合并支付
        /// </summary>
        public static readonly DependencyProperty MergePayTitleVisProperty = DependencyProperty.Register(
            nameof(MergePayTitleVis),
            typeof(bool),
            typeof(PayTitleBar),
            new PropertyMetadata(false));
        /// <summary>
        /// Defaults to false, so the merged-payment display is off unless a host turns it on.
        /// </summary>
        public bool MergePayTitleVis
        {
            get { return (bool)GetValue(MergePayTitleVisProperty); }
            set { SetValue(MergePayTitleVisProperty, value); }
        }

        /// <summary>
        /// 合并总价
        /// </summary>
        public static readonly DependencyProperty MergeAmountReceivableProperty = DependencyProperty.Register(
            nameof(MergeAmountReceivable),
            typeof(string),
            typeof(PayTitleBar),
            new PropertyMetadata(""));
        /// <summary>
        /// Carried as a string, so the host passes the amount already formatted; it defaults to
        /// empty.
        /// </summary>
        public string MergeAmountReceivable
        {
            get { return (string)GetValue(MergeAmountReceivableProperty); }
            set { SetValue(MergeAmountReceivableProperty, value); }
        }

        /// <summary>
        /// 返回按钮
        /// </summary>
        public static readonly DependencyProperty BtnHeightProperty = DependencyProperty.Register(
            nameof(BtnHeight),
            typeof(double),
            typeof(PayTitleBar),
            new PropertyMetadata(48d));

        /// <summary>
        /// The default height is 48 device-independent units, the unit WPF uses for sizes.
        /// </summary>
        public double BtnHeight
        {
            get { return (double)GetValue(BtnHeightProperty); }
            set { SetValue(BtnHeightProperty, value); }
        }

        /// <summary>
        /// 标题居中方式
        /// </summary>
        public static readonly DependencyProperty TitleVerticalAlignmentProperty = DependencyProperty.Register(
            nameof(TitleVerticalAlignment),
            typeof(VerticalAlignment),
            typeof(PayTitleBar),
            new PropertyMetadata(VerticalAlignment.Center));

        public VerticalAlignment TitleVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(TitleVerticalAlignmentProperty); }
            set { SetValue(TitleVerticalAlignmentProperty, value); }
        }

        /// <summary>
        /// InitializeComponent loads the XAML and connects its named elements; the dependency
        /// property defaults come from type metadata and hold even before it runs.
        /// </summary>
        public PayTitleBar()
        {
            InitializeComponent();
        }
    }
}
