/*
 * Code-behind for the printer fix view: once loaded, it starts the rotation storyboard if the
 * view's resources hold one, and it stops left mouse presses on its grid from bubbling up.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Printer.Main.Views
{
    /// <summary>
    /// FixPrinterView.xaml 的交互逻辑
    /// </summary>
    public partial class FixPrinterView : UserControl
    {
        public FixPrinterView()
        {
            InitializeComponent();
            this.Loaded += FixPrinterView_Loaded;
        }

        private void FixPrinterView_Loaded(object sender, RoutedEventArgs e)
        {
            // 触发顺时针旋转动画
            if (this.Resources.Contains("rotateStoryboard"))
            {
                var storyboard = (System.Windows.Media.Animation.Storyboard)this.Resources["rotateStoryboard"];
                storyboard.Begin(this);
            }

            // Unsubscribing means the animation starts only on the first Loaded, even if the view
            // is loaded again.
            this.Loaded -= FixPrinterView_Loaded;
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
