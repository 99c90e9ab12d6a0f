// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using Prism.Common;

namespace Prism.Regions
{
    /// <summary>A view or view model told about navigation to and from it.</summary>
    public interface INavigationAware
    {
        /// <summary>Whether this existing view should be reused for the navigation request.</summary>
        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedTo(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    /// <summary>Parameters handed to the navigated views (also read from the query of the target).</summary>
    public class NavigationParameters : ParametersBase
    {
        public NavigationParameters()
        {
        }

        public NavigationParameters(string query)
            : base(query)
        {
        }
    }

    /// <summary>
    /// One navigation: its service, its target and its parameters. The parameters are a new list:
    /// those of the target's query, then the given ones; a context without a region's navigation
    /// service or without a target has an empty list.
    /// </summary>
    public class NavigationContext
    {
        public NavigationContext(IRegionNavigationService navigationService, Uri uri)
            : this(navigationService, uri, null)
        {
        }

        public NavigationContext(IRegionNavigationService navigationService, Uri uri, NavigationParameters navigationParameters)
        {
            NavigationService = navigationService;
            Uri = uri;
            Parameters = uri != null ? UriParsing.ParseQuery(uri) : null;
            if (Parameters == null || NavigationService == null || NavigationService.Region == null)
            {
                Parameters = new NavigationParameters();
                return;
            }
            if (navigationParameters != null)
            {
                foreach (KeyValuePair<string, object> parameter in navigationParameters)
                    Parameters.Add(parameter.Key, parameter.Value);
            }
        }

        public IRegionNavigationService NavigationService { get; }

        public Uri Uri { get; }

        public NavigationParameters Parameters { get; }
    }

    /// <summary>How a navigation ended: Result true on success, false otherwise.</summary>
    public class NavigationResult
    {
        public NavigationResult(NavigationContext context, bool? result)
        {
            Context = context;
            Result = result;
        }

        public bool? Result { get; }

        public NavigationContext Context { get; }
    }

    internal static class UriParsing
    {
        internal static NavigationParameters ParseQuery(Uri uri)
        {
            string text = uri.IsAbsoluteUri ? uri.Query : uri.OriginalString;
            int mark = text.IndexOf('?');
            return new NavigationParameters(mark < 0 ? string.Empty : text.Substring(mark + 1));
        }

        /// <summary>The view name of a target: its path without query, without leading '/'.</summary>
        internal static string GetContract(Uri uri)
        {
            Uri absolute = uri.IsAbsoluteUri ? uri : new Uri(new Uri("http://localhost", UriKind.Absolute), uri);
            return Uri.UnescapeDataString(absolute.AbsolutePath).TrimStart('/');
        }
    }
}
