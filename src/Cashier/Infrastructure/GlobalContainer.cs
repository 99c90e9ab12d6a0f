using Prism.Ioc;

namespace Cashier.Infrastructure
{
    /// <summary>
    /// The application's Prism container, for code that has none injected.
    /// </summary>
    public static class GlobalContainer
    {
        public static IContainerRegistry ContainerRegistry => ContainerLocator.Current;

        public static T Resolve<T>()
        {
            return ContainerLocator.Container.Resolve<T>();
        }

        /// <summary>
        /// Registers the instance under its own runtime type.
        /// </summary>
        public static void RegisterInstance(object instance)
        {
            ContainerLocator.Current.RegisterInstance(instance.GetType(), instance);
        }
    }
}
