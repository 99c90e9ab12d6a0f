// Stand-in for Prism (Prism.Core): only the members this program calls.
using System.Reflection;
using System.Windows;

namespace Prism.Events
{
    /// <summary>
    /// A delegate held strongly, or (keepReferenceAlive false) through a weak reference to its
    /// target, so that a subscriber that is otherwise unreferenced can be garbage-collected.
    /// </summary>
    internal sealed class DelegateReference
    {
        private readonly Delegate _delegate;
        private readonly WeakReference _weakReference;
        private readonly MethodInfo _method;
        private readonly Type _delegateType;

        internal DelegateReference(Delegate @delegate, bool keepReferenceAlive)
        {
            if (@delegate == null) throw new ArgumentNullException(nameof(@delegate));
            if (keepReferenceAlive)
            {
                _delegate = @delegate;
            }
            else
            {
                _weakReference = new WeakReference(@delegate.Target);
                _method = @delegate.GetMethodInfo();
                _delegateType = @delegate.GetType();
            }
        }

        /// <summary>The delegate, or null once its target has been collected.</summary>
        internal Delegate Target
        {
            get
            {
                if (_delegate != null) return _delegate;
                if (_method.IsStatic) return _method.CreateDelegate(_delegateType, null);
                object target = _weakReference.Target;
                return target == null ? null : _method.CreateDelegate(_delegateType, target);
            }
        }

        internal bool TargetEquals(Delegate other)
        {
            if (_delegate != null) return _delegate == other;
            if (other == null) return !_method.IsStatic && !_weakReference.IsAlive;
            return _weakReference.Target == other.Target && Equals(_method, other.GetMethodInfo());
        }
    }

    /// <summary>One subscriber: its action, its filter and the thread it is called on.</summary>
    internal sealed class EventSubscription
    {
        private readonly Func<Delegate, Delegate, Action<object>> _makeInvoker;
        private readonly ThreadOption _threadOption;

        internal EventSubscription(DelegateReference action, DelegateReference filter, ThreadOption threadOption,
            Func<Delegate, Delegate, Action<object>> makeInvoker)
        {
            Action = action;
            Filter = filter;
            _threadOption = threadOption;
            _makeInvoker = makeInvoker;
            Token = new SubscriptionToken();
        }

        internal DelegateReference Action { get; }

        internal DelegateReference Filter { get; }

        internal SubscriptionToken Token { get; }

        /// <summary>The call to make on publish, or null when the subscriber is gone.</summary>
        internal Action<object> GetExecutionStrategy()
        {
            Delegate action = Action.Target;
            Delegate filter = Filter?.Target;
            if (action == null || (Filter != null && filter == null)) return null;
            Action<object> invoke = _makeInvoker(action, filter);
            switch (_threadOption)
            {
                case ThreadOption.UIThread:
                    return argument =>
                    {
                        var dispatcher = Application.Current?.Dispatcher;
                        if (dispatcher == null) invoke(argument);
                        else dispatcher.BeginInvoke(new Action(() => invoke(argument)));
                    };
                case ThreadOption.BackgroundThread:
                    return argument => Task.Run(() => invoke(argument));
                default:
                    return invoke;
            }
        }
    }
}
