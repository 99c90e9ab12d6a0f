/*
 * Cashier settings view where a mostly horizontal touch drag moves a Slider in proportion to the
 * finger's travel. Mostly vertical gestures are left for scrolling.
 */
using Cashier.UI.Controls;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// CashierSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class CashierSettingView : UserControl
    {
        /// <summary>
        /// Touch-down position relative to this view, recorded by Slider_PreviewTouchDown.
        /// </summary>
        private Point _lastTouchPoint;
        public CashierSettingView()
        {
            InitializeComponent();
        }

        private void Slider_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            // 记录触摸点
            _lastTouchPoint = e.GetTouchPoint(this).Position;
            e.Handled = false; // 允许事件继续传播
        }

        /// <summary>
        /// When the vertical delta is as large as the horizontal one, or larger, the event stays
        /// unhandled, because the comparison is strict. An enclosing scroll viewer can still react
        /// to it.
        /// </summary>
        private void Slider_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            // 只有在有效触摸时处理
            if (sender is Slider slider)
            {
                // 计算水平移动方向和距离
                var deltaX = e.DeltaManipulation.Translation.X;
                var deltaY = e.DeltaManipulation.Translation.Y;
                
                // 如果水平移动距离大于垂直移动距离，则视为拖动
                if (Math.Abs(deltaX) > Math.Abs(deltaY))
                {
                    // 根据拖动距离调整Slider值
                    var newValue = slider.Value + (deltaX / slider.ActualWidth) * (slider.Maximum - slider.Minimum);
                    
                    // 确保值在允许范围内
                    newValue = Math.Max(slider.Minimum, Math.Min(slider.Maximum, newValue));
                    
                    // 更新Slider值
                    slider.Value = newValue;
                    
                    // 处理事件以防止滚动
                    e.Handled = true;
                }
            }
        }

    }
}
