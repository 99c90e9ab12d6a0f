/*
 * Prism module that, on initialization, resolves the event aggregator and region manager from the
 * container and stores them in fields.
 */
using Prism.Ioc;
using Prism.Modularity;
using Prism.Events;
using Prism.Regions;

namespace Product.Detail
{
    public partial class ProductDetailModule : IModule
    {
        private IEventAggregator eventAggregator;
        private IRegionManager regionManager;
        /// <summary>
        /// Prism calls this after type registration, so both fields stay null until then.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
            eventAggregator= containerProvider.Resolve<IEventAggregator>();
            regionManager = containerProvider.Resolve<IRegionManager>();
        }
    }
}
