// Stand-in for Prism (Prism.Core): only the members this program calls.
using Prism.Ioc;

namespace Prism.Modularity
{
    /// <summary>A module: registers its types, then sets itself up once every type is registered.</summary>
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }

    /// <summary>Names a module class in the catalog.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }
    }
}
