/*
 * Contract for navigating Prism regions by name: opening a titled view, optionally with a nested
 * content view, and closing it again.
 */
using Prism.Regions;

namespace ServiceMark.Share.Interfaces
{
    public interface ISmNavRegionManager
    {
        IRegionNavigationJournal Journal { get; }

        void NavProductRegion(string RegionName, string Title,string ViewName,string ContentRegionName = null, string ContentViewName = null,NavigationParameters? Params = null);

        void CloseNavRegion(string RegionName, string ViewName,bool Clear=false);

        void NavToServiceMarkMemberBuyView();
    }
}
