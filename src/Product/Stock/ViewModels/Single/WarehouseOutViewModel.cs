/*
 * Drives a form that takes stock out of one product, optionally from a chosen inventory batch.
 * Setting Batch or StoreOutNum recomputes the shown purchase price and TotalMoney through
 * ComputeTotalMoney, so those two properties hold the state the other members share. Init loads a
 * product, the batch dialog swaps the batch, and WarehouseOutCmd validates the form and sends a
 * single-item outbound request. On success the local inventory is reduced, a refresh event is
 * published and InitData resets the form.
 */
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Toast;
using HandyControl.Controls;
using Infrastructure;
using Infrastructure.DTO.Product;
using Mapster;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Utils;
using Product.Model;
using Product.Model.Response;
using Product.Model.Stock;
using Product.Stock.Business;
using Product.Stock.Views.Common;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
namespace Product.Stock.ViewModels.Single
{
    public class WarehouseOutViewModel : StockSingleBaseViewModel
    {
        private readonly IDialogService _dialogService;
        /// <summary>
        /// A batch whose batchNo equals Consts.BatchSelectedDefult stands for "no specific batch";
        /// InitData and Init both install one with "--" in its display fields.
        /// </summary>
        private QueryBatchList_InventoryBatch _batch;

        public QueryBatchList_InventoryBatch Batch
        {
            get
            {
                return this._batch;
            }
            set
            {
                if (object.Equals(this._batch, value))
                    return;
                this.SetProperty<QueryBatchList_InventoryBatch>(ref this._batch, value, nameof(Batch));
                // FirstInOut mirrors whether a real batch is chosen: it holds the default marker
                // for null or marker batches and is cleared for any other batch.
                if (this._batch == null || this._batch.batchNo == Cashier.Common.Share.Consts.BatchSelectedDefult)
                    this.FirstInOut = Cashier.Common.Share.Consts.BatchSelectedDefult;
                else
                    this.FirstInOut = "";
                // Runs after SetProperty so the recomputation reads the new batch.
                this.ComputeTotalMoney();
            }
        }

        private string _storeOutNum;
        private string _firstInOut;

        public string StoreOutNum
        {
            get
            {
                return this._storeOutNum;
            }
            set
            {
                if (string.Equals(this._storeOutNum, value, StringComparison.Ordinal))
                    return;
                this.SetProperty<string>(ref this._storeOutNum, value, nameof(StoreOutNum));
                // Any change to the quantity, including from GetWeightBack, refreshes PurPrice and
                // TotalMoney.
                this.ComputeTotalMoney();
            }
        }

        public string FirstInOut
        {
            get
            {
                return this._firstInOut;
            }
            set
            {
                if (string.Equals(this._firstInOut, value, StringComparison.Ordinal))
                    return;
                this.SetProperty<string>(ref this._firstInOut, value, nameof(FirstInOut));
            }
        }

        private string pupPrice;

        public string PurPrice
        {
            get
            {
                return this.pupPrice;
            }
            set
            {
                if (string.Equals(this.pupPrice, value, StringComparison.Ordinal))
                    return;
                this.pupPrice = value;
                this.OnPropertyChanged(nameof(PurPrice));
            }
        }

        private string totalmoney;

        public string TotalMoney
        {
            get
            {
                return this.totalmoney;
            }
            set
            {
                if (string.Equals(this.totalmoney, value, StringComparison.Ordinal))
                    return;
                this.totalmoney = value;
                this.OnPropertyChanged(nameof(TotalMoney));
            }
        }

        private ICommand warehouseoutCmd;

        public ICommand WarehouseOutCmd
        {
            get
            {
                return this.warehouseoutCmd;
            }
            private set
            {
                if (object.Equals(this.warehouseoutCmd, value))
                    return;
                this.warehouseoutCmd = value;
                this.OnPropertyChanged(nameof(WarehouseOutCmd));
            }
        }

        private ICommand batchselectedclickcmd;

        public ICommand BatchSelectedClickCmd
        {
            get
            {
                return this.batchselectedclickcmd;
            }
            private set
            {
                if (object.Equals(this.batchselectedclickcmd, value))
                    return;
                this.batchselectedclickcmd = value;
                this.OnPropertyChanged(nameof(BatchSelectedClickCmd));
            }
        }

        public override WarehouseBussnissType GetBussnissType()
        {
            return WarehouseBussnissType.数量调整出库;
        }

