/*
 * Runs a stock count for one product. The user enters a counted quantity and price, and the view
 * model shows the quantity and money differences against the recorded stock, then submits the
 * count. Init runs after base.Init has filled StockInfo and InvNum; it sets the recorded price and
 * prefills the counted fields from the product. The AfterNum and AfterPrice setters recompute both
 * differences through ComputeTotalMoney. WarehouseInMethod checks permission, connectivity and
 * input, sends one InvCheckVo, and on success updates local inventory, publishes
 * InventoryListRefresh and clears the inputs through InitData.
 */
using Cashier.Common.Event;
using Cashier.Common.Toast;
using System.Windows.Input;
using Product.Core.Interfaces;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Utils;
using Product.Model.Stock;
using Product.Stock.Business;
using Infrastructure.DTO.Product;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Product.Core.Interfaces.Stock;
using Shared.Language.Strings;

namespace Product.Stock.ViewModels.Single
{
    public class WarehouseCheckViewModel : StockSingleBaseViewModel
    {
        /// <summary>
        /// 检查之后的数量
        /// </summary>
        private string _afterNum;

        /// <summary>
        /// The counted quantity. GetWeightBack also writes here, and each change recomputes both
        /// differences.
        /// </summary>
        public string AfterNum
        {
            get => _afterNum;
            set
            {
                if (string.Equals(_afterNum, value,StringComparison.Ordinal))
                    return;
                SetProperty(ref _afterNum,value);
                ComputeTotalMoney();
            }
        }

        /// <summary>
        /// 检查之后的价格
        /// </summary>
        private string _afterPrice;

        /// <summary>
        /// The counted purchase price. The money difference stays "-" while it is empty, and each
        /// change recomputes it.
        /// </summary>
        public string AfterPrice
        {
            get => _afterPrice;
            set
            {
                if (string.Equals(_afterPrice, value,StringComparison.Ordinal))
                    return;
                SetProperty(ref _afterPrice,value);
                ComputeTotalMoney();
            }
        }


