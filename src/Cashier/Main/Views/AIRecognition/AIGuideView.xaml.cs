using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.Main.Views.AIRecognition
{
    /// <summary>
    /// AIGuideView.xaml 的交互逻辑
    /// </summary>
    public partial class AIGuideView : UserControl
    {
        public AIGuideView()
        {
            InitializeComponent();
            // The view stays in its region when closed; reopening the guide starts at step 1.
            IsVisibleChanged += (s, e) => _stepsInitialized = false;
        }

        private bool _stepsInitialized;

        /// <summary>
        /// The first render pass makes both step panels visible; later passes keep any step
        /// the user has already collapsed.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            if (!_stepsInitialized)
            {
                _stepsInitialized = true;
                this.step1.Visibility = Visibility.Visible;
                this.step2.Visibility = Visibility.Visible;
            }
            base.OnRender(drawingContext);
        }


        /// <summary>
        /// Marks clicks on the grid handled so they do not reach elements beneath the guide.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.step1.Visibility = Visibility.Collapsed;
        }
        // 第二步 到第三步
        private void Last(object sender, RoutedEventArgs e)
        {
            this.step2.Visibility = Visibility.Collapsed;
        }
        // 第二步 到第一步
        private void First(object sender, RoutedEventArgs e)
        {
            this.step1.Visibility = Visibility.Visible;
        }
        //第三步 到第二步
        private void Second(object sender, RoutedEventArgs e)
        {
            this.step2.Visibility = Visibility.Visible;
        }
    }
}
