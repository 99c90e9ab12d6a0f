// Stand-in for Prism (Prism.Core/Prism.Wpf): only the members this program calls.
using System.Reflection;

namespace Prism.Modularity
{
    /// <summary>A module of the catalog: its name and its class's assembly-qualified name.</summary>
    public interface IModuleInfo
    {
        string ModuleName { get; }

        string ModuleType { get; }
    }

    public class ModuleInfo : IModuleInfo
    {
        public ModuleInfo(string moduleName, string moduleType)
        {
            ModuleName = moduleName ?? throw new ArgumentNullException(nameof(moduleName));
            ModuleType = moduleType ?? throw new ArgumentNullException(nameof(moduleType));
        }

        public string ModuleName { get; }

        public string ModuleType { get; }
    }

    /// <summary>The modules the application loads at start-up, in the order they were added.</summary>
    public interface IModuleCatalog
    {
        IEnumerable<IModuleInfo> Modules { get; }

        IModuleCatalog AddModule(IModuleInfo moduleInfo);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<IModuleInfo> _modules = new List<IModuleInfo>();

        public IEnumerable<IModuleInfo> Modules => _modules.ToArray();

        public IModuleCatalog AddModule(IModuleInfo moduleInfo)
        {
            if (moduleInfo == null) throw new ArgumentNullException(nameof(moduleInfo));
            // A duplicate name throws here, at the time it is added, as InvalidOperationException;
            // Prism's catalog accepts the add and throws DuplicateModuleException with this
            // message only when it validates its modules during initialization.
            if (_modules.Any(m => string.Equals(m.ModuleName, moduleInfo.ModuleName, StringComparison.Ordinal)))
                throw new InvalidOperationException($"A duplicated module with name {moduleInfo.ModuleName} has been found by the loader.");
            _modules.Add(moduleInfo);
            return this;
        }
    }

    public static class ModuleCatalogExtensions
    {
        public static IModuleCatalog AddModule<T>(this IModuleCatalog catalog) where T : IModule =>
            catalog.AddModule(typeof(T));

        /// <summary>Adds a module class under its [Module] name, else its class name.</summary>
        public static IModuleCatalog AddModule(this IModuleCatalog catalog, Type moduleType)
        {
            if (moduleType == null) throw new ArgumentNullException(nameof(moduleType));
            if (!typeof(IModule).IsAssignableFrom(moduleType))
                throw new ArgumentException($"{moduleType.FullName} does not implement IModule.", nameof(moduleType));
            string name = moduleType.GetCustomAttribute<ModuleAttribute>()?.ModuleName;
            return catalog.AddModule(new ModuleInfo(string.IsNullOrEmpty(name) ? moduleType.Name : name, moduleType.AssemblyQualifiedName));
        }
    }
}
