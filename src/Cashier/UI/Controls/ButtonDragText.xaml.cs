/*
 * Hosts a scrolling strip of payment results with arrow images. Releasing the left button on
 * either image calls LeftMove or RightMove on the DragCanvas element, and Items, LeftVisibility
 * and RightVisibility hold values that the markup can bind to.
 */
using Cashier.Model.Pay.Item;
using Shared.Language;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// ButtonDragText.xaml 的交互逻辑
    /// </summary>
    public partial class ButtonDragText : UserControl
    {
        /// <summary>
        /// Both arrows start hidden. Without these assignments they would take the Visibility
        /// default, Visible, until something else set them.
        /// </summary>
        public ButtonDragText()
        {
            this.LeftVisibility = Visibility.Hidden;
            this.RightVisibility = Visibility.Hidden;
            this.InitializeComponent();
        }
        /// <summary>
        /// Results to show. It is registered with no default and no change callback, so this class
        /// does nothing with it itself.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PayResultItem> Items
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<PayResultItem>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(System.Collections.ObjectModel.ObservableCollection<PayResultItem>), typeof(ButtonDragText));


        public Visibility LeftVisibility
        {
            get { return (Visibility)GetValue(LeftVisibilityProperty); }
            set { SetValue(LeftVisibilityProperty, value); }
        }

        public static readonly DependencyProperty LeftVisibilityProperty =
       DependencyProperty.Register("LeftVisibility", typeof(Visibility), typeof(ButtonDragText));

        public Visibility RightVisibility
        {
            get { return (Visibility)GetValue(RightVisibilityProperty); }
            set { SetValue(RightVisibilityProperty, value); }
        }

        public static readonly DependencyProperty RightVisibilityProperty =
       DependencyProperty.Register("RightVisibility", typeof(Visibility), typeof(ButtonDragText));

        /// <summary>
        /// Both image handlers only forward the click to DragCanvas and keep no state here.
        /// </summary>
        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DragCanvas.LeftMove();
        }

        private void Image_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            DragCanvas.RightMove();
        }
    }
}
