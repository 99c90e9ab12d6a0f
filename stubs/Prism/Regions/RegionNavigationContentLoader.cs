// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using System.Globalization;
using System.Windows;
using Prism.Constants;
using Prism.DryIoc;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;

namespace Prism.Navigation.Regions
{
    /// <summary>
    /// Finds the view a navigation goes to: a view of the region whose class name (or full name,
    /// or the class registered under the target name) matches and that, with its view model,
    /// accepts the navigation (INavigationAware.IsNavigationTarget); otherwise a new view resolved
    /// from the container by the target name, given its view model when it has no DataContext,
    /// and added to the region.
    /// </summary>
    public static class RegionNavigationContentLoader
    {
        internal static object LoadContent(IRegion region, NavigationContext navigationContext)
        {
            if (region == null) throw new ArgumentNullException(nameof(region));
            if (navigationContext == null) throw new ArgumentNullException(nameof(navigationContext));
            IContainerExtension container = ContainerLocator.Current ?? throw new InvalidOperationException(ErrorMessages.NoContainer);
            string contract = UriParsing.GetContract(navigationContext.Uri);

            object existing = GetCandidates(region, contract, container).FirstOrDefault(view => IsTarget(view, navigationContext));
            if (existing != null) return existing;

            object view;
            try
            {
                view = container.Resolve(typeof(object), contract);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, ErrorMessages.NavigationTargetNotCreated, contract), e);
            }
            ViewModelLocator.AutowireViewModel(view);
            region.Add(view);
            return view;
        }

        private static IEnumerable<object> GetCandidates(IRegion region, string contract, IContainerExtension container)
        {
            List<object> candidates = region.Views.Where(v => IsMatch(v.GetType(), contract)).ToList();
            if (candidates.Count > 0) return candidates;
            Type registered = (container as DryIocContainerExtension)?.Instance.GetRegistrationType(contract);
            if (registered == null) return candidates;
            return region.Views.Where(v => IsMatch(v.GetType(), registered.FullName)).ToList();
        }

        private static bool IsMatch(Type viewType, string name) =>
            string.Equals(viewType.Name, name, StringComparison.Ordinal) || string.Equals(viewType.FullName, name, StringComparison.Ordinal);

        private static bool IsTarget(object view, NavigationContext navigationContext)
        {
            if (view is INavigationAware navigationAware && !navigationAware.IsNavigationTarget(navigationContext)) return false;
            if (!(view is FrameworkElement element)) return true;
            return !(element.DataContext is INavigationAware viewModel) || viewModel.IsNavigationTarget(navigationContext);
        }
    }
}
