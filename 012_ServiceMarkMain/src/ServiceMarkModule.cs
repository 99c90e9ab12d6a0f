using Prism.Ioc;
using Prism.Modularity;
using ServiceMark.Main.Command;
using ServiceMark.Main.Core.iView;
using ServiceMark.Main.Core.iVmodel;
using ServiceMark.Share.SocketProcess;
using ServiceMark.Main.Core.Server;
using ServiceMark.Main.iView;
using ServiceMark.Main.iVmodel;
using ServiceMark.Main.Views;
using ServiceMark.Main.Server;

namespace ServiceMark.Main
{
    /// <summary>
    /// 服务标记模块初始化
    /// </summary>
    [Module(ModuleName = "ServiceMarkModule")]
    public partial class ServiceMarkModule : IModule
    {
        /// <summary>
        /// Prism calls this after type registration; this module sets up nothing further once
        /// loaded.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
