// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace Prism.Ioc
{
    /// <summary>
    /// Registers views for region navigation and dialogs: each is registered as object under its
    /// name (default: the view's class name), with its view model when one is given.
    /// </summary>
    public static class ViewRegistrationExtensions
    {
        public static void RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) =>
            registry.RegisterForNavigation(typeof(TView), string.IsNullOrWhiteSpace(name) ? typeof(TView).Name : name);

        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null)
        {
            ViewModelLocator.Register(typeof(TView), typeof(TViewModel));
            registry.RegisterForNavigation<TView>(name);
        }

        public static void RegisterForNavigation(this IContainerRegistry registry, Type viewType, string name) =>
            registry.Register(typeof(object), viewType, name);

        public static void RegisterDialog<TView>(this IContainerRegistry registry, string name = null) =>
            registry.Register(typeof(object), typeof(TView), string.IsNullOrWhiteSpace(name) ? typeof(TView).Name : name);

        public static void RegisterDialog<TView, TViewModel>(this IContainerRegistry registry, string name = null)
            where TViewModel : IDialogAware
        {
            ViewModelLocator.Register(typeof(TView), typeof(TViewModel));
            registry.RegisterDialog<TView>(name);
        }

        public static void RegisterDialogWindow<TWindow>(this IContainerRegistry registry) where TWindow : IDialogWindow =>
            registry.Register(typeof(IDialogWindow), typeof(TWindow));
    }
}
