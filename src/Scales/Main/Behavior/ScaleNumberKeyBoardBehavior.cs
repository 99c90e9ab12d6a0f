/*
 * Opens a numeric keyboard view through Prism navigation into the "Keyboard" region. Setting the
 * OpenKeyBoard attached property on a TextBox hooks its preview mouse-down. Each press then calls
 * ShowNumKeyBoard. That method subscribes a GotFocus handler that selects all the text, and sends
 * the TextBox, an offset and a callback as navigation parameters. ShowNumKeyBoardWithOutFocus does
 * the same for a UserControl, without the offset or the select-all. Both callbacks move focus
 * after a ContextIdle dispatch and a 30 ms wait.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Prism.Regions;

namespace Scales.Main.Behavior;

public static class ScaleNumberKeyBoardBehavior
{
    /// <summary>
    /// Defaults to false; the callback runs only on a real change, so setting true twice does not
    /// subscribe the handler twice.
    /// </summary>
    public static readonly DependencyProperty OpenKeyBoardProperty =
        DependencyProperty.RegisterAttached("OpenKeyBoard",
            typeof(bool),
            typeof(ScaleNumberKeyBoardBehavior),
            new UIPropertyMetadata(false, OnOpenKeyBoardChanged));

    public static bool GetOpenKeyBoard(DependencyObject obj)
    {
        return (bool)obj.GetValue(OpenKeyBoardProperty);
    }

    public static void SetOpenKeyBoard(DependencyObject obj, bool value)
    {
        obj.SetValue(OpenKeyBoardProperty, value);
    }

    /// <summary>
    /// 开启数字键盘
    /// </summary>
    private static void OnOpenKeyBoardChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Elements that are not a TextBox are ignored.
        var textBox = d as TextBox;
        if (textBox != null)
        {
            if ((bool)e.NewValue)
            {
                // The preview (tunnelling) event fires before the TextBox's own mouse handling, so
                // the keyboard opens even when the click also moves the caret.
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

    /// <summary>
    /// 弹出数字键盘(用于第三方模块)
    /// </summary>
    /// <param name="sender"></param>
    public static void ShowNumKeyBoard(object sender)
    {
        // Senders that are not a TextBox are ignored. The method is public so it can be called
        // directly, without the attached property.
        if (sender is TextBox textBox)
        {
            textBox.GotFocus += TextBox_GotFocus;
            // The parameters pass the TextBox under "Control", the number 50 under "OffsetY", and
            // a callback under "Action" for the navigated view to use.
            var parameter = new NavigationParameters
            {
                { "Control", textBox },
                { "OffsetY", 50 },
                { "Action", new Action(() =>
                    {
                        // The callback waits for ContextIdle and then 30 ms before focusing the
                        // parent. Nothing is focused if the parent is not a Grid.
                        textBox.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
                        {
                            await Task.Delay(30);
                            if (textBox.Parent is Grid dataControl)
                            {
                                dataControl.Focus();
                            }
                        }));
                    }
                ) }
            };

            // The region manager is read from the TextBox itself, and "NumberKeyBoardView" is
            // navigated into the "Keyboard" region.
            RegionManager.GetRegionManager(textBox).RequestNavigate("Keyboard",
                "NumberKeyBoardView", parameter);
        }
    }

    public static void ShowNumKeyBoardWithOutFocus(object sender)
    {
        if (sender is UserControl usercontrol)
        {
            var parameter = new NavigationParameters
            {
                { "Control", usercontrol },
                { "Action", new Action(() =>
                    {
                        // The dispatcher is reached through Parent, so the control must still have
                        // a parent when the callback runs.
                        usercontrol.Parent.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
                        {
                            await Task.Delay(30);
                            usercontrol.Focus();
                        }));
                    }
                ) }
            };

            RegionManager.GetRegionManager(usercontrol).RequestNavigate("Keyboard",
                "NumberKeyBoardView", parameter);
        }
    }

    private static void TextBox_GotFocus(object sender, RoutedEventArgs e)
    {
        if (sender is TextBox txt)
        {
            // Queuing at ContextIdle and then waiting 30 ms lets work already queued on the
            // dispatcher run first. This places SelectAll after it.
            txt.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
            { 
                await Task.Delay(30);
                txt.SelectAll();
            }));
        }
    }
}
