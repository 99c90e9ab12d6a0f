/*
 * Drives a quantity-entry dialog for a product. OnNavigatedTo reads the product, unit, weighing
 * mode and a decimal callback from the navigation parameters and sets up the screen. SetWeightWay
 * switches the input between decimal weight entry and whole-number counting.
 * SetRealWeightVisibility recomputes the converted weight and the subtotal each time
 * QuantityString changes. The live scale reading comes from the ShoppingCartViewModel resolved
 * from GlobalContainer, both when the dialog opens and when ReGetWeightCmd runs. Confirming parses
 * the text, passes the quantity to the callback and closes the mask; closing passes 0 instead.
 */
using Cashier.Common;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Goods;
using Cashier.Service.Product;
using Cashier.UI.Controls;
using HardwareDevice.Enums;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Prism.Commands;
using Prism.Common;
using Prism.Regions;
using Shared.Language.Strings;
using System;
using System.Windows;
using System.Windows.Input;
using HardwareDevice.Common.Enums;

namespace Cashier.Main.ViewModels
{
    public class ProductQuantityEditViewModel : MiveDorViewModelBase, INavigationAware
    {

        /// <summary>
        /// Cart view model whose weightStatus and NetWeight supply the scale reading copied into
        /// the input.
        /// </summary>
        private ShoppingCartViewModel _shoppingCartVM;
        private NavManager _navManager;
        /// <summary>
        /// Backing field of QuantityWindowTitle; SetWeightWay replaces this starting text whenever
        /// it runs.
        /// </summary>
        private string quantityWindowTitle = "商品数量";
        public ProductQuantityEditViewModel(NavManager navManager) : base(null)
        {
            this._navManager = navManager;
            // Commands are built once per instance, and because IsNavigationTarget returns true,
            // the same instance and commands serve every opening of the dialog.
            ReGetWeightCmd = new DelegateCommand(ReGetWeightMethod);
            LoadedCmd = new DelegateCommand(LoadedMethod);
            CloseCommand = new DelegateCommand(CloseMethod);
            ConfirmWindowCommand = new DelegateCommand(ConfirmWindowMethod);
            // Resolved once at construction; every later scale check reads this same reference.
            _shoppingCartVM = GlobalContainer.Resolve<ShoppingCartViewModel>();
        }
        /// <summary>
        /// Set by SetRealWeightVisibility. It is true only in weighing mode when the sales config's
        /// weighing unit differs from the product's UnitName.
        /// </summary>
        private bool needConvertUnit;

        #region Command
        private ICommand _reGetWeightCmd;

        public ICommand ReGetWeightCmd
        {
            get { return _reGetWeightCmd; }
            set
            {
                if (Equals(_reGetWeightCmd, value))
                {
                    return;
                }

                _reGetWeightCmd = value;
                OnPropertyChanged(nameof(ReGetWeightCmd));
            }
        }

        private ICommand _loadedCmd;
        public ICommand LoadedCmd
        {
            get { return _loadedCmd; }
            set
            {
                if (Equals(_loadedCmd, value))
                {
                    return;
                }

                _loadedCmd = value;
                OnPropertyChanged(nameof(LoadedCmd));
            }
        }

        private ICommand _closeCommand;
        public ICommand CloseCommand
        {
            get { return _closeCommand; }
            set
            {
                if (Equals(_closeCommand, value))
                {
                    return;
                }

                _closeCommand = value;
                OnPropertyChanged(nameof(CloseCommand));
            }
        }
        private ICommand _confirmWindowCommand;
        public ICommand ConfirmWindowCommand
        {
            get { return _confirmWindowCommand; }
            set
            {
                if (Equals(_confirmWindowCommand, value))
                {
                    return;
                }

                _confirmWindowCommand = value;
                OnPropertyChanged(nameof(ConfirmWindowCommand));
            }
        }
        /// <summary>
        /// Set by SetWeightWay: ShareData.WeightCanDecimal when weighing, true in any other mode.
        /// </summary>
        private bool _canDecimal;
        public bool CanDecimal
        {
            get { return _canDecimal; }
            set
            {
                if (_canDecimal == value)
                {
                    return;
                }

                _canDecimal = value;
                OnPropertyChanged(nameof(CanDecimal));
            }
        }


