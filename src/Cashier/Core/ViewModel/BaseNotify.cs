/*
 * Stores the region manager and event aggregator that derived view models receive through their
 * constructor, plus a public list for the Prism SubscriptionTokens they create.
 */
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System.Collections.Generic;

namespace Cashier.Core.ViewModel
{
    public class BaseNotify : BaseNotificationObject
    {
        public readonly IRegionManager _regionManager;
        public readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// The list starts empty, and subclasses such as BaseViewModel add to it.
        /// </summary>
        public List<SubscriptionToken> SubscriptionTokens = new();
        public BaseNotify(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            this._regionManager = regionManager;
            this._eventAggregator = eventAggregator;
        }
    }
}
