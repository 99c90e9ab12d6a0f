/*
 * Shows an activation status notice whose appearance is driven by the ActivationStatus dependency
 * property.
 */
using System.Windows;
using System.Windows.Controls;
using Cashier.Common.Enums;

namespace Cashier.Main.Views.Activation
{
    /// <summary>
    /// 状态提示
    /// </summary>
    public partial class TrialingStatus : UserControl
    {
        public TrialingStatus()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered as a dependency property so XAML can bind or style on it. When nothing sets
        /// it, its value is Trialing.
        /// </summary>
        public static readonly DependencyProperty ActivationStatusProperty = DependencyProperty.Register(
            "ActivationStatus", typeof(ActivationStatus), typeof(TrialingStatus), new PropertyMetadata(ActivationStatus.Trialing));

        public ActivationStatus ActivationStatus
        {
            get => (ActivationStatus)GetValue(ActivationStatusProperty);
            set => SetValue(ActivationStatusProperty, value);
        }
    }
}
