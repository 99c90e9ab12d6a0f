/*
 * Records a stock write-off (waste) of a single product spec against either a chosen inventory
 * batch or a default batch marker, on top of StockSingleBaseViewModel. Changing the batch or the
 * quantity recalculates the displayed unit purchase price and total, while a dialog lets the user
 * pick a batch and a weighing callback can fill in the quantity. On submit it checks permission,
 * connectivity and the inputs, then sends one WasteVo through the stock list service. After
 * success it adjusts the local inventory, publishes a list refresh and resets the form.
 */
using Cashier.Common.Event;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using System.Windows.Input;
using Product.Core.Interfaces;
using Product.Infrastructure.Utils;
using Product.Model;
using Product.Model.Stock;
using Product.Stock.Business;
using Infrastructure.DTO.Product;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Product.Core.Interfaces.Stock;
using Product.Infrastructure.Enums;
using Shared.Language.Strings;

namespace Product.Stock.ViewModels.Single
{
    public class WarehouseCancelViewModel : StockSingleBaseViewModel
    {
        /// <summary>
        /// Opens the batch picker dialog; assigned once in the constructor.
        /// </summary>
        private readonly IDialogService _dialogService;

        private QueryBatchList_InventoryBatch _batch;

        /// <summary>
        /// Selected batch for the write-off; a batch whose batchNo equals
        /// Consts.BatchSelectedDefult is the default placeholder rather than a real batch.
        /// </summary>
        public QueryBatchList_InventoryBatch Batch
        {
            get { return _batch; }
            set
            {
                if (object.Equals(_batch, value))
                    return;
                // FirstInOut mirrors the default marker only while no real batch is selected, so
                // it is set after the new value is stored and before the price is recomputed.
                SetProperty(ref _batch, value);
                //批次是否默认
                if (_batch == null || _batch.batchNo == Consts.BatchSelectedDefult)
                    FirstInOut = Consts.BatchSelectedDefult;
                else
                    FirstInOut = "";
                ComputeTotalMoney();
            }
        }

        private string _storeOutNum;
        /// <summary>
        /// Quantity to write off, kept as text for binding; every real change recomputes PurPrice
        /// and TotalMoney.
        /// </summary>
        public string StoreOutNum
        {
            get => _storeOutNum;
            set
            {
                if (string.Equals(_storeOutNum, value))
                    return;
                // The early return above means re-entering the same text does not trigger a
                // recompute.
                SetProperty(ref _storeOutNum, value);
                ComputeTotalMoney();
            }
        }


        private string _firstInOut;
        public string FirstInOut
        {
            get => _firstInOut;
            set
            {
                if (string.Equals(_firstInOut, value))
                    return;

                SetProperty(ref _firstInOut, value);
            }
        }

        private string _purPrc;
        /// <summary>
        /// Formatted unit purchase price shown to the user; written by Init and ComputeTotalMoney.
        /// </summary>
        public string PurPrice
        {
            get => _purPrc;
            set
            {
                if (string.Equals(_purPrc, value))
                    return;
                _purPrc = value;
                OnPropertyChanged(PropName.PurPrice);
            }
        }

