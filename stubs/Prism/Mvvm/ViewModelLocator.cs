// Stand-in for Prism (Prism.Core/Prism.Wpf): only the members this program calls.
using System.Collections.Concurrent;
using System.Globalization;
using System.Windows;
using Prism.Constants;
using Prism.Ioc;

namespace Prism.Mvvm
{
    /// <summary>
    /// Gives a view without a DataContext its view model, as Prism does for navigated views,
    /// dialogs and the shell: the type registered for the view (RegisterForNavigation/RegisterDialog
    /// with a view model), else the naming convention (namespace .Views. to .ViewModels., name plus
    /// "Model" when it ends in "View", else plus "ViewModel"), resolved through the container.
    /// </summary>
    internal static class ViewModelLocator
    {
        private static readonly ConcurrentDictionary<string, Type> Registered = new ConcurrentDictionary<string, Type>();

        internal static void Register(Type viewType, Type viewModelType)
        {
            Registered[viewType.ToString()] = viewModelType;
        }

        internal static void AutowireViewModel(object view)
        {
            if (!(view is FrameworkElement element) || element.DataContext != null) return;
            Type viewModelType = FindViewModelType(element.GetType());
            if (viewModelType == null) return;
            IContainerProvider container = ContainerLocator.Container ?? throw new InvalidOperationException(ErrorMessages.NoContainer);
            element.DataContext = container.Resolve(viewModelType);
        }

        private static Type FindViewModelType(Type viewType)
        {
            if (Registered.TryGetValue(viewType.ToString(), out Type registered)) return registered;
            string viewName = viewType.FullName;
            if (viewName == null) return null;
            viewName = viewName.Replace(".Views.", ".ViewModels.");
            string suffix = viewName.EndsWith("View", StringComparison.Ordinal) ? "Model" : "ViewModel";
            string viewModelName = string.Format(CultureInfo.InvariantCulture, "{0}{1}, {2}", viewName, suffix, viewType.Assembly.FullName);
            return Type.GetType(viewModelName);
        }
    }

    /// <summary>Runs an action on a view and on its DataContext, each when it is a T.</summary>
    internal static class MvvmHelpers
    {
        internal static void ViewAndViewModelAction<T>(object view, Action<T> action) where T : class
        {
            if (view is T viewAsT) action(viewAsT);
            if (view is FrameworkElement element && element.DataContext is T viewModelAsT) action(viewModelAsT);
        }
    }
}
