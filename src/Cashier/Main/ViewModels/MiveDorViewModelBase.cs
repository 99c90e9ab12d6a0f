/*
 * Abstract base for view models that may be given a Prism region manager; it adds a typed lookup
 * of a region's active view, a success toast, and a fixed list of serial baud rates.
 */
using Cashier.Core.Event;
using Cashier.Service;
using Cashier.UI.ViewModel;
using Cashier.UIPro.Prompt;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;

namespace Cashier.Main.ViewModels
{
    public abstract class MiveDorViewModelBase(IRegionManager regionManager = null) : LibViewModelBase()
    {
        protected readonly IRegionManager _regionManager = regionManager;
        protected IRegionManager RegionManager => _regionManager;
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        #region 虚拟接口
        /// <summary>
        /// Gives null when no region manager was passed or the region name is not registered;
        /// otherwise gives the first active view of type T in that region.
        /// </summary>
        protected T GetView<T>(string regionName) where T : class
        {
            if (_regionManager == null) return default;
            if (!_regionManager.Regions.ContainsRegionWithName(regionName)) return default;
            return _regionManager.Regions[regionName].ActiveViews.OfType<T>().FirstOrDefault();
        }
        #endregion
        public void ShowToast(string tipContent)
        {
            Toast.Show(tipContent, IconTypeEnum.Success);
        }

        public List<int> InitBaunds()
        {
            return
            [
                2400,
                4800,
                9600,
                19200,
                38400,
                57600,
                115200,
            ];
        }
    }
}
