/*
 * Edits a product's sale price, VIP price and average purchase price in the mask host region.
 * OnNavigatedTo copies a ProductInfo from the navigation parameters into string properties. Later
 * edits to Price or Averageprice recompute GrossProfit and the low-margin tip. Confirming checks
 * that the VIP price does not exceed the sale price. UpdateProductInfo then parses the strings
 * back into the same productInfo, passes it to the static ResultCallback, sends an update request
 * through the service and publishes refresh events. Leaving the view publishes a focus event.
 */
using System;
using System.Collections.Generic;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System.Windows;
using Cashier.Common.Event;
using Cashier.Common.Toast;
using Newtonsoft.Json;
using NLog;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;

namespace Product.Main.ViewModel
{
    public class UpdateProductPriceViewModel : ProductBaseViewModel,INavigationAware
    {
        private readonly INavRegionManager _navRegionManager;
        private readonly IProductDetailInfoService _productDetailInfoService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Read from the "IsVipPrice" navigation parameter on every navigation, even when no
        /// product is passed.
        /// </summary>
        public bool IsVipPrice;
        private Visibility _isShowTip=Visibility.Collapsed;
        public Visibility IsShowTip
        {
            get => _isShowTip;
            set
            {
                if(  _isShowTip == value )return;
                _isShowTip = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// While true, the Price and Averageprice setters skip the gross-profit recalculation.
        /// </summary>
        public bool IsInit;
        /// <summary>
        /// The product captured in OnNavigatedTo. UpdateProductInfo writes the parsed prices into
        /// it and takes Id from it, so it must be set before confirming.
        /// </summary>
        private ProductInfo productInfo;
        private string _name;

        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                this.OnPropertyChanged();
            }
        }

        private List<String> _barCode;

        public List<String> BarCode
        {
            get => _barCode;
            set
            {
                if (Equals(_barCode, value)) return;
                _barCode = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Static, so one handler is shared by every instance. UpdateProductInfo calls it with the
        /// updated productInfo.
        /// </summary>
        public static Action<ProductInfo> ResultCallback { get; set; }

        private string _selectBarcode;
        public string SelectBarCode
        {
            get => _selectBarcode;
            set
            {
                if (string.Equals(_selectBarcode, value, StringComparison.Ordinal)) return;
                _selectBarcode = value;
                this.OnPropertyChanged();
            }
        }
        

        private string _price;
        public string Price
        {
            get => _price;
            set
            {
                if (string.Equals(_price, value, StringComparison.Ordinal)) return;
                _price = value;
                this.OnPropertyChanged();
                // Skipped during loading and when the text is empty, so clearing the box leaves
                // the last GrossProfit on screen.
                if (!IsInit && !string.IsNullOrEmpty(Price))
                {
                    changeGrossProfit();
                }
            }
        }


        private string _imageSource;

        public string ImageSource
        {
            get => _imageSource;
            set
            {
                if (string.Equals(_imageSource, value, StringComparison.Ordinal)) return;
                _imageSource = value;
                this.OnPropertyChanged();
            }
        }
        private string _vipPrice;

        public string VipPrice
        {
            get => _vipPrice;
            set
            {
                if (string.Equals(_vipPrice, value, StringComparison.Ordinal)) return;
                _vipPrice = value;
                this.OnPropertyChanged();
            }
        }

        private bool _isCombinGood;
        public bool IsCombinGood
        {
            get => _isCombinGood;
            set
            {
                if (_isCombinGood == value)return;
                _isCombinGood = value;
                this.OnPropertyChanged();
            }
        }


        
        private string averageprice;
        public string Averageprice
        {
            get => averageprice;
            set
            {
                if (string.Equals(averageprice, value, StringComparison.Ordinal)) return;
                averageprice = value;
                this.OnPropertyChanged();
                // Uses the same guard as Price. In OnNavigatedTo this assignment runs after IsInit
                // is cleared, which produces the first GrossProfit value.
                if (!IsInit && !string.IsNullOrEmpty(Averageprice))
                {
                    changeGrossProfit();
                }
            }
        }

        private string _grossProfit;
        public string GrossProfit
        {
            get => _grossProfit;
            set
            {
                if (string.Equals(_grossProfit, value, StringComparison.Ordinal)) return;
                _grossProfit = value;
                this.OnPropertyChanged();
            }
        }
        
        
        private DelegateCommand _closeCommand;
        public DelegateCommand CloseCommand
        {
            get => _closeCommand;
            set
            {
                if(Equals(_closeCommand, value))return;
                _closeCommand = value;
                this.OnPropertyChanged();
            }
        }
        
        
        private DelegateCommand _comfireCommand;
        public DelegateCommand ComfireCommand
        {
            get => _comfireCommand;
            set
            {
                if(Equals(_comfireCommand, value))return;
                _comfireCommand = value;
                this.OnPropertyChanged();
            }
        }

        private readonly global::Infrastructure.Interfaces.IWaringNotice _waringNotice;
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public UpdateProductPriceViewModel(INavRegionManager navRegionManager,
        global::Infrastructure.Interfaces.IWaringNotice waringNotice, IProductDetailInfoService productDetailInfoService, IEventAggregator eventAggregator)
        {
            _navRegionManager = navRegionManager;
            _productDetailInfoService = productDetailInfoService;
            _eventAggregator = eventAggregator;
            _waringNotice = waringNotice;
            InitCommand();
        }

        private void InitCommand()
        {
            CloseCommand = new DelegateCommand(CloseMethod);
            ComfireCommand = new DelegateCommand(ComfireMethod);
        }

        private void CloseMethod()
        {
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "UpdateProductPriceView");
        }
        
        private void ComfireMethod()
        {
            try
            {
                
                // An empty VIP price skips the check. For example, VIP 12 against sale 10 shows
                // the toast and saves nothing, while VIP 10 against sale 10 passes.
                if (!string.IsNullOrEmpty(VipPrice)&&VipPrice.ToDecimal() > Price.ToDecimal())
                {
                    Toast.ShowTwo("会员价不能大于零售价");
                    return;
                }

                 // UpdateProductInfo is not awaited and returns at its first await. Any error
                 // raised inside it is handled by its own catch, not by the one here.
                 UpdateProductInfo();
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "UpdateProductPriceView");
                Toast.ShowTwo("修改商品信息成功");
            }
            catch (Exception ex)
            {
                _logger.Error("修改商品信息异常",ex);
                _waringNotice.NoticeMSgAsync("修改商品信息异常");
            }
        }

