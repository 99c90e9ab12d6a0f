// Stand-in for Prism (Prism.Core/Prism.Wpf): only the members this program calls.
using Prism.Ioc;

namespace Prism.Modularity
{
    /// <summary>Loads the catalog's modules.</summary>
    public interface IModuleManager
    {
        /// <summary>Creates each module of the catalog (constructor injection) and runs its RegisterTypes, then its OnInitialized.</summary>
        void Run();
    }

    public class ModuleManager : IModuleManager
    {
        private readonly IModuleCatalog _moduleCatalog;
        private readonly IContainerExtension _containerExtension;
        private readonly HashSet<string> _initialized = new HashSet<string>(StringComparer.Ordinal);

        public ModuleManager(IModuleCatalog moduleCatalog, IContainerExtension containerExtension)
        {
            _moduleCatalog = moduleCatalog ?? throw new ArgumentNullException(nameof(moduleCatalog));
            _containerExtension = containerExtension ?? throw new ArgumentNullException(nameof(containerExtension));
        }

        /// <summary>
        /// Runs every catalog module in catalog order. Prism's ModuleManager starts only the
        /// modules marked WhenAvailable, orders them by their dependencies and throws
        /// ModuleInitializeException when one fails.
        /// </summary>
        public void Run()
        {
            foreach (IModuleInfo moduleInfo in _moduleCatalog.Modules)
            {
                if (!_initialized.Add(moduleInfo.ModuleName)) continue;
                try
                {
                    Type moduleType = Type.GetType(moduleInfo.ModuleType, throwOnError: true);
                    var module = (IModule)_containerExtension.Resolve(moduleType);
                    module.RegisterTypes(_containerExtension);
                    module.OnInitialized(_containerExtension);
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException($"An exception occurred while initializing module '{moduleInfo.ModuleName}': {e.Message}", e);
                }
            }
        }
    }
}
