/*
 * Tells a tap from a drag for touch handlers. HandleTouchDown records the start point and clears
 * IsScrolling, HandleTouchMove sets the flag once movement passes the system drag distances, and
 * HandleTouchUp returns true only for a tap. The state is static and shared by every element that
 * uses these handlers.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Cashier.UI.Common
{
    public static class TouchHelper
    {
        public static bool IsScrolling { get; private set; }

        private static Point touchStartPoint;

        public static void HandleTouchDown(object sender, TouchEventArgs e)
        {
            IsScrolling = false;
            touchStartPoint = e.GetTouchPoint(sender as UIElement).Position;
        }

        public static void HandleTouchMove(object sender, TouchEventArgs e)
        {
            var curPoint = e.GetTouchPoint(sender as UIElement).Position;
            // Movement past its threshold on either axis alone counts, and the flag stays true
            // until the next touch down.
            if (Math.Abs(curPoint.X - touchStartPoint.X) > SystemParameters.MinimumHorizontalDragDistance
                || Math.Abs(curPoint.Y - touchStartPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                IsScrolling = true;
            }
        }

        public static bool HandleTouchUp(object sender, TouchEventArgs e)
        {
            return !IsScrolling;
        }
    }
}