        #endregion
        private decimal _quantity;
        /// <summary>
        /// 计量数量
        /// </summary>
        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                if (Equals(_quantity, value))
                {
                    return;
                }

                _quantity = value;
                OnPropertyChanged(nameof(Quantity));

                // Keeps the text in step with the number; because QuantityString's setter calls
                // SetRealWeightVisibility, changing Quantity also refreshes the subtotal and the
                // converted weight.
                QuantityString = value.ToString();
            }
        }
        private string title;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Title
        {
            get { return title; }
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                {
                    return;
                }

                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// Backing field of Placeholder despite its name; SetWeightWay overwrites this starting
        /// text.
        /// </summary>
        private string quantityWindowTitle2 = "请输入重量";
        /// <summary>
        /// 计量弹框标题 显示的是称重或计数
        /// </summary>
        public string QuantityWindowTitle
        {
            get { return quantityWindowTitle; }
            set
            {
                if (string.Equals(quantityWindowTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                quantityWindowTitle = value;
                OnPropertyChanged(nameof(QuantityWindowTitle));
            }
        }

        /// <summary>
        /// 弹框默认文字  根据 计数或称重显示
        /// </summary>
        public string Placeholder
        {
            get { return quantityWindowTitle2; }
            set
            {
                if (string.Equals(quantityWindowTitle2, value, StringComparison.Ordinal))
                {
                    return;
                }

                quantityWindowTitle2 = value;
                OnPropertyChanged(nameof(Placeholder));
            }
        }
        private string  _quantityString;
        /// <summary>
        /// 输入的数量
        /// </summary>
        public string QuantityString
        {
            get { return _quantityString; }
            set
            {
                if (string.Equals(_quantityString, value, StringComparison.Ordinal))
                {
                    return;
                }

                _quantityString = value;
                OnPropertyChanged(nameof(QuantityString));

                // Every change of the entered text, including to null, recomputes RealWeight, its
                // visibility and Subtotal.
                SetRealWeightVisibility();
            }
        }

        private string _prodPriceString;
        public string ProdPriceString
        {
            get { return _prodPriceString; }
            set
            {
                if (string.Equals(_prodPriceString, value, StringComparison.Ordinal))
                {
                    return;
                }

                _prodPriceString = value;
                OnPropertyChanged(nameof(ProdPriceString));
            }
        }
        private decimal _prodPrice;
        public decimal ProdPrice
        {
            get { return _prodPrice; }
            set
            {
                if (Equals(_prodPrice, value))
                {
                    return;
                }

                _prodPrice = value;
                OnPropertyChanged(nameof(ProdPrice));
            }
        }
        private string _subtotal;
        /// <summary>
        /// 小计
        /// </summary>
        public string Subtotal
        {
            get { return _subtotal; }
            set
            {
                if (string.Equals(_subtotal, value, StringComparison.Ordinal))
                {
                    return;
                }

                _subtotal = value;
                OnPropertyChanged(nameof(Subtotal));
            }
        }
        /// <summary>
        /// Read from the "isAdd" parameter; OnConfirming checks a zero quantity only when this is
        /// true.
        /// </summary>
        private bool _isAdd;
        /// <summary>
        /// 是否添加商品
        /// </summary>
        public bool isAdd
        {
            get { return _isAdd; }
            set
            {
                if (_isAdd == value)
                {
                    return;
                }

                _isAdd = value;
                OnPropertyChanged(nameof(isAdd));
            }
        }
        private Visibility _weightWayVisibility;
        public Visibility WeightWayVisibility
        {
            get { return _weightWayVisibility; }
            set
            {
                if (_weightWayVisibility == value)
                {
                    return;
                }

                _weightWayVisibility = value;
                OnPropertyChanged(nameof(WeightWayVisibility));
            }
        }
        private string unitName;
        /// <summary>
        /// 真正的单位名称
        /// </summary>
        public string UnitName
        {
            get { return unitName; }
            set
            {
                if (string.Equals(unitName, value, StringComparison.Ordinal))
                {
                    return;
                }

                unitName = value;
                OnPropertyChanged(nameof(UnitName));
            }
        }
        private string _showUnitName;
        /// <summary>
        /// 用于输入框中显示的单位名称
        /// </summary>
        public string ShowUnitName
        {
            get { return _showUnitName; }
            set
            {
                if (string.Equals(_showUnitName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _showUnitName = value;
                OnPropertyChanged(nameof(ShowUnitName));
            }
        }
        private int _allowDecimal;
        /// <summary>
        /// 是否数量可以是小数
        /// </summary>
        public int allowDecimal
        {
            get { return _allowDecimal; }
            set
            {
                if (_allowDecimal == value)
                {
                    return;
                }

                _allowDecimal = value;
                OnPropertyChanged(nameof(allowDecimal));
            }
        }
        /// <summary>
        /// 数量限制
        /// </summary>
        private decimal _maxvalue;
        /// <summary>
        /// Set by SetWeightWay: ShareData.WeightMax when weighing, ShareData.QuantityDecimalMax in
        /// any other mode.
        /// </summary>
        public decimal QuantityMax
        {
            get { return _maxvalue; }
            set
            {
                if (Equals(_maxvalue, value))
                {
                    return;
                }

                _maxvalue = value;
                OnPropertyChanged(nameof(QuantityMax));
            }
        }
        private ProductWeightWay _weightWay;
        /// <summary>
        /// 计重计数方式
        /// </summary>
        public ProductWeightWay WeightWay
        {
            get { return _weightWay; }
            set
            {
                if (_weightWay == value)
                {
                    return;
                }

                _weightWay = value;
                OnPropertyChanged(nameof(WeightWay));

                // The setter returns early when the mode is unchanged, so SetWeightWay does not
                // run in that case; OnNavigatedTo therefore also calls it explicitly.
                SetWeightWay();

            }

        }
        private DataType _dataType;
        public DataType DataType
        {
            get { return _dataType; }
            set
            {
                if (_dataType == value)
                {
                    return;
                }

                _dataType = value;
                OnPropertyChanged(nameof(DataType));
            }
        }
        /// <summary>
        /// 只有重量可以输入小数点
        /// </summary>
        private bool _pointEnabled;
        public bool PointEnabled
        {
            get { return _pointEnabled; }
            set
            {
                if (_pointEnabled == value)
                {
                    return;
                }

                _pointEnabled = value;
                OnPropertyChanged(nameof(PointEnabled));
            }
        }
        /// <summary>
        /// Set by SetWeightWay: 3 when weighing, 0 otherwise.
        /// </summary>
        private long _decimals;

        public long Decimals
        {
            get { return _decimals; }
            set
            {
                if (_decimals == value)
                {
                    return;
                }

                _decimals = value;
                OnPropertyChanged(nameof(Decimals));
            }
        }
        private string _realWeight;

        public string RealWeight
        {
            get { return _realWeight; }
            set
            {
                if (string.Equals(_realWeight, value, StringComparison.Ordinal))
                {
                    return;
                }

                _realWeight = value;
                OnPropertyChanged(nameof(RealWeight));
            }
        }
        private Visibility _realWeightVisibility;

        public Visibility RealWeightVisibility
        {
            get { return _realWeightVisibility; }
            set
            {
                if (_realWeightVisibility == value)
                {
                    return;
                }

                _realWeightVisibility = value;
                OnPropertyChanged(nameof(RealWeightVisibility));
            }
        }
        private decimal _tare;
        public decimal Tare
        {
            get { return _tare; }
            set
            {
                if (Equals(_tare, value))
                {
                    return;
                }

                _tare = value;
                OnPropertyChanged(nameof(Tare));
            }
        }
        private long _tareUnitId;
        public long TareUnitId
        {
            get { return _tareUnitId; }
            set
            {
                if (_tareUnitId == value)
                {
                    return;
                }

                _tareUnitId = value;
                OnPropertyChanged(nameof(TareUnitId));
            }
        }
        /// <summary>
        /// Parses the entered text into Quantity first, so the value later given to the callback is
        /// what was typed. A zero is checked only when adding. The label is the weight label, or
        /// the count label when WeightWay is Count, and it goes with the raw text to
        /// PriceAssests.CheckWeightQuantity.
        /// </summary>
        protected override void OnConfirming()
        {
            Quantity = QuantityString.ToDecimal();
            if (isAdd && Quantity == 0)
            {
                string weightName = "重量";
                if (_weightWay == ProductWeightWay.Count)
                {
                    weightName = "计数";
                }
                PriceAssests.CheckWeightQuantity(this.QuantityString, weightName);
            }
        }


        /// <summary>
        /// Refreshes the converted weight and subtotal once the view loads, using whatever text and
        /// mode navigation has already set.
        /// </summary>
        private void LoadedMethod()
        {

            SetRealWeightVisibility();
        }
        /// <summary>
        /// 关闭弹窗
        /// </summary>
        private void CloseMethod()
        {
            // The caller's callback receives 0 on cancel before the region is closed through
            // CloseNavMaskHostRegion with this view's name.
            Close?.Invoke(0);
            _navManager.CloseNavMaskHostRegion("MaskHost", "ProductQuantityEditView", true);
        }
        /// <summary>
        /// 确认弹窗
        /// </summary>
        private void ConfirmWindowMethod()
        {
            // Must run before the callback so that Quantity reflects the current text.
            OnConfirming();

            Close?.Invoke(Quantity);

            _navManager.CloseMask("MaskHost");

        }
        /// <summary>
        /// Callback from the "Action" parameter: it receives the parsed quantity on confirm and 0
        /// on close, and it is cleared in OnNavigatedFrom.
        /// </summary>
        private Action<decimal> _close;
        private Action<decimal> Close
        {
            get { return _close; }
            set
            {
                if (Equals(_close, value))
                {
                    return;
                }

                _close = value;
                OnPropertyChanged(nameof(Close));
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {

            PosProductModelDto model = navigationContext.Parameters.GetValue<PosProductModelDto>("Product");
            Title = model.name;
            Close = navigationContext.Parameters.GetValue<Action<decimal>>("Action");
            // UnitName must be set before WeightWay, because the WeightWay setter runs
            // SetWeightWay, which copies UnitName into ShowUnitName in counting mode.
            UnitName = navigationContext.Parameters.GetValue<string>("UnitName");

            isAdd = navigationContext.Parameters.GetValue<bool>("isAdd");


            allowDecimal = navigationContext.Parameters.GetValue<int>("allowDecimal");
            // SetWeightWay later overwrites DataType, Decimals and PointEnabled read here, once
            // through the WeightWay setter and again through the explicit call below.
            DataType = navigationContext.Parameters.GetValue<DataType>("DataType");
            Decimals = navigationContext.Parameters.GetValue<long>("Decimals");

            PointEnabled = navigationContext.Parameters.GetValue<bool>("PointEnabled");
            Tare = navigationContext.Parameters.GetValue<decimal>("Tare");
            TareUnitId = navigationContext.Parameters.GetValue<long>("TareUnitld");
            WeightWay = navigationContext.Parameters.GetValue<ProductWeightWay>("WeightWay");

            // Example: a salePrice of 12.5 and a UnitName of "kg" give "¥12.5/kg".
            ProdPriceString = "¥" + model.salePrice.ToString() + "/" + UnitName;
            ProdPrice = model.salePrice;
            // Called explicitly because the WeightWay setter skips an unchanged mode, which would
            // leave labels, limits and ShowUnitName from the previous opening.
            SetWeightWay();
            // ProdPrice and UnitName are already set, so the subtotal recomputed through
            // QuantityString's setter uses this product's price.
            Quantity = navigationContext.Parameters.GetValue<decimal>("Quantity");
            // Set explicitly because the Quantity setter skips an equal value and would then not
            // refresh the text.
            QuantityString = Quantity.ToString();
            
            // The text is then replaced. If the scale reports a stable, positive net weight and
            // the mode isn't Count, the reading is shown with up to three decimals (0.4567 becomes
            // "0.457", 2 becomes "2"). Otherwise the field is cleared.
            if (_shoppingCartVM.weightStatus == WeightStatusNew.Stable && _shoppingCartVM.NetWeight > 0 &&
                WeightWay != ProductWeightWay.Count)
            {
                QuantityString = _shoppingCartVM.NetWeight.ToString("0.###");
            }
            else
            {
                QuantityString = null;
            }
            // Runs again explicitly because QuantityString's setter does nothing when the new text
            // equals the old one.
            SetRealWeightVisibility();

        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Dropping the callback means a later close or confirm on this reused instance invokes
            // nothing until OnNavigatedTo supplies a new one.
            Close = null;
        }
        /// <summary>
        /// 重新获取固定显示的重量
        /// </summary>
        private void ReGetWeightMethod()
        {
            // Same stable-and-positive test as on opening, but without the Count check; otherwise
            // a toast reports the unstable weight and the text stays as it was.
            if (_shoppingCartVM.weightStatus == WeightStatusNew.Stable && _shoppingCartVM.NetWeight > 0)
            {
                QuantityString = _shoppingCartVM.NetWeight.ToString("0.###");
            }
            else
            {
                ShowToast("重量不稳定");
            }
        }
        /// <summary>
        /// 设置界面文字、隐藏单位切换
        /// </summary>
        private void SetWeightWay()
        {
            // Weight mode gives three-decimal input with the point key, shows the sales config's
            // weighing unit beside the input, and makes the weight-way panel visible.
            if (_weightWay == ProductWeightWay.Weight)//称重
            {
                DataType = DataType.DEC;
                Decimals = 3;
                PointEnabled = true;
                QuantityWindowTitle = Strings.称重;
                Placeholder = Strings.ProductWinTip2;
                CanDecimal = ShareData.WeightCanDecimal;
                QuantityMax = ShareData.WeightMax;
                ShowUnitName = GlobalObject.SaleConfig.WeighUnitTypeNew;
                WeightWayVisibility = Visibility.Visible;
            }
            else
            {
                // Every mode other than Weight, Count included, gets whole-number input without
                // the point, the product's own unit, and a collapsed weight-way panel.
                DataType = DataType.LONG;
                Decimals = 0;
                PointEnabled = false;
                QuantityWindowTitle = Strings.计数;
                Placeholder = Strings.ProductWinTip1;
                CanDecimal = true;
                QuantityMax = ShareData.QuantityDecimalMax;
                ShowUnitName = UnitName;
                WeightWayVisibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 控制实时重量控件显示
        /// </summary>
        private void SetRealWeightVisibility()
        {
            // Weighing a product whose UnitName differs from WeighUnitTypeNew makes this true; in
            // any other mode, or with equal units, the entered text is priced as it stands.
            needConvertUnit = WeightWay == ProductWeightWay.Weight &&
                              GlobalObject.SaleConfig.WeighUnitTypeNew != UnitName;
            
            // Null or empty input skips conversion and takes the else branch, which hides
            // RealWeight.
            if (needConvertUnit && !string.IsNullOrEmpty(QuantityString))
            {
                RealWeightVisibility = Visibility.Visible;
                
                decimal quantity = QuantityString.ToDecimal();
                // Scales the amount entered in WeighUnitTypeNew by the ratio GetRatio returns for
                // UnitName. Example: with a ratio of 0.5, "3" becomes 1.5 and is shown as
                // RealWeight "1.5".
                quantity *= GlobalObject.SaleConfig.WeighUnitTypeNew.GetRatio(UnitName);
                
                RealWeight = quantity.ToString("0.###");

                // The subtotal is priced on the converted amount, then passed through Round2Money
                // and RemoveLastZero for display.
                Subtotal = (quantity * ProdPrice).Round2Money().ToString().RemoveLastZero();
            }
            else
            {
                RealWeightVisibility = Visibility.Collapsed;

                // Without conversion, the entered amount is multiplied by ProdPrice directly.
                // Example: "2" at a price of 3.5 gives 7 before Round2Money and RemoveLastZero
                // format it.
                Subtotal = (QuantityString.ToDecimal() * ProdPrice).Round2Money().ToString().RemoveLastZero();
            }
        }
    }
}
