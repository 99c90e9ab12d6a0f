/*
 * Routes keys from the cart's input box to the cart view model and keeps that box focused. On load
 * the box is focused and two aggregator events are subscribed that re-focus it, except in the
 * retail business version. Enter passes the trimmed text to the view model after an activation
 * check, arrow and page keys move the selection, and every key is swallowed while a payment runs.
 * Other handlers adjust the scroll positions of the order and product lists.
 */
using NLog;
using Prism.Events;
using Prism.Ioc;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Common.Enums;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Infrastructure.Global;
using Cashier.Interfaces;
using Cashier.Main.ViewModels.Goods;
using Cashier.UI;
using Cashier.UI.Controls;
using Cashier.Common.Event;
using Cashier.Infrastructure.Invocation;
using Cashier.Service.Singleton;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// ShoppingCarView.xaml 的交互逻辑
    /// </summary>
    public partial class ShoppingCartView : UserControl
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly ShoppingCartViewModel _shopCartViewModel;
        private readonly IEventAggregator _ea;
        private readonly IContainerProvider _containerProvider;
        /// <summary>
        /// ShoppingCarView构造函数
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="ea"></param>
        public ShoppingCartView(IContainerProvider provider, IEventAggregator ea)
        {
            InitializeComponent();
            Loaded += ShoppingCartView_Loaded;
            _containerProvider = provider;
            _ea = ea;
            _shopCartViewModel = _containerProvider.Resolve<ShoppingCartViewModel>();
            txt.PreviewKeyDown += Txt_PreviewKeyDown;
        }
        private void ShoppingCartView_Loaded(object sender, RoutedEventArgs e)
        {
            var firstbtn = btns.Items[0];
            txt.Focus();
            // Both events lead to OnModulesGetFocus; MainMessageEvent does so only for messages
            // whose OpType is Focus.
            _ea.GetEvent<MainMessageEvent>().Subscribe(OnGetFocus);
            _ea.GetEvent<MainGetFocusEvent>().Subscribe(OnModulesGetFocus);
        }
        private void OnModulesGetFocus()
        {
            // In the retail version, focus is left where it is.
            if (GlobalObject.SaleConfig.BusinessVersion == Cashier.Infrastructure.Model.BusinessVersion.Retail) return;
            // BeginInvoke queues the focus call on this control's dispatcher, so it runs on the UI
            // thread even when the event is published from another thread.
            this.Dispatcher.BeginInvoke(() =>
            {
                txt.Focus();
            });
        }
        private void OnGetFocus(MessageBase message)
        {
            if (message.OpType == MessageOpType.Focus)
                OnModulesGetFocus();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            txt.Focus();
        }
        /// <summary>
        /// 防止按键住不放时导致也回车不及时
        /// </summary>
        private DateTime _lastKeyDown = DateTime.Now;
        private void Txt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With the box empty, any key other than Up, Down, PageUp or PageDown closes the pay
            // result view; this runs before the payment check below.
            if (string.IsNullOrEmpty(txt.Text))
            {
                if (e.Key != Key.Up &&
                    e.Key != Key.Down &&
                    e.Key != Key.PageUp &&
                   e.Key != Key.PageDown) _shopCartViewModel.ClosePayResultView();
            }
            if (PayConfig.Instance.IsPay)
            {
                _logger.Debug(() => $"正在付款中，忽略本次按键[{e.Key}]操作");
                e.Handled = true;
                return;
            }
            // The trimmed text is captured here, so the queued Enter work uses the code as typed
            // at this key press.
            var code = txt.Text.Trim();
            if (e.Key == Key.Enter)
            {
                InvocationHelper.DispatchInUiThreadAsync(async () =>
                 {
                     // DoEnter runs only after the activation check task completes.
                     await _containerProvider.Resolve<IOperationCheck>().ActivetionCheck(0);
                     _shopCartViewModel.DoEnter(code);
                     e.Handled = true;
                 });
            }
            else if (e.Key == Key.Up || e.Key == Key.PageUp)
            {
                _shopCartViewModel.MoveUpMethod();
                e.Handled = true;
            }
            else if (e.Key == Key.Down || e.Key == Key.PageDown)
            {
                _shopCartViewModel.MoveDownMethod();
                e.Handled = true;
            }
        }
        private void posOrderItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nothing happens when there is no selection (index -1) or when there are six items or
            // fewer.
            if ((sender as ListBox)?.SelectedIndex >= 0)
            {
                if (posOrderItem.Items.Count > 6)
                {
                    var scroll = posOrderItem.Parent as PosScrollViewer;
                    if (scroll != null)
                    {
                        if ((sender as ListBox)?.SelectedIndex < 6)
                        {
                            scroll.ScrollToVerticalOffset(0);
                            return;
                        }
                        // Scrolls past the end: with ExtentHeight 900 and ViewportHeight 600, the
                        // target is 300 + 80 = 380, so a selection from index 6 on shows the
                        // bottom of the list.
                        var bottomOffset = Math.Abs(scroll.ExtentHeight - scroll.ViewportHeight);
                        scroll.ScrollToVerticalOffset(bottomOffset + 80);
                    }

                }
            }
        }

        private void cGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Resets the product list's inner ScrollViewer to the top whenever the grid is shown
            // or hidden.
            if (posProductItems != null)
            {
                var child = UiTreeUtil.FindVisualFristChildItem<ScrollViewer>(posProductItems);
                if (child != null)
                {
                    child.ScrollToTop();
                }
            }
        }
    }
}
