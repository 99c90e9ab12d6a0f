/*
 * Gives an SMS panel dependency properties so a host view can bind five values: whether to send an
 * SMS, the remaining SMS count, the colour of that count, whether a buy option shows, and the
 * command that buy runs. The code-behind only registers these properties, wraps them and loads the
 * XAML in the constructor, so every value comes from bindings or from the registered defaults.
 */
namespace Member.Main.UserControls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// MemberSmsInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class MemberSmsInfoView : UserControl
    {
        /// <summary>
        /// 是否发送短信
        /// </summary>
        public static readonly DependencyProperty IsSendSmsProperty =
        DependencyProperty.Register("IsSendSms", typeof(bool), typeof(MemberSmsInfoView));

        /// <summary>
        /// CLR wrapper over IsSendSmsProperty, which is registered without metadata, so its default
        /// is false.
        /// </summary>
        public bool IsSendSms
        {
            get { return (bool)GetValue(IsSendSmsProperty); }
            set { SetValue(IsSendSmsProperty, value); }
        }
        /// <summary>
        /// 短信余量
        /// </summary>
        public static readonly DependencyProperty SmsCountProperty =
                DependencyProperty.Register("SmsCount", typeof(int), typeof(MemberSmsInfoView), new PropertyMetadata(0));

        /// <summary>
        /// Reads 0 through the PropertyMetadata above until a binding or setter supplies a count.
        /// </summary>
        public int SmsCount
        {
            get { return (int)GetValue(SmsCountProperty); }
            set { SetValue(SmsCountProperty, value); }
        }
        /// <summary>
        /// 短信余量字体颜色
        /// </summary>
        private static SolidColorBrush SmsNumForBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"));
        /// <summary>
        /// Registered with RegisterAttached but read and written through the instance wrapper
        /// below; its default is the one static brush above, so every instance starts with that
        /// same brush object.
        /// </summary>
        public static readonly DependencyProperty SmsNumForegroundProperty =
                    DependencyProperty.RegisterAttached("SmsNumForeground", typeof(Brush), typeof(MemberSmsInfoView), new PropertyMetadata(SmsNumForBrush));

        public System.Windows.Media.Brush SmsNumForeground
        {
            get { return (System.Windows.Media.Brush)GetValue(SmsNumForegroundProperty); }
            set { SetValue(SmsNumForegroundProperty, value); }
        }

        /// <summary>
        /// 是否显示购买
        /// </summary>
        public static readonly DependencyProperty BuyFlagProperty =
                  DependencyProperty.Register("BuyFlag", typeof(bool), typeof(MemberSmsInfoView), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false, so the buy option stays off unless the host sets it.
        /// </summary>
        public bool BuyFlag
        {
            get { return (bool)GetValue(BuyFlagProperty); }
            set { SetValue(BuyFlagProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so it stays null until the host binds a command.
        /// </summary>
        public static readonly DependencyProperty BuyCommandProperty =
            DependencyProperty.Register("BuyCommand", typeof(ICommand), typeof(MemberSmsInfoView));

        public ICommand BuyCommand
        {
            get { return (ICommand)GetValue(BuyCommandProperty); }
            set { SetValue(BuyCommandProperty, value); }
        }

        public MemberSmsInfoView()
        {
            InitializeComponent();
        }
    }
}
