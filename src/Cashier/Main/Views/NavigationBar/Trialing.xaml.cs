/*
 * Code-behind exposing one bindable ActivationStatus dependency property for the XAML, next to
 * loading the view.
 */
using Cashier.Common.Enums;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views.NavigationBar;

/// <summary>
/// Trialing.xaml 的交互逻辑
/// </summary>
public partial class Trialing : UserControl
{
    /// <summary>
    /// Registered on Trialing with the default Activated, so without a binding the property reads
    /// Activated.
    /// </summary>
    public static readonly DependencyProperty ActivationStatusProperty = DependencyProperty.Register("ActivationStatus", typeof(ActivationStatus), typeof(Trialing), new PropertyMetadata(ActivationStatus.Activated));
    public ActivationStatus ActivationStatus
    {
        get => (ActivationStatus)this.GetValue(ActivationStatusProperty);
        set => this.SetValue(ActivationStatusProperty, value);
    }
 

    public Trialing()
    {
        this.InitializeComponent();
    }
}
