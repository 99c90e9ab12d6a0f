/*
 * Short tip window that shows a message and an icon type and closes itself two seconds after it is
 * created. The countdown starts in the constructor, not when the window is shown. ResetTimer
 * restarts the full two seconds.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Cashier.UIPro.Prompt;

namespace Cashier.UIPro.Windows;

public partial class CommonTipWin
{
    public event PropertyChangedEventHandler? PropertyChanged;

    public CommonTipWin()
    {
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        InitializeComponent();
        InitTimer();
        // Showing the window does not take focus from the active window.
        ShowActivated = false;
    }
    
    /// <summary>
    /// Chains to the parameterless constructor first, so the timer is already running when the tip
    /// and icon are set.
    /// </summary>
    public CommonTipWin(string tip, IconTypeEnum iconType) : this()
    {
        TipContent = tip;
        IconType = iconType;
    }
    
    public static readonly DependencyProperty TipContentProperty =
        DependencyProperty.Register(nameof(TipContent), typeof(string), typeof(CommonTipWin));

    public string TipContent
    {
        get => (string)GetValue(TipContentProperty);
        set => SetValue(TipContentProperty, value);
    }

    public static readonly DependencyProperty IconTypeProperty =
        DependencyProperty.Register(nameof(IconType), typeof(IconTypeEnum), typeof(CommonTipWin));

    public IconTypeEnum IconType
    {
        get => (IconTypeEnum)GetValue(IconTypeProperty);
        set => SetValue(IconTypeProperty, value);
    }

    private DispatcherTimer timer;

    private void InitTimer()
    {
        timer = new DispatcherTimer();
        timer.Interval = new TimeSpan(0, 0, 2);
        timer.Tick += Timer_Tick;
        timer.Start();
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
        // Stopping first keeps the timer from ticking again after the window closes.
        timer.Stop();
        Close();
    }

    public void ResetTimer()
    {
        timer.Stop();
        timer.Start();
    }
}
