/*
 * Splash window that fades in, waits 600 ms on a timer, fades out, and then closes itself. Each
 * step is started from the Completed or Tick handler of the step before, beginning when the window
 * loads.
 */
using Cashier.Common.Util;
using Shared.Language.Helper;
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using OEM.Themes.Resources.Strings;

namespace Cashier.Main.Views;

/// <summary>
/// Interaction logic for StartScreenWindow.xaml
/// </summary>
public partial class StartScreenWindow : Window
{
    /// <summary>启动页动画完成后的停留时长（毫秒）</summary>
    private const int StayTime = 600;
    private readonly Storyboard _fadeIn;
    private readonly Storyboard _fadeOut;
    private readonly DispatcherTimer _stayTimer;

    public StartScreenWindow()
    {
        InitializeComponent();
        //获取当前语言culture

        var culture = LocalizationHelper.GetCurrentCulture();
        // The background image name is read from the string resources for the current culture and
        // turned into a pack URI.
        var image_backGround = OEM.Themes.Resources.Strings.Strings.ResourceManager.GetString("Image_DefaultBannder", culture);
        image.Source = new BitmapImage(new Uri(ResourceUtil.MapResourcePackUri(image_backGround), UriKind.RelativeOrAbsolute));

        _fadeIn = (Storyboard)Resources["FadeInStoryboard"];
        _fadeOut = (Storyboard)Resources["FadeOutStoryboard"];
        _stayTimer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(StayTime) };

        _fadeIn.Completed += (s, e) =>
        {
            _stayTimer.Start();
        };
        _stayTimer.Tick += (s, e) =>
        {
            // The timer is stopped on its first tick, so the fade-out starts only once.
            _stayTimer.Stop();
            _fadeOut.Begin(this);
        };
        _fadeOut.Completed += (s, e) =>
        {
            Close();
        };
        Loaded += (s, e) =>
        {
            // Opacity is set to 0 before the fade-in, so the window starts invisible.
            Opacity = 0;
            _fadeIn.Begin(this);
        };
    }

    protected override void OnClosed(EventArgs e)
    {
        // Stops the timer if the window closes before it ticks, so no fade-out is started on a
        // closed window.
        _stayTimer?.Stop();
        base.OnClosed(e);
    }
}
