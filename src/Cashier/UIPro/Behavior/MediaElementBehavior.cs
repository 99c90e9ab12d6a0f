/*
 * Drives a MediaElement through the ReMedia flag: true rewinds to the start and plays, false
 * pauses. Attaching switches the element to manual loading and unloading, so nothing plays until
 * ReMedia turns true. Each mouse press toggles the flag. Reaching the end runs ComplateCommand and
 * clears the flag, so the next press replays from the beginning.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Cashier.UIPro.Behavior;

public class MediaElementBehavior : Behavior<MediaElement>
{
    #region ComplateCommand

    /// <summary>
    /// Executed with a null parameter when playback ends, and only if CanExecute(null) returns
    /// true.
    /// </summary>
    public static readonly DependencyProperty ComplateCommandProperty = DependencyProperty.Register(
        nameof(ComplateCommand),
        typeof(ICommand),
        typeof(MediaElementBehavior));

    public ICommand ComplateCommand
    {
        get => (ICommand)GetValue(ComplateCommandProperty);
        set => SetValue(ComplateCommandProperty, value);
    }

    #endregion

    #region ReMedia

    public static readonly DependencyProperty ReMediaProperty = DependencyProperty.Register(
        nameof(ReMedia),
        typeof(bool),
        typeof(MediaElementBehavior),
        new PropertyMetadata(default(bool), OnReMediaChanged));

    public bool ReMedia 
    {
        get => (bool)GetValue(ReMediaProperty);
        set => SetValue(ReMediaProperty, value);
    }

    private static void OnReMediaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Changes made before attachment are ignored, so a ReMedia set early does not start
        // playback when the behavior attaches later.
        if (d is not MediaElementBehavior behavior || behavior.AssociatedObject is null)
        {
            return;
        }

        var isEnabled = e.NewValue is true;
        if (isEnabled)
        {
            behavior.AssociatedObject.Position = TimeSpan.Zero;
            behavior.AssociatedObject.Play();
        }
        else
        {
            behavior.AssociatedObject.Pause();
        }
    }

    #endregion

    protected override void OnAttached()
    {
        base.OnAttached();

        if (AssociatedObject is not null)
        {
            AssociatedObject.Position = TimeSpan.Zero;
            AssociatedObject.MediaEnded += AssociatedObject_MediaEnded;
            // Manual states are needed for the Play and Pause calls to control the element.
            AssociatedObject.LoadedBehavior = MediaState.Manual;
            AssociatedObject.UnloadedBehavior = MediaState.Manual;
            AssociatedObject.MouseDown += AssociatedObject_MouseDown;
        }
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();

        if (AssociatedObject is not null)
        {
            AssociatedObject.MediaEnded -= AssociatedObject_MediaEnded;
            AssociatedObject.MouseDown -= AssociatedObject_MouseDown;
        }
    }

    private void AssociatedObject_MouseDown(object sender, MouseButtonEventArgs e)
    {
        ReMedia = !ReMedia;
    }

    private void AssociatedObject_MediaEnded(object sender, RoutedEventArgs e)
    {
        if (ComplateCommand?.CanExecute(null) ?? false)
        {
            ComplateCommand.Execute(null);
        }

        // Setting false pauses at the end. If ReMedia is already false, the change callback does
        // not fire.
        ReMedia = false;
    }
}
