// Stand-in for Microsoft.Xaml.Behaviors.Wpf: only the members this program uses.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// Holds the attached Behaviors collection of an element (XAML: Interaction.Behaviors).
    /// Setting the collection on an element attaches it, and through it every behavior it holds.
    /// </summary>
    public static class Interaction
    {
        // Registered under another name than "Behaviors" so that XAML always goes through
        // GetBehaviors, which creates the collection on first use.
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction),
                new FrameworkPropertyMetadata(OnBehaviorsChanged));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            ArgumentNullException.ThrowIfNull(obj);
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }

        private static void OnBehaviorsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var oldValue = (BehaviorCollection)e.OldValue;
            var newValue = (BehaviorCollection)e.NewValue;
            if (ReferenceEquals(oldValue, newValue))
            {
                return;
            }
            if (oldValue != null && ((IAttachedObject)oldValue).AssociatedObject != null)
            {
                oldValue.Detach();
            }
            if (newValue != null && obj != null)
            {
                if (((IAttachedObject)newValue).AssociatedObject != null)
                {
                    throw new InvalidOperationException("This behavior collection is already attached to another element.");
                }
                newValue.Attach(obj);
            }
        }

        // Registered under another name than "Triggers", as with the behaviors above.
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction),
                new FrameworkPropertyMetadata(OnTriggersChanged));

        /// <summary>The triggers of an element (XAML: Interaction.Triggers), created on first use.</summary>
        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            ArgumentNullException.ThrowIfNull(obj);
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }

        private static void OnTriggersChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ((TriggerCollection)e.OldValue)?.Detach();
            ((TriggerCollection)e.NewValue)?.Attach(obj);
        }
    }
}
