using Cashier.Common.Share;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Product.Core.Interfaces.Stock;
using Product.Model.Stock;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Product.Stock.ViewModels.Common
{
    /// <summary>
    /// Batch dialog of the stock-out and write-off lines. It lists the first-in-first-out entry and
    /// the spec's batches; a batch holding less than the line's quantity cannot be checked. OK
    /// returns the checked batch under "Batch" and the spec id under "SpecId".
    /// </summary>
    public class BatchSelectedViewModel : BindableBase, IDialogAware
    {
        private readonly IProductStockList _productStockList;
        private long _specId;

        public BatchSelectedViewModel(IProductStockList productStockList)
        {
            _productStockList = productStockList;
            CheckedCommand = new DelegateCommand<QueryBatchList_InventoryBatch>(CheckedMethod);
            ConfirmCommand = new DelegateCommand(ConfirmMethod);
            CancelCommand = new DelegateCommand(CancelMethod);
        }

        public DelegateCommand<QueryBatchList_InventoryBatch> CheckedCommand { get; }
        public DelegateCommand ConfirmCommand { get; }
        public DelegateCommand CancelCommand { get; }

        private ObservableCollection<QueryBatchList_InventoryBatch> _batchList = new ObservableCollection<QueryBatchList_InventoryBatch>();
        public ObservableCollection<QueryBatchList_InventoryBatch> BatchList
        {
            get { return _batchList; }
            set { SetProperty(ref _batchList, value); }
        }

        /// <summary>
        /// Checks the given batch alone. One that cannot be checked stays unchecked and the previous
        /// choice stays; the view shows the toast for it.
        /// </summary>
        private void CheckedMethod(QueryBatchList_InventoryBatch batch)
        {
            if (batch == null) return;
            if (batch.CanNotChecked)
            {
                batch.IsChecked = false;
                return;
            }
            foreach (var item in BatchList)
            {
                item.IsChecked = item == batch;
            }
        }

        private void ConfirmMethod()
        {
            var batch = BatchList.FirstOrDefault(x => x.IsChecked);
            if (batch == null) return;
            var param = new DialogParameters
            {
                { "Batch", batch },
                { "SpecId", _specId },
            };
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, param));
        }

        private void CancelMethod()
        {
            RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
        }

        #region "IDialogAware"
        public string Title => string.Empty;

        public event Action<IDialogResult> RequestClose;

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        /// <summary>
        /// Takes SpecId, the line's current Batch, its quantity Num and the stock on hand Total.
        /// The first-in-first-out entry holds Total; the current batch is found by batch number.
        /// </summary>
        public async void OnDialogOpened(IDialogParameters parameters)
        {
            _specId = parameters.GetValue<long>("SpecId");
            var current = parameters.GetValue<QueryBatchList_InventoryBatch>("Batch");
            var requiredQuantity = parameters.GetValue<decimal>("Num");
            var total = parameters.GetValue<decimal>("Total");

            BatchList.Clear();
            BatchList.Add(new QueryBatchList_InventoryBatch
            {
                batchNo = Consts.BatchSelectedDefult,
                residualNum = total,
                IsFirstInOut = true,
            });

            var response = await _productStockList.QueryBatchList(new QueryBatchListPara { pageNum = 1, pageSize = 500, specId = _specId });
            var records = response?.ResponseData?.records;
            if (records != null)
            {
                foreach (var record in records)
                {
                    record.CanNotChecked = record.residualNum < requiredQuantity;
                    BatchList.Add(record);
                }
            }

            var checkedBatch = BatchList.FirstOrDefault(x => x.batchNo == (current?.batchNo ?? Consts.BatchSelectedDefult));
            CheckedMethod(checkedBatch ?? BatchList[0]);
        }
        #endregion
    }
}