        public async void UpdateProductInfo()
        {
           try
            {
                // The TryParse only logs. decimal.Parse below still throws on non-numeric text,
                // and the catch at the end of the method logs that and shows a warning.
                if (!decimal.TryParse(Price, out _))
                {
                    _logger.Warn("Price数据异常{0}", Price);
                }
                productInfo.SalePrice = decimal.Parse(Price);
                
                // "--" stands for no average purchase price, and the stored value is left alone.
                // Otherwise the value is stored as text with four decimals, e.g. "8" becomes
                // "8.0000".
                if (!string.IsNullOrEmpty(Averageprice)&&Averageprice!="--")
                {
                    if (!decimal.TryParse(Averageprice, out _))
                    {
                        _logger.Warn("Averageprice数据异常{0}", Averageprice);
                    }
                    productInfo.AveragePurchasePrice = decimal.Parse(Averageprice).ToString("N4");
                }

                // An empty VIP box clears the VIP price to null rather than zero.
                if (string.IsNullOrEmpty(VipPrice))
                {
                    productInfo.VipPrice = null;
                }
                else
                {
                    if (!decimal.TryParse(VipPrice, out _))
                    {
                        _logger.Warn("VipPrice数据异常{0}", VipPrice);
                    }
                    productInfo.VipPrice = decimal.Parse(VipPrice);
                }
                // This is invoked before the request is sent, so the callback sees the new prices
                // whatever the update call later does.
                ResultCallback?.Invoke(productInfo);
                
                var req = new UpdateProductPriceReq();
                req.SalePrice = productInfo.SalePrice;
                req.VipPrice = productInfo.VipPrice;
                // A "--" purchase price is sent as 0.
                req.PurPrice = productInfo.AveragePurchasePrice=="--"?0:productInfo.AveragePurchasePrice.ToDecimal();
                req.ProductId = productInfo.Id;
                await _productDetailInfoService.UpdateProductInfoPrice(req);
                // Both refresh events are published only after the update call returns without
                // throwing.
                _eventAggregator.GetEvent<RefreshProductListEvent>().Publish(false);
                //通知购物车刷新
                _eventAggregator.GetEvent<RefreshProductEvent>().Publish("修改商品价格");
            }
            catch (Exception e)
            {
                _logger.Error("修改商品价格异常",e);
                _waringNotice.NoticeMSgAsync("修改商品价格异常");
            }
        }
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            //重新获得光标
            _eventAggregator.GetEvent<GoodGetFocusEvent>().Publish();
            
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var param = navigationContext.Parameters;
            // When the parameter is missing, nothing is loaded and the displayed properties keep
            // their current values.
            var info = param.GetValue<ProductInfo>("PM_ProductDateGridModel");
            if (info != null)
            {
                // Only Name, Price and VipPrice are set while IsInit is true. This stops Price
                // from computing a margin before Averageprice is set. Averageprice is assigned
                // after the flag is cleared and triggers the first calculation.
                IsInit = true;
                Name = info.Name;
                Price =info.SalePrice.ToString("F2");
                // A null VIP price shows as an empty box, which UpdateProductInfo turns back into
                // null.
                VipPrice =info.VipPrice==null?"": info.VipPrice.Value.ToString("F2");
                IsInit = false;
                Averageprice = info.AveragePurchasePrice;
                ImageSource = info.GoodsBitmapImage;
                IsCombinGood = info.PType == 2;
                SelectBarCode = info.SelectBarCode;
                productInfo = info;
            }
            IsVipPrice = param.GetValue<bool>("IsVipPrice");
        }

        /// <summary>
        /// Does nothing unless Averageprice holds something other than "--". Example: Price "10.00"
        /// and Averageprice "8" give (10 − 8) × 100 / 10 = 20, shown as "20.00%" with the tip
        /// hidden.
        /// </summary>
        private void changeGrossProfit()
        {
            if(!string.IsNullOrEmpty(Averageprice)&&Averageprice!="--")
            {
                var price = decimal.Parse(Price);
                var grossProfitRate = new decimal(0);
                // A zero price leaves the rate at 0, so it shows "0.00%" and the tip instead of
                // dividing by zero.
                if (price != 0)
                {
                    grossProfitRate = (decimal.Parse(Price)-decimal.Parse(Averageprice))*100/decimal.Parse(Price);
                }

                GrossProfit = grossProfitRate.ToString("F2")+"%";
                // The value grossProfitRate is already a percentage, so the tip appears below 0.2 percent, and
                // for any negative margin. For example, 0.15% shows the tip and 0.25% hides it.
                if (grossProfitRate < (decimal) 0.2)
                {
                    IsShowTip = Visibility.Visible;
                    return;
                }
                IsShowTip = Visibility.Collapsed;
            }    
        }
    }
}