        /// <summary>
        /// The received string becomes the outbound quantity as is, and goes through StoreOutNum's
        /// setter so totals recompute.
        /// </summary>
        public override void GetWeightBack(string str)
        {
            this.StoreOutNum = str;
        }

        public override void Init(ProductStockExtendDto product, bool isLastPrice)
        {
            base.Init(product, isLastPrice);
            // When the base leaves StockInfo null, the form keeps its previous batch, price and
            // quantity.
            if (this.StockInfo == null)
                return;
            this.Batch = new QueryBatchList_InventoryBatch()
            {
                batchNo = Cashier.Common.Share.Consts.BatchSelectedDefult,
                createDate = "--",
                residualNumStr = "--",
                productProductionTime = "--",
                productExpireDays = "--",
                expireDaystr = "--"
            };
            // The two setters after this both recompute. Setting StoreOutNum to "1" resets
            // PurPrice from StockInfo, unless StoreOutNum already held "1" and the setter returns
            // early.
            this.PurPrice = isLastPrice ? product?.LastPurchasePrice.ToString("0.0000") : product?.AvgPurchasePrice.ToString("0.0000");
            this.StoreOutNum = "1";
        }

        private void ComputeTotalMoney()
        {
            // TotalMoney shows "-" whenever a step below returns early: no batch, no StockInfo, or
            // an empty quantity.
            this.TotalMoney = "-";
            if (this.Batch == null || this.StockInfo == null)
                return;
            if (this.Batch.batchNo == Cashier.Common.Share.Consts.BatchSelectedDefult)
            {
                // With no batch chosen, the price comes from StockInfo, last or average as
                // _isLastPrice selects. The total below multiplies the average purchase price by
                // the quantity.
                this.PurPrice = this._isLastPrice ? this.StockInfo.LastPurchasePrice.ToString("0.0000") : this.StockInfo.AvgPurchasePrice.ToString("0.0000");
                if (string.IsNullOrEmpty(this.StoreOutNum))
                    return;
                this.TotalMoney = Cashier.Common.Share.Consts.RMBSign + (this.StockInfo.AvgPurchasePrice * this.StoreOutNum.ToDecimal(0M, NumberStyles.Currency)).ToString("0.0000");
            }
            else
            {
                // A chosen batch supplies its own purchase price as a string, parsed with currency
                // style and the 0M default. For example, a price of "2.5" and a quantity of "4"
                // give PurPrice "2.5000" and TotalMoney of RMBSign followed by "10.0000".
                this.PurPrice = this.Batch.productPurchasePrice.ToDecimal(0M, NumberStyles.Currency).ToString("0.0000");
                if (string.IsNullOrEmpty(this.StoreOutNum))
                    return;
                this.TotalMoney = Cashier.Common.Share.Consts.RMBSign + (this.Batch.productPurchasePrice.ToDecimal(0M, NumberStyles.Currency) * this.StoreOutNum.ToDecimal(0M, NumberStyles.Currency)).ToString("0.0000");
            }
        }

        public WarehouseOutViewModel(
          IEventAggregator eventAggregator,
          IProductStockService productStockService,
          INavRegionManager navRegionManager,
          IProductStockList productStockList,
          IDialogService dialogService)
          : base(eventAggregator, productStockService, navRegionManager, productStockList)
        {
            // Commands are created before InitData so they exist when the view binds.
            // _dialogService is assigned last, so nothing in InitData may use it.
            this.InitCommand();
            this.InitData();
            this._dialogService = dialogService;
        }

        private void InitData()
        {
            this.Batch = new QueryBatchList_InventoryBatch()
            {
                batchNo = Cashier.Common.Share.Consts.BatchSelectedDefult,
                createDate = "--",
                residualNumStr = "--",
                productProductionTime = "--",
                productExpireDays = "--",
                expireDaystr = "--"
            };
            // Starts with an empty quantity, so TotalMoney stays "-" until a number is entered.
            this.StoreOutNum = "";
            // Defaults the outbound type to the first entry when the list has items; otherwise
            // SelectedItem is left unchanged.
            if (this.InTypeList.IsNotNullAndEmpty<ComboxItemModel>())
                this.SelectedItem = this.InTypeList[0];
            this.ortherReson = "";
        }

        private void InitCommand()
        {
            WarehouseOutCmd = new DelegateCommand(WarehouseOutMethod);
            BatchSelectedClickCmd = new DelegateCommand(BatchSelectedClickMethod);
        }

