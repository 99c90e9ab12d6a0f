// Stand-in for Microsoft.Xaml.Behaviors.Wpf: only the members this program uses.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// The event triggers of one element. Being a Freezable collection held by the element, its
    /// triggers and their actions see the element's DataContext in bindings.
    /// </summary>
    public sealed class TriggerCollection : FreezableCollection<EventTrigger>
    {
        private DependencyObject _associatedObject;

        internal TriggerCollection()
        {
        }

        internal void Attach(DependencyObject dependencyObject)
        {
            _associatedObject = dependencyObject;
            foreach (EventTrigger trigger in this)
            {
                trigger.Attach(dependencyObject);
            }
        }

        internal void Detach()
        {
            foreach (EventTrigger trigger in this)
            {
                trigger.Detach();
            }
            _associatedObject = null;
        }

        /// <summary>XAML adds the triggers after the collection is set on the element: attach each then.</summary>
        protected override void OnChanged()
        {
            base.OnChanged();
            if (_associatedObject == null)
            {
                return;
            }
            foreach (EventTrigger trigger in this)
            {
                trigger.Attach(_associatedObject);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new TriggerCollection();
        }
    }
}
