/*
 * Extension methods on Prism's IRegionManager and IRegion that open, activate, deactivate and
 * remove views in named regions. Views are found by their runtime type's short name. When a view's
 * DataContext implements INavigationAware, it is given OnNavigatedTo or OnNavigatedFrom with a
 * NavigationContext whose relative Uri is that type name plus the caller's parameters. CloseRegion
 * forwards to DeactivateWithParameters.
 */
using Newtonsoft.Json;
using Prism.Regions;
using System.Linq;
using System.Windows;
namespace System;

public static partial class NavigationExtensions
{
     public static void OpenRegin(this IRegionManager region, string RegionName, string viewName, NavigationParameters? parameters = null)
    {
        region.RequestNavigate(RegionName, viewName, parameters);
    }
    public static void GoBack(this IRegionManager region, string RegionName, string viewName)
    {
        // The null check below only returns early if the region lookup yields null instead of
        // throwing.
        IRegion? targetRegion = region.Regions[RegionName];
        if (targetRegion is null)
        {
            return;
        }
        // The match uses the short type name. "PrinterView" matches any view class with that name,
        // whatever its namespace.
        object activeView = targetRegion.Views.FirstOrDefault(v => v.GetType().Name == viewName);
        if (activeView != null)
        {
            targetRegion.Deactivate(activeView);
        }
        else
        {
            // A missing view is an error here, unlike a missing region, which returns silently.
            throw new InvalidOperationException($"{viewName} is not found");
        }
    }
    public static void Cancel(this IRegionManager region)
    {
         
        if(region.Regions["PrinterMainRegion"] != null)
        {
            region.RequestNavigate("PrinterMainRegion", "PrinterView");
        }
    }
    public static void ActivateWithParameters(this IRegion region, FrameworkElement view, NavigationParameters? parameters = null)
    {
        // The view is added only if absent, so calling this again does not add a duplicate.
        if(!region.Views.Contains(view))
        {
            region.Add(view);
        }
        var navigationService = region.NavigationService;
        if(view.DataContext is INavigationAware navigationAware)
        {
            // The view model is notified before Activate runs.
            var navigationContext = new NavigationContext(navigationService, new Uri(view.GetType().Name, UriKind.Relative), parameters);
            navigationAware.OnNavigatedTo(navigationContext);
        }
        region.Activate(view);
    }

    public static void DeactivateWithParameters(this IRegionManager region, string RegionName, NavigationParameters? parameters = null, FrameworkElement? frameworkElement = null, bool IsRemove = false)
    {
        if(!region.Regions.ContainsRegionWithName(RegionName))
        {
            return;
        }
        var targetRegion = region.Regions[RegionName];
        // With no element given, the first active view is the target and may be null.
        if (frameworkElement == null)
        {
            var activeView = targetRegion.ActiveViews.FirstOrDefault();
            if (activeView is FrameworkElement view)
            {
                var navigationContext = new NavigationContext(targetRegion.NavigationService, new Uri(activeView.GetType().Name, UriKind.Relative), parameters) ;
                if (view.DataContext is INavigationAware navigationAware)
                {
                    navigationAware?.OnNavigatedFrom(navigationContext);
                }
                frameworkElement = view;
            }
        }
        else
        {
            if(frameworkElement.DataContext is INavigationAware view)
            {
                var navigationContext = new NavigationContext(targetRegion.NavigationService, new Uri(frameworkElement.GetType().Name, UriKind.Relative), parameters);
                view.OnNavigatedFrom(navigationContext);
            }
        }
        // If the region has no active views, Deactivate is skipped.
        if (targetRegion.ActiveViews.Any())
        {
            targetRegion.Deactivate(frameworkElement);
        }
        // Removal only happens when a target was resolved.
        if(IsRemove && frameworkElement != null)
        {
            targetRegion.Remove(frameworkElement);
        }
    }
    public static void CloseRegion(this IRegionManager region,string RegionName, NavigationParameters? parameters = null, FrameworkElement? frameworkElement = null, bool IsRemove = false)
    {
        DeactivateWithParameters(region, RegionName, parameters,frameworkElement, IsRemove);
    }



}
