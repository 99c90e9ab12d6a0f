/*
 * A Thumb that captures the touch device on preview touch-down, so later touch events from that
 * finger route to it.
 */
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Cashier.UI.Controls;

public class CustomThumb: Thumb
{
    private TouchDevice _currentDevice = null;
    protected override void OnPreviewTouchDown(TouchEventArgs e)
    {
        _currentDevice = e.TouchDevice;
        CaptureTouch(e.TouchDevice);
        base.OnPreviewTouchDown(e);
    }
}
