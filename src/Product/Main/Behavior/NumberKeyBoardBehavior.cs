/*
 * Shows an on-screen number keyboard for text input by navigating the "Keyboard" region to
 * NumberKeyBoardView, using a navigator that Init stores. Setting OpenKeyBoard true on a TextBox
 * hooks its preview left mouse press, and that press calls ShowNumKeyBoard. The navigation
 * parameters carry the target control and a callback that moves focus after a 30 ms wait at
 * ContextIdle priority. ShowNumKeyBoard also hooks GotFocus, so the box's text is selected when it
 * gains focus.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Prism.Regions;
using Product.Controls.Controls;
using Product.Core.Interfaces;

namespace Product.Main.Behavior;

public static class NumberKeyBoardBehavior
{
    public static readonly DependencyProperty OpenKeyBoardProperty =
        DependencyProperty.RegisterAttached("OpenKeyBoard", typeof(bool), typeof(NumberKeyBoardBehavior),
            new UIPropertyMetadata(false, OnOpenKeyBoardChanged));

    /// <summary>
    /// Shared by every element and null until Init runs, so Init must be called before either Show
    /// method.
    /// </summary>
    private static INavRegionManager _navRegionManager;
        
    public static void Init(INavRegionManager navRegionManager)
    {
        _navRegionManager = navRegionManager;
    }

    public static bool GetOpenKeyBoard(DependencyObject obj)
    {
        return (bool) obj.GetValue(OpenKeyBoardProperty);
    }
    public static void SetOpenKeyBoard(DependencyObject obj, bool value)
    {
        obj.SetValue(OpenKeyBoardProperty, value);
    }

    private static void OnOpenKeyBoardChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Only TextBox targets are hooked, and OpenKeyBoard has no effect on other elements;
        // setting it back to false removes the handler.
        var cc = d as TextBox;
        if (cc != null)
        {
            if ((bool) e.NewValue)
            {
                cc.PreviewMouseLeftButtonDown += TextBox_MouseLeftButtonDown;
            }
            else
            {
                cc.PreviewMouseLeftButtonDown -= TextBox_MouseLeftButtonDown;
            }
        }
    }

    // 現在改為按下時才載入
    private static void TextBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        ShowNumKeyBoard(sender);
    }
    public static void ShowNumKeyBoard(object sender)
    {
        var textBox = sender as TextBox;
        if (textBox != null)
        {
            // This hook makes the select-all in TextBox_GotFocus run whenever this box later gains
            // focus.
            textBox.GotFocus += TextBox_GotFocus;

            var param = new NavigationParameters();
            param.Add("Control", textBox);
            // The keyboard view receives this delegate under "Action". When it is invoked, it
            // queues a callback that waits 30 ms and then focuses the box's parent, but only when
            // that parent is a Grid.
            param.Add("Action", new Action(() =>
            {
                textBox.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)(async () =>
                {
                    await Task.Delay(30);
                    if (textBox.Parent is Grid grid)
                    {
                        grid.Focus();
                    }
                }));
            }));
            // The title is empty and there is no content region, so only the Keyboard region is
            // navigated; NavProductRegion adds the Title entry into param.
            _navRegionManager.NavProductRegion("Keyboard", "", "NumberKeyBoardView", null, null, param);
        }
    }
    public static void ShowNumKeyBoardWithOutFocus(object sender)
    {
        // Takes a UserControl instead of a TextBox, adds no GotFocus hook, and its callback
        // focuses the control itself rather than a parent.
        var usercontrol = sender as UserControl;
        if (usercontrol != null)
        {
            var param = new NavigationParameters();
            param.Add("Control", usercontrol);
            param.Add("Action", new Action(() =>
            {
                usercontrol.Parent.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)(async () =>
                {
                    await Task.Delay(30);
                    usercontrol.Focus();
                }));
            }));
            _navRegionManager.NavProductRegion("Keyboard", "", "NumberKeyBoardView", null, null, param);
        }
    }
    // 設定有Focus時，先選取文字
    private static void TextBox_GotFocus(object sender, RoutedEventArgs e)
    {
        var txt = sender as TextBox;
        if (txt != null)
        {
            // Selection is queued at ContextIdle and delayed 30 ms instead of being done inside
            // the handler, so it runs after pending input and focus work at higher priorities.
            txt.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)(async () =>
            {
                await Task.Delay(30);
                txt.SelectAll();
            }));
        }

    }

}
