/*
 * A templated control for scale readings: stability and zero-position flags, plus tare and net
 * weights with their units, all stored as dependency properties set from outside. The static
 * constructor points it at the default style keyed on its own type and registers the
 * MonitoringWeighing routed event. Applying the template raises that event and subscribes to
 * Loaded. Once loaded, the control executes LoadMonitoringWeighingCommand if one is bound. A host
 * therefore gets two hooks, an event and a command, and the class itself reads none of its weight
 * values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Assests
{
    public class WeighingModule : Control
    {
        public static readonly DependencyProperty IsStabilizationProperty = DependencyProperty.Register(
          "IsStabilization",
          typeof(bool),
          typeof(WeighingModule),
          new PropertyMetadata(false)
          );

        public static readonly DependencyProperty IsZeroPositionProperty = DependencyProperty.Register(
          "IsZeroPosition",
          typeof(bool),
          typeof(WeighingModule),
          new PropertyMetadata(false)
          );

        public bool IsStabilization
        {
            get { return (bool)GetValue(IsStabilizationProperty); }
            set { SetValue(IsStabilizationProperty, value); }
        }

        public bool IsZeroPosition
        {
            get { return (bool)GetValue(IsZeroPositionProperty); }
            set { SetValue(IsZeroPositionProperty, value); }
        }

        public static readonly DependencyProperty TareWeightUnitProperty = DependencyProperty.Register(
          "TareWeightUnit",
          typeof(string),
          typeof(WeighingModule),
          new PropertyMetadata(null)
          );

        public static readonly DependencyProperty NetWeightUnitProperty = DependencyProperty.Register(
          "NetWeightUnit",
          typeof(string),
          typeof(WeighingModule),
          new PropertyMetadata(null)
          );

        /// <summary>
        /// FrameworkPropertyMetadata with only a default carries no framework flags, so TareWeight
        /// and NetWeight behave like the other properties.
        /// </summary>
        public static readonly DependencyProperty TareWeightProperty = DependencyProperty.Register(
          "TareWeight",
          typeof(string),
          typeof(WeighingModule),
          new FrameworkPropertyMetadata(null)
          );

        public static readonly DependencyProperty NetWeightProperty = DependencyProperty.Register(
         "NetWeight",
         typeof(string),
         typeof(WeighingModule),
         new FrameworkPropertyMetadata(null)
         );

        public static readonly DependencyProperty LoadMonitoringWeighingCommandProperty = DependencyProperty.Register(
         "LoadMonitoringWeighingCommand",
         typeof(ICommand),
         typeof(WeighingModule),
         new PropertyMetadata(null)
         );

        public string TareWeightUnit
        {
            get { return (string)GetValue(TareWeightUnitProperty); }
            set { SetValue(TareWeightUnitProperty, value); }
        }

        public string NetWeightUnit
        {
            get { return (string)GetValue(NetWeightUnitProperty); }
            set { SetValue(NetWeightUnitProperty, value); }
        }

        public string TareWeight
        {
            get { return (string)GetValue(TareWeightProperty); }
            set { SetValue(TareWeightProperty, value); }
        }

        public string NetWeight
        {
            get { return (string)GetValue(NetWeightProperty); }
            set { SetValue(NetWeightProperty, value); }
        }

        public event RoutedEventHandler MonitoringWeighing
        {
            add { AddHandler(MonitoringWeighingEvent, value); }
            remove { RemoveHandler(MonitoringWeighingEvent, value); }
        }

        /// <summary>
        /// This is assigned in the static constructor, so it exists before any instance can add or
        /// remove handlers.
        /// </summary>
        public static RoutedEvent MonitoringWeighingEvent;

        static WeighingModule()
        {
            // This override makes WPF look up a style keyed on WeighingModule. Without it, the
            // control would take the plain Control style and have no template of its own.
            System.Windows.FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(WeighingModule), new FrameworkPropertyMetadata(typeof(WeighingModule)));
            // Direct routing means only handlers attached to this control receive the event. It
            // neither bubbles nor tunnels through parent elements.
            MonitoringWeighingEvent = EventManager.RegisterRoutedEvent("MonitoringWeighing", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(WeighingModule));
        }

        public ICommand LoadMonitoringWeighingCommand
        {
            get { return (ICommand)GetValue(LoadMonitoringWeighingCommandProperty); }
            set { SetValue(LoadMonitoringWeighingCommandProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The event is raised on each template application, which comes before the Loaded
            // handler runs the command.
            RaiseEvent(new RoutedEventArgs(MonitoringWeighingEvent, this));

            // Subscribing here rather than in the constructor means the command only runs after a
            // template has been applied.
            this.Loaded += WeighingModule_Loaded;
        }

        private void WeighingModule_Loaded(object sender, RoutedEventArgs e)
        {
            if(LoadMonitoringWeighingCommand != null)
            {
                // Execute is called with a null parameter and without asking CanExecute first, so
                // the bound command must accept null.
                LoadMonitoringWeighingCommand.Execute(null);
            }
        }

        public WeighingModule()
        {
        }
    }
}
