using Prism.Ioc;

namespace Cashier.Infrastructure
{
    /// <summary>
    /// 全局对象容器：应用启动时 Prism 设置的容器，供拿不到注入的地方取用和注册对象
    /// </summary>
    public static class GlobalContainer
    {
        /// <summary>
        /// 注册用的容器
        /// </summary>
        public static IContainerRegistry ContainerRegistry => ContainerLocator.Current;

        public static T Resolve<T>() => ContainerLocator.Container.Resolve<T>();

        /// <summary>
        /// 按对象的实际类型注册该实例
        /// </summary>
        public static void RegisterInstance(object instance)
        {
            ContainerLocator.Current.RegisterInstance(instance.GetType(), instance);
        }
    }
}
