/*
 * Fills a Prism dialog's bound texts from the parameters handed to OnDialogOpened, then closes the
 * dialog through RequestClose when one of its two commands runs. Every property setter raises
 * PropertyChanged through OnPropertyChanged, and only when the value actually changes, so the view
 * refreshes just the fields that differ. The constructor creates both commands, and OnDialogOpened
 * must run before the texts mean anything. Until then every string is null and
 * ShowPurchasePriceInquiry is false.
 */
using Cashier.Common.Base;
using HandyControl.Tools;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Product.Stock.ViewModels.Bullet
{
    /// <summary>
    /// Confirmation dialog for a stock batch. Its texts depend on "StoreOpType", and an OK result
    /// carries the IsPrint choice.
    /// </summary>
    public class BatchInfoViewModel : IDialogAware, INotifyPropertyChanged
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                // Ordinal comparison treats two nulls as equal, so assigning null over null raises
                // nothing. Every string setter in this class follows the same pattern.
                if (string.Equals(_title, value, StringComparison.Ordinal))
                    return;
                _title = value;
                OnPropertyChanged();
            }
        }

        private string _batchTypeName;
        public string BatchTypeName
        {
            get { return _batchTypeName; }
            set
            {
                if (string.Equals(_batchTypeName, value, StringComparison.Ordinal))
                    return;
                _batchTypeName = value;
                OnPropertyChanged();
            }
        }

        private string _batchType;
        public string BatchType
        {
            get { return _batchType; }
            set
            {
                if (string.Equals(_batchType, value, StringComparison.Ordinal))
                    return;
                _batchType = value;
                OnPropertyChanged();
            }
        }

        private string _printName;
        public string PrintName
        {
            get { return _printName; }
            set
            {
                if (string.Equals(_printName, value, StringComparison.Ordinal))
                    return;
                _printName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Despite its name, this holds the "InInventory" count as text, set at the end of
        /// OnDialogOpened.
        /// </summary>
        private string _productType;
        public string ProductType
        {
            get { return _productType; }
            set
            {
                if (string.Equals(_productType, value, StringComparison.Ordinal))
                    return;
                _productType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the "TotalPrice" parameter string unchanged. It is not a count computed here.
        /// </summary>
        private string _totalCount;
        public string TotalCount
        {
            get { return _totalCount; }
            set
            {
                if (string.Equals(_totalCount, value, StringComparison.Ordinal))
                    return;
                _totalCount = value;
                OnPropertyChanged();
            }
        }

        private string _tip3;
        public string Tip3
        {
            get { return _tip3; }
            set
            {
                if (string.Equals(_tip3, value, StringComparison.Ordinal))
                    return;
                _tip3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否显示进价
        /// </summary>
        private bool _showPurchasePriceInquiry;
        public bool ShowPurchasePriceInquiry
        {
            get { return _showPurchasePriceInquiry; }
            set
            {
                if (_showPurchasePriceInquiry == value)
                    return;
                _showPurchasePriceInquiry = value;
                OnPropertyChanged();
            }
        }
        public event Action<IDialogResult> RequestClose;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// OnDialogOpened never resets this flag, so a value set on one opening carries into the
        /// next use of the same instance.
        /// </summary>
        private bool _isPrint;
        public bool IsPrint
        {
            get { return _isPrint; }
            set
            {
                if (_isPrint == value)
                    return;
                _isPrint = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Assigned once in the constructor and never replaced afterward, so the change check only
        /// matters on that first assignment.
        /// </summary>
        private DelegateCommand _returnCommand;
        public DelegateCommand ReturnCommand
        {
            get { return _returnCommand; }
            set
            {
                if (Equals(_returnCommand, value))
                    return;
                _returnCommand = value;
                OnPropertyChanged();
            }
        }

        private DelegateCommand _confireCommand;
        public DelegateCommand ConfireCommand
        {
            get { return _confireCommand; }
            set
            {
                if (Equals(_confireCommand, value))
                    return;
                _confireCommand = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Both commands have no CanExecute predicate, so they are always enabled.
        /// </summary>
        public BatchInfoViewModel()
        {
            ReturnCommand = new DelegateCommand(ReturnMethod);
            ConfireCommand = new DelegateCommand(ConfireMethod);
        }

        void ReturnMethod()
        {
            // Cancel returns No with no parameters, so "IsPrint" is only present on OK.
            DialogResult result = new DialogResult(ButtonResult.No);
            RequestClose.Invoke(result);
        }
        void ConfireMethod()
        {
            // A fresh parameter set is built on each confirm, so the "IsPrint" value reflects the
            // flag at the moment of clicking.
            IDialogParameters paramter= new DialogParameters();
            // The caller reads "IsPrint" from the result parameters to decide whether to print.
            paramter.Add("IsPrint", IsPrint);
            DialogResult result = new DialogResult(ButtonResult.OK, paramter);
            RequestClose?.Invoke(result);
        }

        /// <summary>
        /// Returning true means a RequestClose from either command is never vetoed.
        /// </summary>
        public bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>
        /// No state is cleared here. Values stay on the instance until the next OnDialogOpened
        /// overwrites them.
        /// </summary>
        public void OnDialogClosed()
        {

        }

        /// <summary>
        /// Each run overwrites Tip3, ShowPurchasePriceInquiry, BatchType, ProductType and
        /// TotalCount. The other texts are overwritten only for the four listed op types.
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            // Missing keys yield defaults: the enum's zero value, InInventory 0 and TotalPrice
            // null.
            var opType = parameters.GetValue<Infrastructure.Enums.FenverelStoreOpType>("StoreOpType");
            // Only the Name of this item is used, for BatchType.
            var type = parameters.GetValue<Product.Model.ComboxItemModel>("Type");
            var InInventory = parameters.GetValue<int>("InInventory");
            var TotalPrice = parameters.GetValue<string>("TotalPrice");
            // Defaults are set before the switch. Only 入库 hides the purchase price, and only 盘点
            // replaces Tip3.
            Tip3= Shared.Language.Strings.Strings.BatchInfo1;
            ShowPurchasePriceInquiry = true;
            // Example: for 出库, ShowPurchasePriceInquiry stays true from the line above, Tip3 stays
            // BatchInfo1, and the three outbound strings are set. For 盘点, Tip3 is overwritten with
            // AmountVariance.
            switch (opType)
            {
                case Infrastructure.Enums.FenverelStoreOpType.入库:
                    ShowPurchasePriceInquiry = false;
                    Title = Shared.Language.Strings.Strings.ConfirmInbound;
                    PrintName = Shared.Language.Strings.Strings.BatchInfo2;
                    BatchTypeName = Shared.Language.Strings.Strings.InboundType;
                    break;
                case Infrastructure.Enums.FenverelStoreOpType.出库:
                    Title = Shared.Language.Strings.Strings.ConfirmOutbound;
                    PrintName = Shared.Language.Strings.Strings.BatchInfo3;
                    BatchTypeName = Shared.Language.Strings.Strings.OutboundType;
                    break;
                case Infrastructure.Enums.FenverelStoreOpType.盘点:
                    Title = Shared.Language.Strings.Strings.MakeAnInventory8;
                    PrintName = Shared.Language.Strings.Strings.InvCheckDetail10;
                    BatchTypeName = Shared.Language.Strings.Strings.MakeAnInventory5;
                    Tip3 = Shared.Language.Strings.Strings.AmountVariance;
                    break;
                case Infrastructure.Enums.FenverelStoreOpType.报损:
                    Title = Shared.Language.Strings.Strings.ConfirmObsoletion;
                    PrintName = Shared.Language.Strings.Strings.InvWasteDetail6;
                    BatchTypeName = Shared.Language.Strings.Strings.ObsoleteReason;
                    break;
                // For any other op type, Title, PrintName and BatchTypeName keep whatever values
                // they already had.
                default:
                    break;
            }
            // With no "Type" parameter, BatchType is null.
            BatchType = type?.Name;
            // The count is shown as plain text, e.g. 12 becomes "12". TotalPrice is shown exactly
            // as passed.
            ProductType = InInventory.ToString();
            TotalCount = TotalPrice;
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so a call from the Title setter
        /// raises "Title" without passing it explicitly.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call means raising a change before any view has subscribed does
            // nothing instead of failing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
