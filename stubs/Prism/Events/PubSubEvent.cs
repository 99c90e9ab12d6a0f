// Stand-in for Prism (Prism.Core): only the members this program calls.
namespace Prism.Events
{
    /// <summary>An event without payload.</summary>
    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action) => Subscribe(action, ThreadOption.PublisherThread);

        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption) => Subscribe(action, threadOption, false);

        public virtual SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            var actionReference = new DelegateReference(action, keepSubscriberReferenceAlive);
            return InternalSubscribe(new EventSubscription(actionReference, null, threadOption,
                (a, _) => __ => ((Action)a)()));
        }

        public virtual void Publish() => InternalPublish(null);

        public virtual void Unsubscribe(Action subscriber) => InternalUnsubscribe(subscriber);

        public virtual bool Contains(Action subscriber) => InternalContains(subscriber);
    }

    /// <summary>An event carrying a payload of type TPayload; a subscriber may filter the payloads it gets.</summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => Subscribe(action, ThreadOption.PublisherThread);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption) =>
            Subscribe(action, threadOption, false);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive) =>
            Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption,
            bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            var actionReference = new DelegateReference(action, keepSubscriberReferenceAlive);
            DelegateReference filterReference = filter == null ? null : new DelegateReference(filter, keepSubscriberReferenceAlive);
            return InternalSubscribe(new EventSubscription(actionReference, filterReference, threadOption,
                (a, f) => argument =>
                {
                    TPayload payload = argument is TPayload typed ? typed : default;
                    if (f == null || ((Predicate<TPayload>)f)(payload)) ((Action<TPayload>)a)(payload);
                }));
        }

        public virtual void Publish(TPayload payload) => InternalPublish(payload);

        public virtual void Unsubscribe(Action<TPayload> subscriber) => InternalUnsubscribe(subscriber);
    }
}
