// Stand-in for Microsoft.Xaml.Behaviors.Wpf: only the members this program uses.
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// Runs its actions each time the element it is attached to raises the event named by
    /// EventName (e.g. "Loaded").
    /// </summary>
    [ContentProperty(nameof(Actions))]
    public class EventTrigger : Animatable
    {
        private static readonly MethodInfo OnEventMethod =
            typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);

        private DependencyObject _source;
        private EventInfo _event;
        private Delegate _handler;

        public EventTrigger()
        {
            Actions = new FreezableCollection<InvokeCommandAction>();
        }

        /// <summary>
        /// EventName is a plain property with no default in this stub, so when it is unset Attach
        /// finds no event and throws; in the library it is a dependency property that defaults to
        /// "Loaded".
        /// </summary>
        public string EventName { get; set; }

        /// <summary>
        /// This stub's Actions holds only InvokeCommandAction; the library's trigger actions
        /// collection accepts any TriggerAction.
        /// </summary>
        public FreezableCollection<InvokeCommandAction> Actions
        {
            get => (FreezableCollection<InvokeCommandAction>)GetValue(ActionsProperty);
            private set => SetValue(ActionsProperty, value);
        }

        private static readonly DependencyProperty ActionsProperty =
            DependencyProperty.Register("Actions", typeof(FreezableCollection<InvokeCommandAction>), typeof(EventTrigger));

        internal void Attach(DependencyObject source)
        {
            if (ReferenceEquals(source, _source))
            {
                return;
            }
            Detach();
            _event = source.GetType().GetEvent(EventName ?? string.Empty)
                ?? throw new ArgumentException($"{source.GetType().Name} has no event named \"{EventName}\".");
            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this, OnEventMethod);
            _event.AddEventHandler(source, _handler);
            _source = source;
        }

        internal void Detach()
        {
            if (_source != null)
            {
                _event.RemoveEventHandler(_source, _handler);
            }
            _source = null;
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (InvokeCommandAction action in Actions)
            {
                action.Invoke(e);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new EventTrigger();
        }
    }
}
