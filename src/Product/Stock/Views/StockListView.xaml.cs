/*
 * Displays the stock list and scrolls it back to the top when a StockRefreshScorllerEvent carries
 * StockTitleEmun.盘点. The constructor subscribes through the injected event aggregator, the handler
 * filters on that enum value, and FindScrollViewer walks the list's visual tree to reach its
 * scroll viewer.
 */
using Product.Controls.Controls;
using Product.Core.Events;
using Product.Infrastructure.Enums;
using Product.Stock.ViewModels;
using Product.Stock.ViewModels.Single;
using Prism.Commands;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cashier.Common.Toast;
using Product.Model.Stock;

namespace Product.Stock.Views
{
    /// <summary>
    /// StockListView.xaml 的交互逻辑
    /// </summary>
    public partial class StockListView : UserControl
    {
        readonly IEventAggregator _eventAggregator;

        public StockListView(IEventAggregator eventAggregator )
        {
            InitializeComponent();
            _eventAggregator = eventAggregator;

            // DataContext is read right after InitializeComponent, so the subscription happens
            // only if the markup has already set a StockListViewModel; otherwise no refresh event
            // reaches this view.
            if (DataContext is StockListViewModel viewModel)
            {
                _eventAggregator.GetEvent<StockRefreshScorllerEvent>().Subscribe(RefreshScorller);
            }

            Loaded += StockListView_Loaded;
        }

        private void StockListView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void RefreshScorller(StockTitleEmun emun)
        {
            if (emun != StockTitleEmun.盘点)
            {
                return;
            }

            var scrollViewer = FindScrollViewer(listbox);
            scrollViewer?.ScrollToTop();
        }
        /// <summary>
        /// This is a depth-first search that tests each child and then searches that child's
        /// subtree before the next sibling, returning the first ScrollViewer found. It returns null
        /// if none exists, for example before the template is applied, and the caller's
        /// null-conditional call allows for that.
        /// </summary>
        private ScrollViewer FindScrollViewer(DependencyObject obj)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child is ScrollViewer)
                    return (ScrollViewer)child;
                ScrollViewer scrollViewer = FindScrollViewer(child);
                if (scrollViewer != null)
                    return scrollViewer;
            }
            return null;
        }

        private void listbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
