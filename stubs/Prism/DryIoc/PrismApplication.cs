// Stand-in for Prism (Prism.DryIoc/Prism.Wpf): only the members this program calls.
using System.Windows;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Prism.DryIoc
{
    /// <summary>
    /// Application that starts Prism, in Prism 8's order: on start-up it sets up the container,
    /// registers Prism's services and the application's types, fills the module catalog, creates
    /// the shell (its view model wired by convention when it has no DataContext), gives it the
    /// region manager, initializes it (MainWindow = shell), initializes the modules (for each:
    /// RegisterTypes, then OnInitialized) and finally calls OnInitialized (shows the shell).
    /// </summary>
    public abstract class PrismApplication : Application
    {
        private IContainerExtension _containerExtension;
        private IModuleCatalog _moduleCatalog;

        public IContainerProvider Container => _containerExtension;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ContainerLocator.SetContainerExtension(() => new DryIocContainerExtension());
            _containerExtension = ContainerLocator.Current;
            _moduleCatalog = new ModuleCatalog();
            RegisterRequiredTypes(_containerExtension);
            RegisterTypes(_containerExtension);
            ConfigureModuleCatalog(_moduleCatalog);

            Window shell = CreateShell();
            if (shell != null)
            {
                ViewModelLocator.AutowireViewModel(shell);
                RegionManager.SetRegionManager(shell, _containerExtension.Resolve<IRegionManager>());
                RegionManager.UpdateRegions();
                InitializeShell(shell);
            }

            _containerExtension.Resolve<IModuleManager>().Run();
            OnInitialized();
        }

        /// <summary>Registers Prism's own services: the module catalog and manager, the event aggregator, the region manager, the dialog service and the default dialog window.</summary>
        protected virtual void RegisterRequiredTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance(_moduleCatalog);
            containerRegistry.RegisterSingleton<IModuleManager, ModuleManager>();
            containerRegistry.RegisterSingleton<IEventAggregator, EventAggregator>();
            containerRegistry.RegisterSingleton<IRegionManager, RegionManager>();
            containerRegistry.RegisterSingleton<IDialogService, DialogService>();
            containerRegistry.Register<IDialogWindow, DialogWindow>();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
        }

        protected abstract Window CreateShell();

        protected virtual void InitializeShell(Window shell)
        {
            MainWindow = shell;
        }

        protected virtual void OnInitialized()
        {
            MainWindow?.Show();
        }
    }
}
