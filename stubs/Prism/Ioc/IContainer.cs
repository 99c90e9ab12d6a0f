// Stand-in for Prism (Prism.Core): only the members this program calls.
namespace Prism.Ioc
{
    /// <summary>Resolves registered services, and unregistered concrete classes by constructor injection.</summary>
    public interface IContainerProvider
    {
        object Resolve(Type type);

        object Resolve(Type type, string name);
    }

    /// <summary>Registers services: the last registration of a type (and name) wins.</summary>
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);

        IContainerRegistry RegisterSingleton(Type from, Type to);

        IContainerRegistry RegisterSingleton(Type type, Func<IContainerProvider, object> factoryMethod);

        IContainerRegistry Register(Type from, Type to);

        IContainerRegistry Register(Type from, Type to, string name);

        bool IsRegistered(Type type);

        bool IsRegistered(Type type, string name);
    }

    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
    }
}