        private void BatchSelectedClickMethod()
        {
            DialogParameters dialogParameters = new DialogParameters();
            // The dialog receives the product spec, the current batch, the requested quantity and
            // the parsed InvNum as "Total". Unparsable numbers are sent as 0.
            dialogParameters.Add("SpecId", this.StockInfo.SpecId);
            dialogParameters.Add("Batch", this.Batch);
            dialogParameters.Add("Num", this.StoreOutNum.ToDecimal(0M, NumberStyles.Currency));
            dialogParameters.Add("Total", this.InvNum.ToDecimal(0M, NumberStyles.Currency));
            this._dialogService.ShowDialog("BatchSelectedView", dialogParameters, new Action<IDialogResult>(this.OnBatchCallback));
        }

        private void OnBatchCallback(IDialogResult result)
        {
            // A cancelled or closed dialog, or one returning no batch, leaves the current batch
            // untouched.
            if (result == null || result.Result != ButtonResult.OK)
                return;
            QueryBatchList_InventoryBatch parameter = result.Parameters.GetValue<QueryBatchList_InventoryBatch>("Batch");
            if (parameter == null)
                return;
            // Goes through the Batch setter, so FirstInOut and the totals follow the new batch.
            this.Batch = parameter;
        }

        private bool VerifyPara()
        {
            if (this.Batch == null)
            {
                Cashier.Common.Toast.Toast.ShowTwo("请选择批次", MessageBoxImage.None);
                return false;
            }
            if (this.SelectedItem == null)
            {
                Cashier.Common.Toast.Toast.ShowTwo("请选择出库类型", MessageBoxImage.None);
                return false;
            }
            // An empty, unparsable, zero or negative quantity counts as missing, because ToDecimal
            // is given 0M as its default.
            if (!(this.StoreOutNum.ToDecimal(0M, NumberStyles.Currency) <= 0M))
                return true;
            Cashier.Common.Toast.Toast.ShowTwo("请输入出库数量", MessageBoxImage.None);
            return false;
        }

        private async void WarehouseOutMethod()
        {
            // Checks run in order and short-circuit: permission first, then online state, then
            // form validation. The prompts from VerifyPara appear only when the first two pass.
            if (!Cashier.Common.PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.outbound) || !OnlineValidUtil.RequireOnline() || !this.VerifyPara())
                return;
            BatchWarehouseOutPara parameter = new BatchWarehouseOutPara();
            parameter.businessType = this.SelectedItem.Id.ToInt(0);
            // The free-text reason is sent only for outbound types that BusinessHelper.OrtherType
            // accepts.
            if (BusinessHelper.OrtherType(this.SelectedItem.Id))
                parameter.remark = this.ortherReson;
            parameter.outboundList = new List<OutboundVo>()
            {
        new OutboundVo()
        {
          productId = this.StockInfo.ProductId,
          productSpecId = this.StockInfo.SpecId,
          outboundQuantity = this.StoreOutNum,
          invBatchNo = this.Batch.batchNo == Cashier.Common.Share.Consts.BatchSelectedDefult ? "" : this.Batch.batchNo
        }
            };
            // The loading overlay spans only the awaited service call.
            LoadingWindowHelper.ShowLoading("");
            BatchWarehouseOutResponse warehouseOutResponse = await this._productStockList.BatchWarehouseOut(parameter);
            LoadingWindowHelper.CloseLoading();
            if (warehouseOutResponse != null && warehouseOutResponse.Success)
            {
                // Marks inventory as changed so other parts reading InventorySingleton can notice
                // it.
                InventorySingleton.Instance.IsChangeInventory = true;
                Cashier.Common.Toast.Toast.Success("商品出库成功");
                // Applies the outbound locally as a negative delta. For example, an outbound
                // quantity of "3" calls AddInventory with -3.
                this._productStockList.AddInventory(this.StockInfo.SpecId, this.StockInfo.ProductId, decimal.Negate(this.StoreOutNum.ToDecimal(0M, NumberStyles.Currency)));
                this._eventAggregator.GetEvent<InventoryListRefresh>().Publish();
                // Resets batch, quantity, type and reason so the next outbound starts clean. The
                // reset runs only after a successful response.
                this.InitData();
            }
            else
                Cashier.Common.Toast.Toast.Show(Strings.出库失败 + "：" + warehouseOutResponse?.Message, MessageBoxImage.None);
        }
    }
}
