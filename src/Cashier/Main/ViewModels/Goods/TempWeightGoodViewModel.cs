/*
 * View model for a dialog that takes a price and weight for a temporary weighed item and hands
 * them back through a callback. OnNavigatedTo reads the product, the close callback and a flag
 * from the navigation parameters. It then fills Weight from the shopping cart's scale reading if
 * that reading is stable and positive, and queues focus on the view's text box. Each Weight
 * assignment recomputes a converted weight when the configured weigh unit differs from the
 * product's unit. Enter checks price and weight, invokes the callback with OK, and closes the mask
 * region.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Prism.Commands;
using Prism.DryIoc;
using Prism.Ioc;
using Cashier.Main.Views;
using Prism.Regions;
using Prism.Services.Dialogs;
using Prism.Mvvm;
using HandyControl.Controls;
using Cashier.Service;
using System.Windows;
using System.Windows.Controls;
using Prism.Navigation;
using Prism.Events;
using Cashier.Common.Util;
using Cashier.Common.Print;
using Infrastructure.DTO;
using Cashier.Infrastructure.Global;
using Infrastructure.DTO.Product;
using PropertyChanged;
using Cashier.UIPro.Prompt;
using Cashier.Main.Mask;
using Cashier.Main.Views.Goods;
using HardwareDevice.Enums;
using HardwareDevice.Common.Enums;

namespace Cashier.Main.ViewModels.Goods
{
    /// <summary>
    /// 添加临时商品弹窗
    /// </summary>
    public class TempWeightGoodViewModel : INavigationAware,INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected readonly IRegionManager _regionManager;

        private ShoppingCartViewModel _shoppingCartVM;
        private readonly IContainerProvider _containerProvider;

        NavManager _navManager;

        private TempWeightGoodView _weightGoodsView;

        /// <summary>
        /// Set again on every Weight assignment: true when the configured weigh unit differs from
        /// the product's unit name.
        /// </summary>
        private bool needConvertUnit = false;

        // 关闭弹框
        private Action<IDialogResult> RequestClose;

        private string _weight;
        public string Title => "添加临时商品";
        public string Amount { get; set; }
        public string Price { get; set; }
        /// <summary>
        /// Every assignment recalculates RealWeight and its visibility, and that reads
        /// ProductWeight, so ProductWeight must be set first.
        /// </summary>
        public string Weight
        {
            get => _weight;
            set
            {
                _weight = value;
                SetRealWeightVisibility();
            }
        }
        public PosProductModelDto ProductWeight { get; set; }
        public bool IsWeightGoods { get; set; }
        public string UnitName { get; set; }
        public string RealWeight { get; set; }
        public Visibility RealWeightVisibility { get; set; }
        public DelegateCommand CloseCommand { get; set; }
        public DelegateCommand InputEnterCmd { get; set; }
        public DelegateCommand ReGetWeightCmd { get; set; }
        private readonly Model.Context.UserService _userService = new();

        public TempWeightGoodViewModel(NavManager navManager, IRegionManager regionManager, IContainerProvider containerProvider)
        {
            _navManager = navManager;
            _regionManager = regionManager;
            _containerProvider = containerProvider;

            CloseCommand = new DelegateCommand(CloseMethod);
            InputEnterCmd = new DelegateCommand(InputEnterMethod);
            ReGetWeightCmd = new DelegateCommand(ReGetWeightMethod);
        }

        /// <summary>
        /// Sends Cancel to the caller's callback, then closes the MaskHost mask that holds this
        /// view.
        /// </summary>
        private void CloseMethod()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));

            _navManager.CloseMask("MaskHost");
        }

        private void InputEnterMethod()
        {
            if (string.IsNullOrWhiteSpace(Price))
            {
                Toast.Show("请输入商品价格");
                return;
            }

            if (string.IsNullOrWhiteSpace(Weight))
            {
                Toast.Show("请输入商品重量");
                return;
            }
            // Rejects text that converts to zero, such as "0.000", after the empty checks above.
            if (Weight.ToDecimal() == 0)
            {
                Toast.Show("商品重量不能为0");
                return;
            }
            //添加商品给快购,临时商品就只有下面三个有效数据
            IDialogParameters param = new DialogParameters();
            param.Add("result", false);//不是条码枪
            param.Add("Price", Price);
            param.Add("Weight", Weight);

            // The caller receives Price and Weight as the entered strings, not parsed numbers, and
            // the mask closes afterward.
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, param));

            _navManager.CloseMask("MaskHost");
        }
        //更新重量
        private void ReGetWeightMethod()
        {
            // Takes the scale's net weight only when the scale is stable and the weight is above
            // zero; "0.###" keeps at most three decimals, so 1.2500 becomes "1.25".
            if (_shoppingCartVM.weightStatus == WeightStatusNew.Stable && _shoppingCartVM.NetWeight > 0)
            { Weight = _shoppingCartVM.NetWeight.ToString("0.###"); }
            else { Toast.Show("重量不稳定"); }
        }

        /// <summary>
        /// 设置商品单位转换控件
        /// </summary>
        private void SetRealWeightVisibility()
        {
            // Throws if ProductWeight is null, which is why OnNavigatedTo assigns it before any
            // Weight is set.
            needConvertUnit = GlobalObject.SaleConfig.WeighUnitTypeNew != ProductWeight.puName;

            if (needConvertUnit && !string.IsNullOrEmpty(Weight))
            {
                RealWeightVisibility = Visibility.Visible;

                var tempWeight = Weight.ToDecimal();
                // Scales the entered weight by the ratio between the configured unit and the
                // product's unit: with a ratio of 2, "1.5" gives RealWeight "3".
                tempWeight *= GlobalObject.SaleConfig.WeighUnitTypeNew.GetRatio(ProductWeight.puName);
                RealWeight = tempWeight.ToString("0.###");
            }
            else
            {
                // Shown when the units match or the weight is empty; RealWeight keeps its previous
                // value while hidden.
                RealWeightVisibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Always returning true lets navigation reuse this instance each time instead of creating
        /// a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Clearing Weight runs its setter, which hides the converted-weight display for the
            // next opening.
            Amount = Price = Weight = string.Empty;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Assigned before Weight is filled below, because the Weight setter reads
            // ProductWeight's unit.
            ProductWeight = navigationContext.Parameters.GetValue<PosProductModelDto>("ProductWeight");
            RequestClose = navigationContext.Parameters.GetValue<Action<IDialogResult>>("Action");
            IsWeightGoods = navigationContext.Parameters.GetValue<bool>("IsWeightGoods");
            //强制使用配置信息中的
            UnitName = GlobalObject.SaleConfig.WeighUnitTypeNew.ToString();
           
            //读取秤重重量
            _shoppingCartVM = _containerProvider.Resolve<ShoppingCartViewModel>();

            // Applies the same stable-and-positive rule as ReGetWeightMethod; otherwise Weight
            // stays empty from the last OnNavigatedFrom.
            if (_shoppingCartVM.weightStatus == WeightStatusNew.Stable && _shoppingCartVM.NetWeight > 0)
            { Weight = _shoppingCartVM.NetWeight.ToString("0.###"); }

            // Finds the active view of this dialog in the MaskHost region so its input box can be
            // focused.
            var contentControl = _regionManager.Regions["MaskHost"].ActiveViews.OfType<TempWeightGoodView>().FirstOrDefault();

            if (contentControl != null)
            {
                _weightGoodsView = contentControl;

                if (_weightGoodsView.txt2 == null)
                {
                    return;
                }

                // Focus is queued at ContextIdle priority so it runs after pending higher-priority
                // dispatcher work such as rendering the newly shown view.
                Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    _weightGoodsView.txt2.Focus();
                }), System.Windows.Threading.DispatcherPriority.ContextIdle);
               
            }



        } 
    }
}