        #region 更改
        private string _checkChangeNum;
        /// <summary>
        /// Display value set only by ComputeTotalMoney. WarehouseInMethod sends it as lossNumber
        /// after converting it with ToDecimal(0).
        /// </summary>
        public string CheckChangeNum
        {
            get => _checkChangeNum;
            set
            {
                if (string.Equals(_checkChangeNum, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _checkChangeNum, value);
            }
        }

        /// <summary>
        /// 盘点前后的金额差
        /// </summary>
        private string _checkChangeMoney;
        /// <summary>
        /// Set only by ComputeTotalMoney. It is sent as lossAmount after ToDecimal(0).
        /// </summary>
        public string CheckChangeMoney
        {
            get => _checkChangeMoney;
            set
            {
                if (string.Equals(_checkChangeMoney, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _checkChangeMoney, value);
            }
        }

        #endregion



        /// <summary>
        /// 原价
        /// </summary>
        private string _purPrice;

        /// <summary>
        /// The recorded price, formatted with four decimals in Init. It is the baseline that
        /// ComputeTotalMoney subtracts against.
        /// </summary>
        public string PurPrice
        {
            get => _purPrice;
            set
            {
                if (string.Equals(_purPrice, value,StringComparison.Ordinal))
                    return;
                SetProperty(ref _purPrice,value);
            }
        }

        private ICommand _warehouseInCmd;

        public ICommand WarehouseInCmd
        {
            get => _warehouseInCmd;
            private set
            {
                if (object.Equals(_warehouseInCmd, value))
                    return;
                _warehouseInCmd = value;
                OnPropertyChanged(PropName.WarehouseInCmd);
            }
        }

        /// <summary>
        /// 计算总价
        /// </summary>
        private void ComputeTotalMoney()
        {
            // Both differences show "-" until a counted quantity is entered. The money difference
            // also needs a counted price.
            CheckChangeNum = "-";
            CheckChangeMoney = "-";
            // Before Init supplies a product, StockInfo is null, so both differences stay "-".
            if (StockInfo == null)
                return;
            if (!string.IsNullOrEmpty(AfterNum))
            {
                // Positive means more stock than recorded. Example: counted 8 against InvNum 10
                // gives "-2".
                CheckChangeNum = (AfterNum.ToDecimal(0) - InvNum.ToDecimal(0)).ToString("0.###");
                if (!string.IsNullOrEmpty(AfterPrice))
                {
                    // Counted value minus recorded value. Example: 8 × 2.5 − 10 × 2.0 = 0.0000.
                    CheckChangeMoney = (AfterNum.ToDecimal(0) * AfterPrice.ToDecimal(0) - InvNum.ToDecimal(0) * PurPrice.ToDecimal(0)).ToString("0.0000");
                }
            }
        }

        public override void Init(ProductStockExtendDto product, bool isLastPrice)
        {
            base.Init(product, isLastPrice);
            // When base.Init leaves StockInfo null, the counted fields and differences keep their
            // previous values.
            if (StockInfo == null)
                return;

            // The last-price or average-price choice picks both this baseline and the prefilled
            // AfterPrice, so an unedited count shows a money difference of 0.0000.
            PurPrice = isLastPrice ?
                StockInfo.LastPurchasePrice.ToString("0.0000") :
                StockInfo.AvgPurchasePrice.ToString("0.0000");


            // The displayed price uses as few decimals as it needs, with at least two. The
            // fraction is scaled to four digits: 12.3456 → 3456 → "0.0000", 12.3450 → 3450 →
            // "0.000" (12.345), 12.3000 → 3000 → "0.00" (12.30).
            decimal priceTemp = Math.Round(isLastPrice ? StockInfo.LastPurchasePrice.ToDecimal(0) : StockInfo.AvgPurchasePrice.ToDecimal(0), 4);
            var fraction = priceTemp - Math.Floor(priceTemp);
            int scaledFraction = (int) Math.Round(fraction * 10000);
            string priceFormat;
            if (scaledFraction % 10 != 0)
                priceFormat = "0.0000";
            else if (scaledFraction % 100 != 0)
                priceFormat = "0.000";
            else
                priceFormat = "0.00";

            // Setting AfterPrice before AfterNum means the recomputation triggered by AfterNum
            // already sees the new price.
            AfterPrice = priceTemp.ToString(priceFormat);

            //InvNum 检查之前的库存
            AfterNum = InvNum;
            // The setters skip recomputation when a value is unchanged, so this call guarantees
            // the differences match the new product.
            ComputeTotalMoney();
        }

        /// <summary>
        /// InitCommand and InitData run before any product is set. The inputs start empty and the
        /// differences read "-".
        /// </summary>
        public WarehouseCheckViewModel(IEventAggregator eventAggregator,
            IProductStockService productStockService, INavRegionManager navRegionManager,
            IProductStockList productStockList) : base(eventAggregator, productStockService, navRegionManager, productStockList)
        {
            InitCommand();
            InitData();
        }

        private void InitCommand()
        {
            WarehouseInCmd = new DelegateCommand(WarehouseInMethod);
        }

        public override WarehouseBussnissType GetBussnissType()
        {
            return WarehouseBussnissType.Check;
        }
        /// <summary>
        /// The incoming string replaces the counted quantity, and the AfterNum setter recomputes
        /// the differences.
        /// </summary>
        public override void GetWeightBack(string str)
        {
            AfterNum = str;
        }

        /// <summary>
        /// Only emptiness is checked, so a count of 0 is accepted.
        /// </summary>
        private bool VerifyPara()
        {
            if (string.IsNullOrEmpty(AfterNum))
            {
                Toast.ShowTwo("请输入盘点后的库存");
                return false;
            }
            if (SelectedItem == null)
            {
                Toast.ShowTwo("请选择盘点原因");
                return false;
            }
            // The price is checked after the reason type, so with several fields missing only the
            // first failing check's toast appears.
            if (string.IsNullOrEmpty(AfterPrice))
            {
                Toast.ShowTwo("请输入盘点后的进货价");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears both counted fields, so the setters reset the differences to "-". It selects the
        /// first InTypeList entry when the list has one and otherwise keeps SelectedItem unchanged.
        /// It also clears the free-text reason.
        /// </summary>
        private void InitData()
        {
            AfterPrice = "";
            AfterNum = "";
            if (InTypeList.IsNotNullAndEmpty())
                SelectedItem = InTypeList[0];
            ortherReson = "";
        }

        /// <summary>
        /// Each guard returns before the loading window opens. The three checks run in order:
        /// permission, then online state, then VerifyPara.
        /// </summary>
        private async void WarehouseInMethod()
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.checkInventory))
                return;
            if (!OnlineValidUtil.RequireOnline())
                return;
            if (!VerifyPara())
                return;

            var para = new BatchWarehouseCheckPara();
            // VerifyPara has already ensured that SelectedItem is not null here.
            para.checkType = SelectedItem.Id;
            // The free-text reason is sent only for the "other" check type.
            if (BusinessHelper.OrtherType(SelectedItem.Id))
                para.invCheckMemo = ortherReson;

            para.invCheckList = new List<InvCheckVo>();
            // The counted price and quantity are sent as the entered strings. The two differences
            // are converted with ToDecimal(0).
            var vo = new InvCheckVo
            {
                productId = StockInfo.ProductId,
                productSpecId = StockInfo.SpecId,
                checkAmount = AfterPrice,
                checkQuantity = AfterNum,
                lossAmount = CheckChangeMoney.ToDecimal(0),
                lossNumber = CheckChangeNum.ToDecimal(0)
            };
            para.invCheckList.Add(vo);
            LoadingWindowHelper.ShowLoading("");
            var response = await _productStockList.BatchWarehouseCheck(para);
            // The loading window closes before the response is checked, on both the success and
            // failure paths.
            LoadingWindowHelper.CloseLoading();
            if (response != null && response.Success)
            {
                // This flag is set together with the InventoryListRefresh event below so that
                // other views know stock has changed.
                InventorySingleton.Instance.IsChangeInventory = true;
                Toast.Success("商品盘点成功");
                // Local inventory is set to the counted quantity and price before InitData clears
                // them.
                _productStockList.UpdateInventory(StockInfo.SpecId,
                    StockInfo.ProductId, AfterNum.ToDecimal(0), AfterPrice, AfterPrice);
                // Published after the local UpdateInventory call, so listeners see the counted
                // quantity and price.
                _eventAggregator.GetEvent<InventoryListRefresh>().Publish();
                // Runs only on success, so after a failed submit the user's inputs remain for
                // another attempt.
                InitData();
            }
            else
            {
                // A null response also reaches this branch. response?.Message then yields null,
                // and the text after the colon is empty.
                Toast.Show(Strings.盘点失败 + "：" + response?.Message);
            }
        }
    }
}
