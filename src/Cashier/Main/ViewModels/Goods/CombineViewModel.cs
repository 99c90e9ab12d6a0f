/*
 * Backs a view shown in the "MaskHost" mask for one shopping-cart item. It displays the item's
 * name, unit, image address and price, converts the cart quantity into the configured weigh unit,
 * and keeps the weight and total up to date from scale readings. OnNavigatedTo fills the fields
 * from the "ProductInfo" navigation parameter while _loading is set, then subscribes to
 * ScaleManager weight events. Each accepted reading is turned into NetWeight and TotalPrice on the
 * UI thread. The enter command unsubscribes, publishes a CombineEvent carrying weight, price and
 * total, and closes the mask; the close command only closes the mask.
 */
using Cashier.Common.Util;
using NLog;
using Cashier.Core.Event;
using Cashier.Core.Model;
using Cashier.Infrastructure.Global;
using Cashier.Main.Mask;
using Cashier.Model.ViewBindable;
using HardwareDevice.EleScale;
using HardwareDevice.Enums;
using HardwareDevice.Common.Enums;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Cashier.UIPro.Prompt;
using HardwareDevice.EleScale.DataTransfer;
using Cashier.Model.Enums;

namespace Cashier.Main.ViewModels.Goods
{
    /// <summary>  
    /// 凑整VM  
    /// </summary>  
    public class CombineViewModel : INavigationAware, INotifyPropertyChanged
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public DelegateCommand? CloseCommand
        {
            get => _mCloseCommand;
            set
            {
                if (Equals(_mCloseCommand, value))
                {
                    return;
                }
                _mCloseCommand = value;
                OnPropertyChanged();
            }
        }

        public DelegateCommand? InputEnterCmd
        {
            get { return _mInputEnterCmd; }
            set
            {
                if (object.Equals(_mInputEnterCmd, value))
                {
                    return;
                }
                _mInputEnterCmd = value;
                OnPropertyChanged();
            }
        }

        private DelegateCommand? _mCloseCommand;
        private DelegateCommand? _mInputEnterCmd;

