/*
 * Contract over Prism region navigation: show a titled view in a named region, optionally fill a
 * nested content region with a view and parameters, and close the view again.
 */
using Prism.Regions;

namespace Product.Core.Interfaces
{
    public interface INavRegionManager
    {
        IRegionNavigationJournal Journal { get; }
        void NavProductRegion(string RegionName, string Title, string ViewName, string ContentRegionName = null, string ContentViewName = null, NavigationParameters Params = null);
        void CloseNavMaskHostRegion(string RegionName, string ViewName, bool Clear = false);
    }
}
