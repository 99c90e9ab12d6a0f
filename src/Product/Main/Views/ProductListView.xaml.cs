/*
 * Code-behind for the product list: it keeps the search box focused, scrolls the list back to the
 * top on render or on request, and loads the next page when scrolling nears the bottom. It also
 * shows a hover-only button panel, toggles a tip popup, and shows a shadow when the second-level
 * category strip is too narrow for its content. Two view-model events drive focus and scrolling,
 * but they are subscribed only when the DataContext is already a ProductListViewModel and the view
 * is visible at construction.
 */
using Cashier.Common.Event;
using Prism.Regions;
using Product.Main.ViewModel;
using System.Windows.Media;
using System.Windows;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Shared.Util;
using System.Linq;
using System.Windows.Input;
using System;
using Cashier.Common.Services;
using System.Windows.Controls;
using Cashier.Common.Util;
using HandyControl.Controls;

namespace Product.Main.Views
{
    /// <summary>
    /// ProductListView.xaml 的交互逻辑
    /// </summary>
    public partial class ProductListView
    {
        public ProductListView()
        {
            InitializeComponent();
            // The tip button toggles the popup, and a preview handler on the whole view closes it
            // on any left click made outside the popup.
            this.tipButton.MouseDown += TipButton_MouseDown;
            PreviewMouseLeftButtonDown += PayPendingView_PreviewMouseLeftButtonDown;
            // If either condition fails here, neither event is subscribed, and later DataContext
            // changes do not subscribe them.
            if (this.DataContext is ProductListViewModel vm && this.Visibility is Visibility.Visible)
            {
                vm._eventAggregator.GetEvent<GoodGetFocusEvent>().Subscribe(OnModulesGetFocus);
              
                vm._eventAggregator.GetEvent<Core.Events.RefreshScorllerEvent>().Subscribe(RefreshScorller);
            }

        }

        private void RefreshScorller()
        {
            ScrollViewer scrollViewer = FindScrollViewer(listbox);

            ScarchText.Focus();
            if (scrollViewer is not null)
            {
                scrollViewer.ScrollToTop();
            }
        }

        /// <summary>
        /// Does the same as RefreshScorller, but only when isRefresh is true; with false it does
        /// nothing.
        /// </summary>
        private void RefrashSingleProduct(bool isRefresh)
        {
            if (isRefresh)
            {
                ScrollViewer scrollViewer = FindScrollViewer(listbox);

                ScarchText.Focus();
                if (scrollViewer is not null)
                {
                    scrollViewer.ScrollToTop();
                }
            }
        }

        private void OnModulesGetFocus()
        {
            ScarchText.Focus();
        }

        private void TipButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.tipPopup.IsOpen = !this.tipPopup.IsOpen;
        }
        private void PayPendingView_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.tipPopup.IsOpen && !this.tipPopup.IsMouseOver)
            {
                this.tipPopup.IsOpen = false;

            }
        }

        private void productButton_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Showing the button panel here pairs with OnMouseMove below, which collapses it again
        /// once the pointer leaves its hot zone.
        /// </summary>
        private void productButton_MouseMove(object sender, MouseEventArgs e)
        {
            this.listbutton.Visibility = Visibility.Visible;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Hot zone near the top-right corner: for ActualWidth 1000 it spans x 860 to 980 and y
            // 16 to 156, in view coordinates.
            var rect = new Rect {Width = 120, Height = 140, X = this.ActualWidth - 140,Y=16};

            if (!rect.Contains(Mouse.GetPosition(this)))
            {
                this.listbutton.Visibility = Visibility.Collapsed;
            }
            base.OnMouseMove(e);
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            this.listbutton.Visibility = Visibility.Collapsed;
            base.OnMouseLeave(e);
        }
        private async void ProductDatagrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            double offset = e.VerticalOffset;
            double viewportHeight = e.ViewportHeight;
            double extentHeight = e.ExtentHeight;

            // A 5-unit margin counts as reaching the bottom: with extent 1000 and viewport 400,
            // offset 596 gives 1001 ≥ 1000, so the next page is requested.
            if (offset + viewportHeight + 5 >= extentHeight)
            { // 可以判断滚动条滚动到底部了。
                if (this.DataContext is ProductListViewModel vm)
                {
                    await vm.NextPageAsync();
                }
            }


            
        }

        /// <summary>
        /// This runs on every render pass, so each re-render moves focus to the search box and
        /// resets the list to its top.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            ScrollViewer scrollViewer = FindScrollViewer(listbox);

            ScarchText.Focus();
            if (scrollViewer is not null)
            {
                scrollViewer.ScrollToTop();
            }
            base.OnRender(drawingContext);
        }


        /// <summary>
        /// Depth-first, pre-order search below obj, which itself is never tested: each child is
        /// tested before its own descendants, and the first ScrollViewer found wins. Returns null
        /// when the subtree has none.
        /// </summary>
        private ScrollViewer FindScrollViewer(DependencyObject obj)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child is ScrollViewer)
                    return (ScrollViewer)child;

                ScrollViewer result = FindScrollViewer(child);
                if (result != null)
                    return result;
            }
            return null;
        }

        private void ScarchText_LostFocus(object sender, RoutedEventArgs e)
        {
            
        }

        private void SecondLevelCategory_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Width 0 means the strip has no laid-out width, so the shadow stays hidden.
            if (SecondLevelCategory.RenderSize.Width > 0)
            {
                // The shadow appears when the strip got no more width than its content asked for,
                // e.g. rendered 300 against desired 450. Rendered 500 against desired 450 hides
                // it. Hidden keeps the shadow's layout space.
                if (SecondLevelCategory.RenderSize.Width <= SecondLevelCategory.DesiredSize.Width)
                {
                    this.SecondLevelSharder.Visibility = Visibility.Visible;
                }
                else
                {
                    this.SecondLevelSharder.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                this.SecondLevelSharder.Visibility = Visibility.Hidden;
            }
        }

        private void SecondLevelCategory_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same rule as the visibility handler, re-evaluated whenever the strip is resized.
            if (SecondLevelCategory.RenderSize.Width > 0)
            {
                if (SecondLevelCategory.RenderSize.Width <= SecondLevelCategory.DesiredSize.Width)
                {
                    this.SecondLevelSharder.Visibility = Visibility.Visible;
                }
                else
                {
                    this.SecondLevelSharder.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                this.SecondLevelSharder.Visibility = Visibility.Hidden;
            }
        }

        private void ScrollViewer_ManipulationBoundaryFeedback(object sender, System.Windows.Input.ManipulationBoundaryFeedbackEventArgs e)
        {
            // Handling this stops WPF from shifting the whole window when touch panning reaches
            // the end of the scroll range.
            e.Handled = true;
        }
    }
}