        private string? _mUnitName;
        private string? _mProductUnitName;
        private string? _mStorageAddress;
        private string? _mProductName;
        private string? _price;
        private decimal _netWeight;
        private string? _totalPrice;
        private ScaleWeightData? _weightData;
        private ShoppingCartItem? _productInfo;
        public string? UnitName
        {
            get => _mUnitName;
            set
            {
                if (string.Equals(_mUnitName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _mUnitName = value;
                OnPropertyChanged();
            }
        }

        public string? ProductUnitName
        {
            get => _mProductUnitName;
            set
            {
                if (string.Equals(_mProductUnitName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _mProductUnitName = value;
                OnPropertyChanged();
            }
        }

        public string? StorageAddress
        {
            get => _mStorageAddress;
            set
            {
                if (string.Equals(_mStorageAddress, value, StringComparison.Ordinal))
                {
                    return;
                }
                _mStorageAddress = value;
                OnPropertyChanged();
            }
        }

        public string? ProductName
        {
            get
            {
                return _mProductName;
            }
            set
            {
                if (string.Equals(_mProductName, value))
                {
                    return;
                }
                _mProductName = value;
                OnPropertyChanged();
            }
        }

        public string? Price
        {
            get => _price;
            set
            {
                if (string.Equals(_price, value, StringComparison.Ordinal))
                {
                    return;
                }
                _price = value;
                // Besides Price itself, a change notification is also raised under the EnterCmd
                // name. The total is then recomputed, but ComputeTotalMoney does nothing while
                // OnNavigatedTo is still loading.
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged();

                ComputeTotalMoney();
            }
        }

        public decimal NetWeight
        {
            get => _netWeight;
            set
            {
                if (decimal.Equals(_netWeight, value))
                {
                    return;
                }
                _netWeight = value;
                // Unlike Price, setting NetWeight does not recompute TotalPrice; code that changes
                // the weight sets the total itself, as UpdateWeightInfo does.
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged();
            }
        }

        public string? TotalPrice
        {
            get => _totalPrice;
            set
            {
                if (string.Equals(_totalPrice, value, StringComparison.Ordinal))
                {
                    return;
                }
                _totalPrice = value;
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged();
            }
        }

        public Prism.Regions.IRegionManager? TRegionManager => _navManager.IRegionManager;

        private readonly NavManager? _navManager;

        private readonly IEventAggregator? _ea;
        public CombineViewModel(IEventAggregator? ea, NavManager? navManager)
        {
            _ea = ea;
            _navManager = navManager;
            CloseCommand = new DelegateCommand(CloseMethod);
        }
        private void CloseMethod()
        {
            _navManager.CloseMask("MaskHost");
        }


        public bool IsNavigationTarget(Prism.Regions.NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this existing instance when the same view is
            // navigated to again.
            return true;
        }
        public void OnNavigatedFrom(Prism.Regions.NavigationContext navigationContext)
        {
            // Stops reacting to scale readings once the view is navigated away from;
            // PerformEnterCmd also removes this handler.
            ScaleManager.Instance.OnWeightReceived -= OnWeightReceived;
        }

        private bool _loading;

        public async void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            // _loading stays true until every field is set. This keeps the Price setter's
            // ComputeTotalMoney call from overwriting the total taken from the cart, and makes
            // OnWeightReceived ignore readings.
            _loading = true;
            UnitName = GlobalObject.SaleConfig.WeighUnitTypeNew;

            _productInfo = navigationContext.Parameters.GetValue<ShoppingCartItem>("ProductInfo");

            ProductName = _productInfo.ProductName;
            ProductUnitName = _productInfo.UnitName;
            // "N2" gives two decimals and may insert culture-dependent group separators; for
            // example 1234.5 becomes "1,234.50".
            Price = _productInfo.FinalPrice.ToString("N2");
            StorageAddress = _productInfo.ProductImgUrl;

            #region 处理重量
            // The cart quantity is in the product's own unit, so it is scaled by the ratio from
            // that unit to the configured weigh unit; for example, 0.5 with a ratio of 1000 gives
            // 500.
            var netWeight = _productInfo.SaleQuantity * _productInfo.UnitName.GetRatio(GlobalObject.SaleConfig.WeighUnitTypeNew);
            NetWeight = netWeight;
            #endregion

            #region 处理金额
            // The starting total is the item's existing subtotal, not price times weight, so the
            // view opens showing the amount already in the cart.
            TotalPrice = _productInfo.ProdSubtotalAmt.ToString();
            #endregion
            _logger.Info($"打开凑整页面，初始数据ProductName={ProductName},单价={Price}，重量={NetWeight},总价={TotalPrice}");

            // Subscribing only after the fields are filled means any reading that is handled
            // already finds _productInfo set.
            ScaleManager.Instance.OnWeightReceived += OnWeightReceived;
            _loading = false;
        }

        /// <summary>
        /// 称重数据接收
        /// </summary>
        /// <param name="data"></param>
        private async void OnWeightReceived(ScaleWeightData data)
        {
            //没加载完成不接收
            if (!_loading )
            {
                // Readings are handled only after loading has finished; _weightData keeps the
                // latest one.
                _logger.Info("凑整收到数据" + data.ToJson());
                _weightData = data;
                // Only a reading that is not stable triggers a fresh read. Every reading, stable or
                // not, updates the display. UpdateWeightInfo receives the data from this event, not
                // the result of GetWeightAsync.
                if (data.Status != WeightStatusNew.Stable)
                {
                    await ScaleManager.Instance.GetWeightAsync();
                }
                UpdateWeightInfo(data);

            }
            else
            {
                _logger.Info("称重数据正在加载中，忽略");
            }
        }

        /// <summary>
        /// 获取当前商品称重数据
        /// </summary>
        /// <param name="weight">称显示的重量</param>
        /// <returns></returns>
        private decimal GetWeight(decimal weight)
        {
            // In continuous weighing mode, the reading is added to the scale's accumulated weight.
            // That sum and the cart quantity converted to kg go to GetCurrentProductWeight, and
            // its result is converted from kg to the configured unit.
            if (ScaleManager.Instance.IsContinuousWeight)
            {
                //计算历史累计数 
                weight += ScaleManager.Instance.CurAccumulatedWeight;
                //计算购物车商品累计数
                var sellingNum = _productInfo.SaleQuantity;
                sellingNum *= _productInfo.UnitName.GetRatio(ScaleUnit.kg.GetDescription());

                var weighNum = ScaleManager.Instance.GetCurrentProductWeight(weight, sellingNum);

                return weighNum * ScaleUnit.kg.GetDescription().GetRatio(GlobalObject.SaleConfig.WeighUnitTypeNew);
            }

            // Outside continuous mode, the reading is only converted from kg to the configured
            // weigh unit.
            return weight * ScaleUnit.kg.GetDescription().GetRatio(GlobalObject.SaleConfig.WeighUnitTypeNew); //当前重量
        }

        /// <summary>
        /// 称重更新数据
        /// </summary>
        private void UpdateWeightInfo(ScaleWeightData data)
        {
            // BeginInvoke queues the update on the UI thread so bound properties change there;
            // this method returns before the update runs.
            Common.Util.UIThreadHelper.BeginInvoke(() =>
            {
                // The raw reading is first scaled by the ratio from the configured unit to kg,
                // because GetWeight expects kg.
                decimal dei = data.NetWeight * GlobalObject.SaleConfig.WeighUnitTypeNew.GetRatio(ScaleUnit.kg.GetDescription());
                NetWeight = GetWeight(dei);

                // The total is weight × the ratio from the configured unit to the product's unit ×
                // price; for example, weight 0.4, ratio 1 and price "12.50" give 5.00. A negative
                // result, such as from a negative net reading, is clamped to 0.00.
                var realMoney = NetWeight * GlobalObject.SaleConfig.WeighUnitTypeNew.GetRatio(_productInfo.UnitName) * Price.ToDecimal();
                TotalPrice = Math.Max(realMoney, 0.000M).ToString("0.00");
            });
        }
        /// <summary>
        /// 计算金额
        /// </summary>
        private void ComputeTotalMoney()
        {
            if (_loading)
            {
                return;
            }

            // If parsing fails, TryParse leaves price at 0, so the total becomes 0.00 instead of
            // throwing.
            decimal.TryParse(_price, out var price);

            var realMoney = NetWeight * GlobalObject.SaleConfig.WeighUnitTypeNew.GetRatio(_productInfo.UnitName) * price;

            TotalPrice = Math.Max(realMoney, 0.000M).ToString("0.00");
        }

        private DelegateCommand? enterCmd;
        public ICommand EnterCmd =>
            enterCmd ??= new DelegateCommand(PerformEnterCmd);

        private void PerformEnterCmd()
        {
            // A blank price stops the confirmation with a toast and leaves the view and its
            // subscription as they are.
            if (String.IsNullOrWhiteSpace(Price))
            {
                Toast.Show("请输入商品价格");
                return;
            }
            // Unsubscribing before publishing keeps a late reading from changing the weight or
            // total after the values have been sent.
            ScaleManager.Instance.OnWeightReceived -= OnWeightReceived;
            // Subscribers receive the weight as shown, the price as its display string, and the
            // total parsed back to decimal.
            _ea.GetEvent<CombineEvent>().Publish(new CombineData()
            {
                NetWeight = this.NetWeight,
                Price = this.Price,
                TotalPrice = this.TotalPrice.ToDecimal()
            });
            _navManager.CloseMask("MaskHost");
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
