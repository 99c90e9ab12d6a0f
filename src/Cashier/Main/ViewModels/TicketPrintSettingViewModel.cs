/*
 * Exposes a string-parameter command that forwards a view name to a SettingViewModel resolved from
 * the Prism container, through its SetParamKeys method. The command is created lazily on first
 * read and reused afterwards. The navigation hooks only accept reuse of this instance and do
 * nothing on arrival or departure.
 */
using Cashier.Main;
using Cashier.Main.Mask;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
namespace Cashier.Main.ViewModels
{
    public class TicketPrintSettingViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly Mask.NavManager _navManager;
        private readonly IContainerProvider _containerProvider;
        public TicketPrintSettingViewModel(IContainerProvider containerProvider,IRegionManager regionManager, IEventAggregator eventAggregator ,Mask.NavManager navManager  )
        {
            this._containerProvider = containerProvider;
            this._regionManager = regionManager;
            this._eventAggregator = eventAggregator;
            this._navManager = navManager;
        }

        private DelegateCommand<string> settingCommand;
        /// <summary>
        /// 设置状态命令
        /// </summary>
        public DelegateCommand<string> SettingCommand
        {
            // The null-coalescing assignment creates the command on the first read and returns the
            // same instance afterwards. There is no setter, so no change notification is needed.
            get { return settingCommand ?? (settingCommand = new DelegateCommand<string>(SettingPrintModeMethod)); }
        }

        /// <summary>
        /// 设置打印方式对象
        /// </summary>
        /// <param name="viewName"></param>
        public void SettingPrintModeMethod(string viewName)
        {
                  
            // Which SettingViewModel instance receives the key depends on how that type is
            // registered in the container.
            var settingViewModel =_containerProvider.Resolve<SettingViewModel>();
            settingViewModel.SetParamKeys(viewName);
         

           

        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Lets Prism reuse this instance for any navigation request to its view.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
     
    }
}
