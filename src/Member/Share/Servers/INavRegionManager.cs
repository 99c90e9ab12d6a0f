/*
 * Contract for Prism region navigation. It exposes the navigation journal and navigates a region
 * to a view with a title, an optional nested content region and view, and parameters. It also
 * closes a view in a mask host region, optionally clearing it.
 */
using Prism.Regions;

namespace Member.Share.Servers
{
    public interface INavRegionManager
    {
        IRegionNavigationJournal Journal { get; }
        /// <summary>
        /// 55.xxx 跳转到订单界面，存在重载，用于参数跳转;
        /// 特定参数下，跳转后执行本界面存在的事件;
        /// </summary>
        void NavProductRegion(string RegionName, string Title, string ViewName, string ContentRegionName = null, string ContentViewName = null, NavigationParameters Params = null);

        /// <summary>
        /// 关闭RegionMask区域的界面
        /// </summary>
        void CloseNavMaskHostRegion(string RegionName, string ViewName, bool Clear = false);
    }
}
