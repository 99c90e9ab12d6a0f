/*
 * Dialog window that exposes ClassicalTitle, ClassicalText, ClassicalName and a region manager as
 * dependency properties, and returns the user's choice through DialogResult. ClassicalText is
 * capped at ten characters by its change callback. Closing the window detaches the region manager
 * from KeyboardRegionHost.
 */
using Cashier.UI.Controls;
using Prism.Regions;
using System.Windows;

namespace Cashier.Main.Views
{
    /// <summary>
    /// ClassicalUpdateView.xaml 的交互逻辑
    /// </summary>
    public partial class ClassicalUpdateView : XWindow
    {
        /// <summary>
        /// Registered under the name TRegionManager, so bindings refer to it by that name rather
        /// than by this field's name.
        /// </summary>
        public static readonly DependencyProperty IRegionManagerProperty =
            DependencyProperty.Register("TRegionManager", typeof(IRegionManager), typeof(ClassicalUpdateView));
        public IRegionManager TRegionManager
        {
            get { return (IRegionManager)GetValue(IRegionManagerProperty); }
            set { SetValue(IRegionManagerProperty, value); }
        }
        
        public ClassicalUpdateView()
        {
            InitializeComponent();
            this.Closed += ClassicalUpdateView_Closed;
        }
        
        /// <summary>
        /// 窗口关闭时断开区域管理器连接，释放资源
        /// </summary>
        private void ClassicalUpdateView_Closed(object sender, System.EventArgs e)
        {
            RegionManager.SetRegionManager(KeyboardRegionHost, null);
        }

        public static readonly DependencyProperty ClassicalTitleProperty =
            DependencyProperty.Register("ClassicalTitle", typeof(string), typeof(ClassicalUpdateView));
        public string ClassicalTitle
        {
            get { return (string)GetValue(ClassicalTitleProperty); }
            set { SetValue(ClassicalTitleProperty, value); }
        }

        public static readonly DependencyProperty ClassicalTextProperty =
            DependencyProperty.Register("ClassicalText", typeof(string), typeof(ClassicalUpdateView), new PropertyMetadata(OnClassicalChanged));
        /// <summary>
        /// Setting ClassicalText inside its own callback runs this method again, but the second
        /// pass sees ten characters and stops: "ABCDEFGHIJKL" becomes "ABCDEFGHIJ". Null and
        /// strings of ten or fewer characters are left as they are.
        /// </summary>
        private static void OnClassicalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ClassicalUpdateView classicalUpdateView = (ClassicalUpdateView)d;
            if (classicalUpdateView.ClassicalText != null && classicalUpdateView.ClassicalText.Length > 10)
            {
                classicalUpdateView.ClassicalText = classicalUpdateView.ClassicalText.Substring(0, 10);
            }
        }
        public string ClassicalText
        {
            get { return (string)GetValue(ClassicalTextProperty); }
            set { SetValue(ClassicalTextProperty, value); }
        }

        public static readonly DependencyProperty ClassicalNameProperty =
            DependencyProperty.Register("ClassicalName", typeof(string), typeof(ClassicalUpdateView));
        public string ClassicalName
        {
            get { return (string)GetValue(ClassicalNameProperty); }
            set { SetValue(ClassicalNameProperty, value); }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // When the window is shown with ShowDialog, assigning DialogResult closes it.
            // ShowDialog then returns false here, or true from Button_Click_1.
            this.DialogResult = false;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
