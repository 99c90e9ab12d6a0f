/*
 * Backs the operation-menu ordering screen in the MaskHost mask. On navigation it loads the stored
 * menu order from DictionaryService into an observable list of title and type pairs. Saving writes
 * the list's current order under a config key chosen by business version, publishes
 * RefreshOperationMenusEvent with it, closes the mask and shows a toast. Closing compares the list
 * with the stored order and offers to save when they differ. Reset saves and publishes the default
 * menu after a confirmation, and an OperationCloseEvent runs the same close flow as the close
 * button.
 */
using Cashier.Core.Event;
using Cashier.Main.Mask;
using Cashier.Model;
using Cashier.Service.Sys;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Cashier.Main.ViewModels.OperationArea
{
    public class OperationAreaMainViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly NavManager _navManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly DictionaryService _dictionaryService = new DictionaryService();
        private ObservableCollection<OperationMenu> _operationMenu;

        public ObservableCollection<OperationMenu> OperationMenu
        {
            get => _operationMenu;
            set
            {
                if (Equals(_operationMenu, value)) return;
                _operationMenu = value;
                // Bindings re-read the command properties along with the list whenever the list is
                // replaced.
                OnPropertyChanged(nameof(CloseCmd));
                OnPropertyChanged(nameof(SaveSortCmd));
                OnPropertyChanged(nameof(OperationMenu));
            }
        }

        private int _menuNumber;
        public int MenuNumber
        {
            get => _menuNumber;
            set
            {
                if (_menuNumber == value)
                    return;
                _menuNumber = value;
                this.OnPropertyChanged(nameof(MenuNumber));
            }
        }

        public OperationAreaMainViewModel(NavManager navManager, IEventAggregator eventAggregator) :base(null)
        {
            _navManager = navManager;
            _eventAggregator = eventAggregator;

            // Subscribed once in the constructor; OnCloseChanged runs the same close flow as
            // CloseCmd.
            _eventAggregator.GetEvent<OperationCloseEvent>().Subscribe(OnCloseChanged);
        }

        private void OnCloseChanged()
        {
            PerformCloseCmd();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            List<OperationMenus> operationMenus = _dictionaryService.GetOperationMenus();
            // Each title comes from the menu value's description, and the order follows the list
            // GetOperationMenus returns.
            OperationMenu = new ObservableCollection<OperationMenu>(operationMenus.Select(key => new OperationMenu
            {
                Title = key.GetDescription(),
                OperationType = key
            }));
            // Kept equal to the number of items loaded at navigation.
            MenuNumber = OperationMenu.Count;
        }

        private DelegateCommand closeCmd;
        public ICommand CloseCmd
        {
            // Created once and cached, unlike SaveSortCmd and ResetCmd, which return a new command
            // on every get.
            get { return closeCmd ?? (closeCmd = new DelegateCommand(PerformCloseCmd)); }
        }

        private void PerformCloseCmd()
        {
            // Relies on OnNavigatedTo having filled OperationMenu beforehand.
            var operationMenus = OperationMenu.Select(menu => menu.OperationType).ToList();
            var dataBase = _dictionaryService.GetOperationMenus();
            // SequenceEqual compares position by position. A stored order of A, B, C against a
            // current order of B, A, C differs, so the save prompt appears. Confirming saves, and
            // the save path closes the mask itself, hence the return. The same order or a
            // cancelled prompt falls through to close without saving.
            if (!dataBase.SequenceEqual(operationMenus) && CyMessageBox.Show(LocalizationHelper.GetStringByValue("是否保存排序？", "zh-CN"), LocalizationHelper.GetStringByValue("您已对排序进行了调整，是否保存？", "zh-CN"), CyMessageBoxButton.OKCancle, "保存", Strings.Common_Cancel))
            {
                PerformSaveSortCmd();
                return;
            }
         
            _navManager.CloseMask("MaskHost");
        }

        public void SaveOperationMenus(List<OperationMenus> keys)
        {
            // The Company version stores under OperationSort and any other version under
            // OperationSort_Fw, so each version keeps its own order as JSON.
            if (Infrastructure.Global.GlobalObject.SaleConfig.BusinessVersion == Infrastructure.Model.BusinessVersion.Company)
            {
                _dictionaryService.SaveConfig("OperationSort", keys.ToJson());
            }
            else
            {
                _dictionaryService.SaveConfig("OperationSort_Fw", keys.ToJson());
            }
        }
        public ICommand SaveSortCmd
        {
            get
            {
                return new DelegateCommand(PerformSaveSortCmd);
            }
        }



        public ICommand ResetCmd
        {
            get
            {
                return new DelegateCommand(ResetMethod);
            }
        }

        private void ResetMethod()
        {
            // Cancelling the confirmation leaves the stored order, the list and the mask as they
            // are.
            if (CyMessageBox.Show(Strings.OKCancelDialog6, CyMessageBoxButton.OKCancle, Strings.Common_Confirm, Strings.Common_Cancel))
            {
                var operationMenus = _dictionaryService.GetDefaultMenu();
                SaveOperationMenus(operationMenus);
                // Subscribers receive the same default list that was just saved.
                _eventAggregator.GetEvent<RefreshOperationMenusEvent>().Publish(operationMenus);
                _navManager.CloseMask("MaskHost");
                Toast.Show("保存成功", IconTypeEnum.Success);
            }
        }

        private void PerformSaveSortCmd()
        {
            // Saves the order as currently held in OperationMenu, the same list the close
            // comparison checks against storage.
            List<OperationMenus> operationMenus = OperationMenu.Select(x => x.OperationType).ToList();
            SaveOperationMenus(operationMenus);
            _eventAggregator.GetEvent<RefreshOperationMenusEvent>().Publish(operationMenus);
            _navManager.CloseMask("MaskHost");
            Toast.Show("保存成功", IconTypeEnum.Success);
        }
    }

    /// <summary>
    /// One entry of the menu list: the display title and the menu value it stands for. Only
    /// OperationType is saved.
    /// </summary>
    public class OperationMenu
    {
        public string Title { get; set; }

        public OperationMenus OperationType { get; set; }
    }
}
