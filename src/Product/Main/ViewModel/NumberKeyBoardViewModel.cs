/*
 * Positions a numeric keyboard popup shown through Prism region navigation, and runs a
 * caller-supplied callback when the popup is navigated away from. OnNavigatedTo reads the
 * navigation parameters in a fixed order. First a base "Point" sets the position, then an optional
 * "Control" whose on-screen position replaces it, then positive "OffsetX"/"OffsetY" nudges, and
 * last the "Action" callback. The resulting Margin is the bindable placement. Close asks
 * INavRegionManager to close the "NumberKeyBoardView" in the "Keyboard" region.
 */
using Product.Core.Interfaces;
using Product.Model;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Product.Main.ViewModel
{
    public class NumberKeyBoardViewModel : ProductBaseViewModel, Prism.Regions.INavigationAware
    {
        private readonly INavRegionManager _navRegionManager;
        /// <summary>
        /// Callback taken from the "Action" parameter on each navigation and invoked from
        /// OnNavigatedFrom, where it is null-checked because the parameter may be absent.
        /// </summary>
        private Action _action;
        private Action Action
        {
            get => _action;
            set
            {
                if (Equals(_action, value))
                {
                    return;
                }
                _action = value;
                OnPropertyChanged();
            }
        }
        private Thickness _margin;
        public Thickness Margin
        {
            get => _margin;
            set
            {
                if (_margin == value)
                {
                    return;
                }
                _margin = value;
                OnPropertyChanged();
            }
        }

        public NumberKeyBoardViewModel(INavRegionManager navRegionManager)
        {
            _navRegionManager = navRegionManager;
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for later navigations, so Margin and
        /// Action are simply overwritten by each OnNavigatedTo.
        /// </summary>
        public bool IsNavigationTarget(Prism.Regions.NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(Prism.Regions.NavigationContext navigationContext)
        {
            Action?.Invoke();
        }

        public void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            var parameters = navigationContext.Parameters;

            // A missing "Point" gives the default (0,0). Top is capped at window height minus 360:
            // with ActualHeight 768 and Point.Y 600, top becomes 408.
            var point = parameters.GetValue<Point>("Point");
            Margin = new Thickness(point.X, Math.Min(point.Y, System.Windows.Application.Current.MainWindow.ActualHeight - 360), 0, 0);

            var control = parameters.GetValue<Control>("Control");
            // When a control is supplied, its position replaces the Point-based margin entirely.
            if (control != null)
            {
                var topRight = control.TranslatePoint(new System.Windows.Point(control.ActualWidth, 0), Cashier.Common.Global.Global.MainWindow);
                double x = topRight.X;
                double y = topRight.Y;

                double height = System.Windows.Application.Current.MainWindow.ActualHeight;
                double width = System.Windows.Application.Current.MainWindow.ActualWidth;
                // The scaled path applies only when the window has positive area and neither
                // dimension equals 1366 or 768. A 1920×1080 window qualifies, but 1366×900 does
                // not because its width equals 1366.
                var hasScaled = height * width > 0 && height != 768 && width != 1366;
                if (hasScaled)
                {
                    // With width 1920, xScale ≈ 1.406. A control at left 1000 with ActualWidth 100
                    // gives 1000 + 340 + 140.6 = 1480.6 < 1920, so x becomes 1140.6; otherwise x
                    // is placed 340 left of the control's left edge.
                    var xScale = width / 1366;
                    var topLeft = control.TranslatePoint(new System.Windows.Point(0, 0), Cashier.Common.Global.Global.MainWindow);
                    x = topLeft.X;
                    y = topLeft.Y;
                    if (x + 340 + control.ActualWidth * xScale < Cashier.Common.Global.Global.MainWindow.ActualWidth)
                    {
                        x += control.ActualWidth * xScale;
                    }
                    else
                    {
                        x -= 340;
                    }

                }
                else
                {
                    // topRight is the control's right edge. If adding 340 passes the window width, x
                    // moves left by the control width plus 340.
                    if (topRight.X + 340 > Cashier.Common.Global.Global.MainWindow.ActualWidth)
                        topRight.X = topRight.X - control.ActualWidth - 340;
                    x = topRight.X;
                    y = topRight.Y;
                }
                // Top is capped at height minus 360 here as well. Height comes from
                // Application.Current.MainWindow, while x was compared against
                // Cashier.Common.Global.Global.MainWindow width.
                Margin = new Thickness(x, Math.Min(y, height - 360), 0, 0);
            }

            // Offsets are added only when positive, on top of whichever margin was chosen above:
            // Left 100 with OffsetX 20 gives 120. The copy is assigned only if Left or Top ends
            // positive, so an all-zero result leaves Margin unchanged.
            var thick = new Thickness(Margin.Left, Margin.Top, Margin.Right, Margin.Bottom);
            var offsetX = parameters.GetValue<double>("OffsetX");
            if (offsetX > 0)
            {
                thick.Left = Margin.Left + offsetX;
            }
            var offsetY = parameters.GetValue<double>("OffsetY");
            if (offsetY > 0)
            {
                thick.Top = Margin.Top + offsetY;
            }
            if (thick.Left > 0 || thick.Top > 0)
            {
                Margin = thick;
            }

            // Read last, so a missing "Action" clears any callback left from an earlier navigation
            // to this reused instance.
            Action = parameters.GetValue<Action>("Action");
        }

        public void Close()
        {
            _navRegionManager.CloseNavMaskHostRegion("Keyboard", "NumberKeyBoardView", true);
        }
    }
}
