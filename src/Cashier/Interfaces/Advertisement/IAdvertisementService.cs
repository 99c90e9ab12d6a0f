using Infrastructure.Enums;
using System.Threading;
using System.Threading.Tasks;

namespace Cashier.Interfaces.Advertisement
{
    /// <summary>
    /// 广告服务。
    /// </summary>
    public interface IAdvertisementService
    {
        /// <summary>
        /// 初始化广告服务，并按需要从远端同步关闭切面池。
        /// </summary>
        /// <param name="synchronizeRemote">是否在初始化时优先同步远端切面池。</param>
        /// <param name="cancellationToken">取消令牌。</param>
        Task InitializeAsync(bool synchronizeRemote, CancellationToken cancellationToken = default);

        /// <summary>
        /// 获取指定模块当前应展示的广告。
        /// </summary>
        /// <param name="module">广告模块。</param>
        /// <param name="cancellationToken">取消令牌。</param>
        Task<AdvertisementInfo> GetAsync(AdvertisementModule module, CancellationToken cancellationToken = default);

        /// <summary>
        /// 记录广告关闭，并推送关闭信息到云端。
        /// </summary>
        /// <param name="advertisementNo">广告编号。</param>
        /// <param name="closeStatus">关闭状态。</param>
        /// <param name="cancellationToken">取消令牌。</param>
        Task CloseAsync(string advertisementNo, AdvertisementCloseStatus closeStatus, CancellationToken cancellationToken = default);

        /// <summary>
        /// 记录广告点击，并推送点击信息到云端。
        /// </summary>
        /// <param name="advertisementNo">广告编号。</param>
        /// <param name="cancellationToken">取消令牌。</param>
        Task RecordClickAsync(string advertisementNo, CancellationToken cancellationToken = default);
    }
}
