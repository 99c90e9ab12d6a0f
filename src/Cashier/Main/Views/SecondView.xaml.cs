/*
 * A sub-view frame that takes its back button's caption from UpdateSecondViewTitleEvent messages,
 * takes keyboard focus when it is loaded, and keeps left clicks on its grid from bubbling up.
 */
using Cashier.Common.Event;
using Cashier.Common.Helper;
using Cashier.Main.ViewModels;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// SecondView.xaml 的交互逻辑
    /// </summary>
    public partial class SecondView : UserControl
    {
        private IEventAggregator _eventAggregator;
        public SecondView(IEventAggregator eventAggregator)
        {
            InitializeComponent();
            _eventAggregator = eventAggregator;
            // The subscription is made in the constructor, so titles published before this view is
            // built are not received.
            _eventAggregator.GetEvent<UpdateSecondViewTitleEvent>().Subscribe(OnUpdateTitle);
        }

        private void OnUpdateTitle(string str)
        {
            // A null title keeps the current caption.
            if (str != null)
            {
                backBtn.Content = str;
            }
        }

        private void root_Loaded(object sender, RoutedEventArgs e)
        {
            this.Focusable = true;
            this.Focus();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
