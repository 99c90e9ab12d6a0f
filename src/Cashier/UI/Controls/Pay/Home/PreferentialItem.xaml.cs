/*
 * Code-behind for a user control that shows one discount line. It exposes its content (coupon
 * code, activity number, title, amount) and display switches (font sizes, visibility and style
 * flags) as dependency properties so the markup can bind to them. The constructor only loads the
 * markup. Every property is a plain wrapper over GetValue/SetValue with no change callback, so
 * setting one affects only what the markup binds to it. Defaults are fixed at registration:
 * HasCoupon, IsCancel and ActivitySwitch start true, while IsWholeSale, ActivityVis, IsRedMoney
 * and IsShowLine start false.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UI.Controls.Pay.Home
{
    /// <summary>
    /// PreferentialItem.xaml 的交互逻辑
    /// </summary>
    public partial class PreferentialItem : UserControl
    {
        public PreferentialItem()
        {
            // Builds the element tree from the markup; the bindings in it resolve against the
            // dependency properties below.
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to true, so a new item reports a coupon until a caller sets false.
        /// </summary>
        public static readonly DependencyProperty HasCouponProperty =
            DependencyProperty.Register("HasCoupon", typeof(bool), typeof(PreferentialItem), new PropertyMetadata(true));

        public bool HasCoupon
        {
            get { return (bool)GetValue(HasCouponProperty); }
            set { SetValue(HasCouponProperty, value); }
        }


        /// <summary>
        /// The d suffix makes 999 a double to match the registered type; a plain int default would
        /// make registration throw.
        /// </summary>
        public static readonly DependencyProperty TitleMaxWidthProperty =
            DependencyProperty.Register("TitleMaxWidth", typeof(double), typeof(PreferentialItem), new PropertyMetadata(999d));

        public double TitleMaxWidth
        {
            get { return (double)GetValue(TitleMaxWidthProperty); }
            set { SetValue(TitleMaxWidthProperty, value); }
        }



        /// <summary> 券码 </summary>
        public static readonly DependencyProperty CouponCodeProperty =
            DependencyProperty.Register("CouponCode", typeof(string), typeof(PreferentialItem), new PropertyMetadata(""));

        /// <summary> 券码 </summary>
        public string CouponCode
        {
            // The registered default is an empty string, so an unset item returns "" here rather
            // than null.
            get { return (string)GetValue(CouponCodeProperty); }
            set { SetValue(CouponCodeProperty, value); }
        }

        /// <summary>
        /// ActivitieNo below is the CLR wrapper for this property, which is registered under the
        /// name MyProperty.
        /// </summary>
        public static readonly DependencyProperty MyPropertyProperty =
            DependencyProperty.Register("MyProperty", typeof(string), typeof(PreferentialItem), new PropertyMetadata(""));

        public string ActivitieNo
        {
            get { return (string)GetValue(MyPropertyProperty); }
            set { SetValue(MyPropertyProperty, value); }
        }


        /// <summary> 优惠信息 </summary>
        public static readonly DependencyProperty TitleProperty =
         DependencyProperty.Register("Title", typeof(string), typeof(PreferentialItem), new PropertyMetadata(""));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary> 优惠 </summary>
        public static readonly DependencyProperty MoneyProperty =
                   DependencyProperty.Register("Money", typeof(decimal), typeof(PreferentialItem), new PropertyMetadata(0m));

        /// <summary>
        /// The backing default is 0m because metadata defaults must be exactly decimal; a plain 0
        /// would be an int and would make registration throw.
        /// </summary>
        public decimal Money
        {
            get { return (decimal)GetValue(MoneyProperty); }
            set { SetValue(MoneyProperty, value); }
        }


        public static readonly DependencyProperty IsWholeSaleProperty =
         DependencyProperty.Register("IsWholeSale", typeof(bool), typeof(PreferentialItem), new PropertyMetadata(false));

        public bool IsWholeSale
        {
            get { return (bool)GetValue(IsWholeSaleProperty); }
            set { SetValue(IsWholeSaleProperty, value); }
        }

        public static readonly DependencyProperty IsCancelProperty =
            DependencyProperty.Register("IsCancel", typeof(bool), typeof(PreferentialItem), new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true, like HasCoupon and ActivitySwitch.
        /// </summary>
        public bool IsCancel
        {
            get { return (bool)GetValue(IsCancelProperty); }
            set { SetValue(IsCancelProperty, value); }
        }


        public static readonly DependencyProperty ActivityVisProperty =
            DependencyProperty.Register("ActivityVis", typeof(bool), typeof(PreferentialItem), new PropertyMetadata(false));

        public bool ActivityVis
        {
            get { return (bool)GetValue(ActivityVisProperty); }
            set { SetValue(ActivityVisProperty, value); }
        }

        public static readonly DependencyProperty ActivitySwitchProperty =
        DependencyProperty.Register("ActivitySwitch", typeof(bool), typeof(PreferentialItem), new PropertyMetadata(true));

        public bool ActivitySwitch
        {
            get { return (bool)GetValue(ActivitySwitchProperty); }
            set { SetValue(ActivitySwitchProperty, value); }
        }


        public static readonly DependencyProperty TextFontSizeProperty =
         DependencyProperty.Register("TextFontSize", typeof(double), typeof(PreferentialItem), new PropertyMetadata(16d));

        /// <summary>
        /// Both font sizes default to 16 and are independent, so changing one leaves the other as
        /// it is.
        /// </summary>
        public double TextFontSize
        {
            get { return (double)GetValue(TextFontSizeProperty); }
            set { SetValue(TextFontSizeProperty, value); }
        }


        public static readonly DependencyProperty ButtonFontSizeProperty =
         DependencyProperty.Register("ButtonFontSize", typeof(double), typeof(PreferentialItem), new PropertyMetadata(16d));

        public double ButtonFontSize
        {
            get { return (double)GetValue(ButtonFontSizeProperty); }
            set { SetValue(ButtonFontSizeProperty, value); }
        }

        public static readonly DependencyProperty IsRedMoneyProperty =
            DependencyProperty.Register("IsRedMoney", typeof(bool), typeof(PreferentialItem), new PropertyMetadata(false));

        public bool IsRedMoney
        {
            get { return (bool)GetValue(IsRedMoneyProperty); }
            set { SetValue(IsRedMoneyProperty, value); }
        }


        public static readonly DependencyProperty IsShowLineProperty =
             DependencyProperty.Register("IsShowLine", typeof(bool), typeof(PreferentialItem), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false, so the line stays off unless a caller turns it on.
        /// </summary>
        public bool IsShowLine
        {
            get { return (bool)GetValue(IsShowLineProperty); }
            set { SetValue(IsShowLineProperty, value); }
        }
    }
}
