// Stand-in for Prism (Prism.Core): only the members this program calls.
namespace Prism.Ioc
{
    /// <summary>Generic shorthands of IContainerProvider.</summary>
    public static class ContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));
    }

    /// <summary>Generic shorthands of IContainerRegistry.</summary>
    public static class ContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterInstance<TInterface>(this IContainerRegistry registry, TInterface instance) =>
            registry.RegisterInstance(typeof(TInterface), instance);

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry) =>
            registry.RegisterSingleton(typeof(T), typeof(T));

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
            registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry, Func<IContainerProvider, object> factoryMethod) =>
            registry.RegisterSingleton(typeof(T), factoryMethod);

        public static IContainerRegistry Register(this IContainerRegistry registry, Type type, string name) =>
            registry.Register(type, type, name);

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
            registry.Register(typeof(TFrom), typeof(TTo));

        public static bool IsRegistered<T>(this IContainerRegistry registry) => registry.IsRegistered(typeof(T));
    }
}
