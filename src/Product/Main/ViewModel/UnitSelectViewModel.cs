/*
 * Backs a unit picker shown over a masked region. OnNavigatedTo takes the unit list, a result
 * callback and a close-region flag from the navigation parameters. Picking a unit hands the
 * clicked value to the callback and then closes the view. Which region is closed depends only on
 * whether "CloseRegion" was passed with a non-empty value.
 */
using Product.Controls.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Product.Core.Interfaces;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Product.Model;

namespace Product.Main.ViewModel
{
    public class UnitSelectViewModel : Product.Model.ProductBaseViewModel, INavigationAware
    {
        private readonly INavRegionManager _navRegionManager;
        private Action<object> _resultCallback;

        public UnitSelectViewModel(INavRegionManager navRegionManager)
        {
            _navRegionManager = navRegionManager;
            InitCommand();
        }

        /// <summary>
        /// Static, so all instances share this value. Only its emptiness matters: empty closes
        /// "MaskHost", and anything else closes "PayResultRegion". OnNavigatedTo resets it on each
        /// navigation.
        /// </summary>
        public static string CloseRegion = string.Empty;

        private ICommand _selectedUnitCommand;

        public ICommand SelectedUnitCommand
        {
            get
            {
                return _selectedUnitCommand;
            }
            private set
            {
                if (object.Equals(_selectedUnitCommand, value))
                    return;
                _selectedUnitCommand = value;
                OnPropertyChanged();
            }
        }

        private ICommand _closeCmd;

        public ICommand CloseCmd
        {
            get
            {
                return _closeCmd;
            }
            private set
            {
                if (object.Equals(_closeCmd, value))
                    return;
                _closeCmd = value;
                OnPropertyChanged();
            }
        }

        private List<ProductUnitModel> _units;

        public List<ProductUnitModel> Units
        {
            get
            {
                return _units;
            }
            set
            {
                if (object.Equals(_units, value))
                    return;
                SetProperty(ref _units, value);
            }
        }

        private void InitCommand()
        {
            SelectedUnitCommand = new DelegateCommand<object>(SelectedUnitMethod);
            CloseCmd = new DelegateCommand(CloseMethod);
        }

        private void CloseMethod()
        {
            // A caller passing any non-empty "CloseRegion" string gets "PayResultRegion" closed,
            // whatever the string says.
            if (string.IsNullOrEmpty(CloseRegion))
            {
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "UnitSelectView", true);
            }
            else
            {
                _navRegionManager.CloseNavMaskHostRegion("PayResultRegion", "UnitSelectView", true);
            }
        }

        /// <summary>
        /// 单位选择
        /// </summary>
        /// <param name="parameter"></param>
        private void SelectedUnitMethod(object parameter)
        {
            // The callback runs before closing, so the caller receives the chosen unit while the
            // view is still shown. A null callback is skipped and the view still closes.
            _resultCallback?.Invoke(parameter);
            CloseMethod();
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
            NavigationParameters parameters = navigationContext.Parameters;
            // Replaced on every navigation, and null when the caller passes no "callback".
            _resultCallback = parameters.GetValue<Action<object>>("callback");
            var units = parameters.GetValue<List<ProductUnitModel>>("Units");
            // Without "Units", the list from an earlier navigation stays bound.
            if (units != null)
            {
                Units = units;
            }
            var unitType = parameters.GetValue<string>("CloseRegion");
            if (!string.IsNullOrEmpty(unitType))
            {
                CloseRegion = unitType;
            }
            else
            {
                CloseRegion = "";
            }
        }
    }
}