        private string _totalMoney;
        /// <summary>
        /// Formatted total cost, or "-" when it cannot be computed.
        /// </summary>
        public string TotalMoney
        {
            get => _totalMoney;
            set
            {
                if (string.Equals(_totalMoney, value))
                    return;
                _totalMoney = value;
                OnPropertyChanged(PropName.TotalMoney);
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


        private ICommand _batchSelectedClickCmd;
        public ICommand BatchSelectedClickCmd
        {
            get => _batchSelectedClickCmd;
            private set
            {
                if (object.Equals(_batchSelectedClickCmd, value))
                    return;
                _batchSelectedClickCmd = value;
                OnPropertyChanged(PropName.BatchSelectedClickCmd);
            }
        }

        /// <summary>
        /// The early return on a null StockInfo leaves Batch, PurPrice and StoreOutNum untouched.
        /// </summary>
        public override void Init(ProductStockExtendDto product, bool isLastPrice)
        {
            base.Init(product, isLastPrice);
            if (StockInfo == null)
                return;

            // Assigning Batch already runs ComputeTotalMoney, which sets PurPrice from StockInfo.
            Batch = new QueryBatchList_InventoryBatch
            {
                batchNo = Consts.BatchSelectedDefult,
                createDate = "--",
                residualNumStr = "--",
                productProductionTime = "--",
                productExpireDays = "--",
                expireDaystr = "--"
            };
            // Price is chosen from the product by isLastPrice with four decimals; a null product
            // gives a null PurPrice.
            PurPrice = isLastPrice ? product?.LastPurchasePrice.ToString("0.0000") :
                product?.AvgPurchasePrice.ToString("0.0000");
            // If this changes StoreOutNum, its setter recomputes and overwrites PurPrice again
            // from StockInfo; with the quantity 1 and a default batch the total equals one unit
            // price.
            StoreOutNum = "1";
        }

        public WarehouseCancelViewModel(IEventAggregator eventAggregator,
            IProductStockService productStockService, INavRegionManager navRegionManager,
            IProductStockList productStockList,
            IDialogService dialogService) : base(eventAggregator, productStockService, navRegionManager, productStockList)
        {
            _dialogService = dialogService;
            // InitData runs before InitCommand, so the form is reset before the commands exist.
            InitData();
            InitCommand();
        }

        private void InitCommand()
        {
            WarehouseInCmd = new DelegateCommand(WarehouseInMethod);
            BatchSelectedClickCmd = new DelegateCommand(BatchSelectedClickMethod);
        }

        private void BatchSelectedClickMethod()
        {
            // The dialog receives the spec, the current batch, the requested quantity and the
            // available inventory (InvNum), both as decimals.
            var para = new DialogParameters
            {
                { "SpecId", StockInfo.SpecId },
                { "Batch", Batch },
                { "Num", StoreOutNum.ToDecimal(0) },
                { "Total", InvNum.ToDecimal(0) },
            };
            _dialogService.ShowDialog("BatchSelectedView", para, OnBatchCallback);
        }

        /// <summary>
        /// Only an OK result carrying a non-null batch replaces Batch; cancel, a null result or a
        /// missing batch keep the current selection.
        /// </summary>
        private void OnBatchCallback(IDialogResult result)
        {
            if (result == null)
                return;
            if (result.Result == ButtonResult.OK)
            {
                var batch = result.Parameters.GetValue<QueryBatchList_InventoryBatch>("Batch");
                if (batch != null)
                    Batch = batch;
            }
        }

        /// <summary>
        /// Resets the form: placeholder batch, empty quantity (so TotalMoney stays "-"), the first
        /// waste type when the list has entries, and an empty free-text reason.
        /// </summary>
        private void InitData()
        {
            Batch = new QueryBatchList_InventoryBatch
            {
                batchNo = Consts.BatchSelectedDefult,
                createDate = "--",
                residualNumStr = "--",
                productProductionTime = "--",
                productExpireDays = "--",
                expireDaystr = "--"
            };
            StoreOutNum = "";
            if (InTypeList.IsNotNullAndEmpty())
                SelectedItem = InTypeList[0];
            ortherReson = "";
        }
        /// <summary>
        /// 计算总价
        /// </summary>
        private void ComputeTotalMoney()
        {
            // Starts from "-" so every early return or empty quantity leaves that marker shown.
            TotalMoney = "-";
            if (Batch == null || StockInfo == null)
                return;
            if (Batch.batchNo == Consts.BatchSelectedDefult)
            {
                // Default-batch branch: PurPrice follows _isLastPrice, and the total is formatted
                // to four decimals.
                PurPrice = _isLastPrice ? StockInfo.LastPurchasePrice.ToString("0.0000") : StockInfo.AvgPurchasePrice.ToString("0.0000");
                if (!string.IsNullOrEmpty(StoreOutNum))
                {
                    TotalMoney = (StockInfo.AvgPurchasePrice * StoreOutNum.ToDecimal(0)).ToString("0.0000");
                }
            }
            else
            {
                // Real-batch branch: price comes from the batch itself; for example
                // productPurchasePrice "2.5" and StoreOutNum "4" give PurPrice "2.5000" and
                // TotalMoney "10.00".
                PurPrice = Batch.productPurchasePrice.ToDecimal(0).ToString("0.0000");
                if (!string.IsNullOrEmpty(StoreOutNum))
                {
                    TotalMoney = (Batch.productPurchasePrice.ToDecimal(0) * StoreOutNum.ToDecimal(0))
                        .ToString("0.00");
                }
            }

        }

        public override WarehouseBussnissType GetBussnissType()
        {
            return WarehouseBussnissType.Cancel;
        }
        /// <summary>
        /// Receives a weight reading as text; the StoreOutNum setter then recomputes the totals.
        /// </summary>
        public override void GetWeightBack(string str)
        {
            StoreOutNum = str;
        }

        /// <summary>
        /// Checks run in order batch, waste type, quantity; the first failure shows a toast and
        /// returns false, so only one message appears at a time.
        /// </summary>
        private bool VerifyPara()
        {
            if (Batch == null)
            {
                Toast.ShowTwo("请选择批次");
                return false;
            }
            if (SelectedItem == null)
            {
                Toast.ShowTwo("请选择废弃类型");
                return false;
            }
            // A quantity that converts to zero or less, including an empty field, is rejected.
            if (StoreOutNum.ToDecimal(0) <= 0)
            {
                Toast.ShowTwo("请输入废弃数量");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Submits the write-off; the permission and online checks return without further action
        /// here when they fail.
        /// </summary>
        private async void WarehouseInMethod()
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.wasteInventory))
                return;
            if (!OnlineValidUtil.RequireOnline())
                return;
            if (!VerifyPara())
                return;

            var para = new BatchWarehouseCancelPara();
            para.wasteType = SelectedItem.Id;
            // The free-text reason is sent only for the waste type that BusinessHelper.OrtherType
            // accepts.
            if (BusinessHelper.OrtherType(SelectedItem.Id))
                para.wasteMemo = ortherReson;

            para.wasteList = new List<WasteVo>();
            var vo = new WasteVo
            {
                productId = StockInfo.ProductId,
                productSpecId = StockInfo.SpecId,
                invBatchNo = Batch.batchNo == Consts.BatchSelectedDefult ? "" : Batch.batchNo,
                breakageQuantity = StoreOutNum.ToDecimal(0)
            };
            para.wasteList.Add(vo);
            // The loading window is closed right after the awaited call returns, before either
            // result branch runs.
            LoadingWindowHelper.ShowLoading("");

            BatchWarehouseCancelResponse response = await _productStockList.BatchWarehouseCancel(para);
            LoadingWindowHelper.CloseLoading();
            if (response != null && response.Success)
            {
                InventorySingleton.Instance.IsChangeInventory = true;
                Toast.Success("商品废弃成功");
                //更新
                var outQuantity = StoreOutNum.ToDecimal(0);
                // Subtracts the written-off quantity from the locally held inventory for this spec
                // and product.
                _productStockList.AddInventory(StockInfo.SpecId, StockInfo.ProductId, -outQuantity);
                _eventAggregator.GetEvent<InventoryListRefresh>().Publish();
                // Resetting the form afterwards keeps the same quantity from being resubmitted by
                // a second click.
                InitData();
            }
            else
            {
                // The response may be null here, so its message is read with a null-conditional
                // access.
                Toast.Show(Strings.废弃失败 + "：" + response?.Message);
            }
        }
    }
}
