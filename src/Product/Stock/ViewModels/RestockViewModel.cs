/*
 * Provides an empty Prism navigation target: IsNavigationTarget returns true so an existing
 * instance is reused, and both navigation callbacks do nothing.
 */
using Cashier.Common.Base;
using Cashier.Common.Toast;
using Prism.Commands;
using Prism.Regions;
using Prism.Ioc;
using Product.Core.Interfaces;
using Prism.Events;
using Product.Model;
using Product.Model.Response;

namespace Product.Stock.ViewModels
{
    public class RestockViewModel : ProductBaseViewModel, INavigationAware
    {
        #region IsNavigationTarget/OnNavigatedFrom

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        #endregion

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
    }
}
