/*
 * Connects a Prism navigation request to a PriceVolatileView. Navigation delivers a
 * PosProductModelDto under "Product" and a callback under "Action", and the view's Loaded event
 * hands over the view itself through LoadedCommand. Either event can come first, so each side
 * checks whether the other has already arrived. LoadedMethod initializes the view only if a
 * product is already stored. OnNavigatedTo pushes into the view only if a view is already stored.
 * The product, the callback and the view are kept in private fields that these methods share.
 */
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.Views;
using Infrastructure.DTO.Product;
using Prism.Commands;
using Prism.Common;
using Prism.Regions;
using System;
using System.Windows;

namespace Cashier.Main.ViewModels
{
    public class PriceVolatileViewModel : MiveDorViewModelBase, INavigationAware
    {
        private DelegateCommand<PriceVolatileView> _loadedCommand;
        public DelegateCommand<PriceVolatileView> LoadedCommand
        {
            get { return _loadedCommand; }
            set
            {
                if (Equals(_loadedCommand, value))
                {
                    return;
                }

                _loadedCommand = value;
                OnPropertyChanged(nameof(LoadedCommand));
            }
        }

        /// <summary>
        /// The constructor only wires LoadedCommand to LoadedMethod; the product and callback
        /// arrive later through navigation.
        /// </summary>
        public PriceVolatileViewModel():base(null)
        {
            LoadedCommand = new DelegateCommand<PriceVolatileView>(LoadedMethod);
        }
        #region 获取参数用的
        private PosProductModelDto _posProductModelDto;
        private PosProductModelDto PosProductModelDto
        {
            get { return _posProductModelDto; }
            set
            {
                if (Equals(_posProductModelDto, value))
                {
                    return;
                }

                _posProductModelDto = value;
                OnPropertyChanged(nameof(PosProductModelDto));
            }
        }
        private Action<PriceVolatileView> action;
        private Action<PriceVolatileView> Action
        {
            get { return action; }
            set
            {
                if (Equals(action, value))
                {
                    return;
                }

                action = value;
                OnPropertyChanged(nameof(Action));
            }
        }
        #endregion
        private PriceVolatileView _view;
        private PriceVolatileView View
        {
            get { return _view; }
            set
            {
                if (Equals(_view, value))
                {
                    return;
                }

                _view = value;
                OnPropertyChanged(nameof(View));
            }
        }
        /// <summary>
        /// If Loaded fires before navigation, the product is still null, so Init is skipped and
        /// only the view is stored; OnNavigatedTo then finishes the setup on the stored view.
        /// </summary>
        private void LoadedMethod(PriceVolatileView view)
        {
            if (PosProductModelDto !=null)
            {
                view.Init(PosProductModelDto);
                view.Action = Action;
            }
            View = view;
        }
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            PosProductModelDto = navigationContext.Parameters.GetValue<PosProductModelDto>("Product");
            Action = navigationContext.Parameters.GetValue<Action<PriceVolatileView>>("Action");
            if (View != null)
            {
                View.Init(PosProductModelDto);
                View.Action = Action;

            }
        }

        /// <summary>
        /// Returning true makes Prism reuse this instance for every request to the view, so
        /// OnNavigatedTo can run again on an already loaded view and take the View != null branch.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Only the view model's copy is cleared; the reference already handed to the view
            // through view.Action stays on the view.
            Action = null;
        }
    }
}
