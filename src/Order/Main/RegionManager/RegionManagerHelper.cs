/*
 * Extension on Prism's IRegionManager that removes from a named region the first view whose
 * runtime type name equals the given name.
 */
using Prism.Regions;
using System.Linq;

namespace Order.Main.RegionManager
{
    public static class RegionManagerHelper
    {
        //根据region和viewname移除对应区域的view，避免重复创建
        public static void CloseRegion(this Prism.Regions.IRegionManager regionManager, string regionName, string viewName)
        {
            var region = regionManager.Regions[regionName];
            if (region != null)
            {
                // Compares the short type name without its namespace, and only the first match is
                // removed; any further views with that name stay in the region.
                object fristView = region.Views.FirstOrDefault(view => view.GetType().Name == viewName);
                if (fristView != null)
                {
                    region.Remove(fristView);
                }
            }
        }
    }
}
