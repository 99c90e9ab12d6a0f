/*
 * Prism module registered under the name ServiceMarkModule; its hook that runs after the container
 * is ready does nothing.
 */
using Prism.Ioc;
using Prism.Modularity;
using ServiceMark.Main.Views;

namespace ServiceMark.Main
{
    /// <summary>
    /// 服务标记模块初始化
    /// </summary>
    [Module(ModuleName = "ServiceMarkModule")]
    public partial class ServiceMarkModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
