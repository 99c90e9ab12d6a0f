// Stand-in for Prism (Prism.Core): only the members this program calls.
namespace Prism.Events
{
    /// <summary>
    /// Holds an event's subscriptions. Publishing first drops subscriptions whose subscriber was
    /// garbage-collected, then calls the rest, the latest subscription first (as Prism does).
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<EventSubscription> _subscriptions = new List<EventSubscription>();

        internal SubscriptionToken InternalSubscribe(EventSubscription subscription)
        {
            lock (_subscriptions)
            {
                _subscriptions.Add(subscription);
            }
            return subscription.Token;
        }

        internal void InternalPublish(object argument)
        {
            foreach (Action<object> strategy in PruneAndReturnStrategies())
            {
                strategy(argument);
            }
        }

        /// <summary>Removes the first subscription whose delegate equals the given one.</summary>
        internal void InternalUnsubscribe(Delegate subscriber)
        {
            lock (_subscriptions)
            {
                EventSubscription found = _subscriptions.FirstOrDefault(s => s.Action.TargetEquals(subscriber));
                if (found != null) _subscriptions.Remove(found);
            }
        }

        internal bool InternalContains(Delegate subscriber)
        {
            lock (_subscriptions)
            {
                return _subscriptions.Any(s => s.Action.TargetEquals(subscriber));
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                EventSubscription found = _subscriptions.FirstOrDefault(s => s.Token == token);
                if (found != null) _subscriptions.Remove(found);
            }
        }

        private List<Action<object>> PruneAndReturnStrategies()
        {
            var strategies = new List<Action<object>>();
            lock (_subscriptions)
            {
                for (int i = _subscriptions.Count - 1; i >= 0; i--)
                {
                    Action<object> strategy = _subscriptions[i].GetExecutionStrategy();
                    if (strategy == null) _subscriptions.RemoveAt(i);
                    else strategies.Add(strategy);
                }
            }
            return strategies;
        }
    }
}
