/*
 * Turns a TextBox, or any UserControl passed in directly, into the trigger for an on-screen
 * numeric keyboard by asking Prism to navigate the "Keyboard" region to "NumberKeyBoardView". The
 * attached property only wires a preview mouse handler, and a press then calls the same navigation
 * method that code can call directly. The navigation parameters hand the target control and a
 * callback to the keyboard view. The callback later moves focus, and a separate GotFocus handler
 * selects the TextBox text after a short idle delay.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Prism.Regions;

namespace Cashier.Common.Behaviors
{
    public static class NumberKeyBoardBehavior
    {
        /// <summary>
        /// Defaults to false, and only TextBox targets react to it. On other elements the value is
        /// stored but no handler is wired.
        /// </summary>
        public static readonly DependencyProperty OpenKeyBoardProperty = DependencyProperty.RegisterAttached(
            "OpenKeyBoard", typeof(bool), typeof(NumberKeyBoardBehavior), new UIPropertyMetadata(false, OnOpenKeyBoardChanged));

        public static bool GetOpenKeyBoard(DependencyObject obj)
        {
            return (bool)obj.GetValue(OpenKeyBoardProperty);
        }

        public static void SetOpenKeyBoard(DependencyObject obj, bool value)
        {
            obj.SetValue(OpenKeyBoardProperty, value);
        }

        private static void OnOpenKeyBoardChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                if ((bool)e.NewValue)
                {
                    // WPF calls the change callback only when the value actually changes, so
                    // setting true twice does not add the handler twice. The tunnelling preview
                    // event runs before the TextBox's own mouse handling.
                    textBox.PreviewMouseLeftButtonDown += TextBox_MouseLeftButtonDown;
                }
                else
                {
                    textBox.PreviewMouseLeftButtonDown -= TextBox_MouseLeftButtonDown;
                }
            }
        }

        private static void TextBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowNumKeyBoard(sender);
        }

        public static void ShowNumKeyBoard(object sender)
        {
            if (sender is TextBox txt)
            {
                // Hooks select-all so that focus arriving on this TextBox later highlights its
                // current text.
                txt.GotFocus += TextBox_GotFocus;
                NavigationParameters pNavigationParameters = new NavigationParameters();
                pNavigationParameters.Add("Control", txt);
                pNavigationParameters.Add("OffsetY", 50);
                // If the receiver invokes this callback, it queues work at ContextIdle that waits
                // 30 ms and then focuses the parent Grid. If the parent is not a Grid, focus is
                // left where it is.
                pNavigationParameters.Add("Action", new Action(() => {
                    ((DispatcherObject)txt.Parent).Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
                    {
                        await Task.Delay(30);
                        if (txt.Parent is Grid grd)
                        {
                            grd.Focus();
                        }
                    }));
                }));
                // The region manager is looked up from the TextBox's inherited attached property,
                // so the TextBox must sit under an element that has one.
                RegionManager.GetRegionManager(txt).RequestNavigate("Keyboard", "NumberKeyBoardView", pNavigationParameters);
            }
        }

        /// <summary>
        /// Variant for a UserControl. It sends no OffsetY, adds no select-all handler, and its
        /// callback refocuses the control itself instead of a parent Grid.
        /// </summary>
        public static void ShowNumKeyBoardWithOutFocus(object sender)
        {
            if (sender is UserControl uc)
            {
                NavigationParameters pNavigationParameters = new NavigationParameters();
                pNavigationParameters.Add("Control", uc);
                pNavigationParameters.Add("Action", new Action(() => {
                    ((DispatcherObject)uc.Parent).Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
                    {
                        await Task.Delay(30);
                        uc.Focus();
                    }));
                }));
                RegionManager.GetRegionManager(uc).RequestNavigate("Keyboard", "NumberKeyBoardView", pNavigationParameters);
            }
        }

        private static void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox txt)
            {
                // ContextIdle priority plus the 30 ms wait let the input and layout work queued by
                // the focus change finish before SelectAll runs.
                txt.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
                {
                    await Task.Delay(30);
                    txt.SelectAll();
                }));
            }
        }
    }
}
