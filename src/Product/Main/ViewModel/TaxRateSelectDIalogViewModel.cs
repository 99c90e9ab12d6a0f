/*
 * Runs the dialog for picking a tax category for a product. OnDialogOpened takes an initial page
 * of results and an optional current choice from the caller, keeps that page as the original list
 * and marks the matching row. LoadMoreAsync appends further server pages while no search text is
 * set, and SearchAsync replaces the list with name-matched results. ClearText restores the
 * original page and its paging state. Choosing a row closes the dialog with OK and a copy of the
 * item whose tax rate is cut to a whole number.
 */
using Cashier.Common.Base;
using Cashier.Common.PagingBase;
using Cashier.Common.Toast;
using Infrastructure;
using Infrastructure.Interfaces;
using Mapster;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Infrastructure.DTO.TaxCategories;
using Infrastructure.Product;

namespace Product.Main.ViewModel
{
    public class TaxRateSelectDIalogViewModel : PaginationBase, IDialogAware
    {
        private DelegateCommand<TaxRateGoodsItem> _selectedTaxRateCommand;

        public DelegateCommand<TaxRateGoodsItem> SelectedTaxRateCommand
        {
            get { return _selectedTaxRateCommand; }
            private set
            {
                if (Equals(_selectedTaxRateCommand, value))
                    return;
                SetProperty(ref _selectedTaxRateCommand, value);
            }
        }

        /// <summary>
        /// This property is expression-bodied, so each read builds a new command around
        /// LoadMoreAsync.
        /// </summary>
        public DelegateCommandAsync LoadMoreCommand => new DelegateCommandAsync(LoadMoreAsync);

        /// <summary>
        /// Holds the page received on open. ClearText restores it together with
        /// _hasMoreItemsOrigin.
        /// </summary>
        private IEnumerable<TaxRateGoodsItemVM> _taxRateListOrigin;

        private bool _hasMoreItemsOrigin;

        private ObservableCollection<TaxRateGoodsItemVM> _taxRateList;

        public ObservableCollection<TaxRateGoodsItemVM> TaxRateList
        {
            get { return _taxRateList; }
            set
            {
                if (Equals(_taxRateList, value))
                    return;
                SetProperty(ref _taxRateList, value);
            }
        }

        private string? seachText;

        public string? SeachText
        {
            get => seachText;
            set
            {
                if (string.Equals(seachText, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref seachText, value);
            }
        }

        /// <summary>
        /// 根据商品名查询税收分类列表
        /// </summary>
        private async Task SearchAsync()
        {
            // A blank search assigns the list to itself, which the setter's Equals check turns
            // into a no-op, so the current list stays on screen.
            if (string.IsNullOrWhiteSpace(SeachText))
            {
                TaxRateList = TaxRateList;
                return;
            }
            LoadingWindowHelper.ShowLoading("");
            TaxRateReq req = new TaxRateReq();
            req.goodsName = SeachText;
            TaxRateEnumResponse taxEnum = await _productService.QueryTaxRateList(req);
            LoadingWindowHelper.CloseLoading();
            if (!taxEnum.success)
            {
                Toast.ShowTwo("查询税收类目失败");
                return;
            }

            if (taxEnum.ActualData == null)
            {
                Toast.ShowTwo("查询税收类目失败");
                return;
            }

            // A null or empty result list leaves the current list in place and shows a no-data
            // toast instead.
            if (taxEnum.ActualData.rateDictList is null || !taxEnum.ActualData.rateDictList.Any())
            {
                Toast.ShowTwo("暂无数据");
                return;
            }

            // Search results form a single replaced list, and PageIndex resets to 1. LoadMoreAsync
            // stays idle while SeachText is set.
            PageIndex = 1;
            List<TaxRateGoodsItemVM> taxRateList = TypeAdapter.Adapt<List<TaxRateGoodsItemVM>>(taxEnum.ActualData.rateDictList);

            TaxRateList = new ObservableCollection<TaxRateGoodsItemVM>(taxRateList);
        }


        public TaxRateSelectDIalogViewModel(IProductService productService, ILsLogger logger)
        {
            _productService = productService;
            _logger = logger;
            SelectedTaxRateCommand = new DelegateCommand<TaxRateGoodsItem>(SelectedTaxRateClick);
        }

        public string Title { get; } = "选择商品税收类目";
        public event Action<IDialogResult>? RequestClose;

        public bool CanCloseDialog()
        {
            return true;
        }

        private async Task LoadMoreAsync()
        {
            if (!HasMoreItems)
                return;
            // Paging applies only to the unfiltered list. When search text is present, the call
            // returns without sending a request.
            if (!string.IsNullOrEmpty(SeachText))
                return;
            LoadingWindowHelper.ShowLoading("");
            TaxRateReq req = new TaxRateReq();
            // Requests the page after the last one loaded. For example, PageIndex 1 asks for page
            // 2.
            req.pageNum = PageIndex + 1;
            TaxRateEnumResponse taxEnum = await _productService.QueryTaxRateList(req);
            LoadingWindowHelper.CloseLoading();
            // On any failure or empty page, PageIndex and HasMoreItems are left unchanged, so the
            // next call requests the same page again.
            if (!taxEnum.success)
            {
                return;
            }

            if (taxEnum.ActualData == null)
            {
                return;
            }

            if (taxEnum.ActualData.rateDictList is null || !taxEnum.ActualData.rateDictList.Any())
            {
                return;
            }

            // An isLastPage of 0 means further pages exist; any other value stops paging.
            HasMoreItems = taxEnum.ActualData.isLastPage == 0;
            List<TaxRateGoodsItemVM> taxRateList = TypeAdapter.Adapt<List<TaxRateGoodsItemVM>>(taxEnum.ActualData.rateDictList);

            TaxRateList.AddRange(taxRateList);

            // Rescans the whole list so a chosen item that arrives on a later page is marked too.
            SetSelected(TaxRateList);

            // Incremented only after the page is appended, which keeps PageIndex equal to the last
            // page loaded.
            PageIndex++;
        }

        private void SelectedTaxRateClick(TaxRateGoodsItem item)
        {
            IDialogParameters pms = new DialogParameters();
            // Mapster's Adapt produces a new TaxRateGoodsItem, so changing taxRate below leaves
            // the listed row untouched.
            var selectResult = item.Adapt<TaxRateGoodsItem>();
            long? vatRate = null;
            // Parsing uses the current culture. An unparsable or missing rate leaves vatRate null,
            // so taxRate becomes null in the result.
            if (decimal.TryParse(item.taxRate, out decimal rate))
            {
                // The cast to long truncates: "13.00" becomes 13 and "6.5" becomes 6, and ToString
                // then gives "13" or "6".
                vatRate = (long)rate;
            }

            selectResult.taxRate = vatRate?.ToString();
            pms.Add("taxRateItem", selectResult);
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, pms));
        }

        private void Close()
        {
            // Closing without a choice returns ButtonResult.No and no parameters.
            RequestClose?.Invoke(new DialogResult(ButtonResult.No));
        }

        public void OnDialogClosed()
        {
            Close();
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            this.PageSize = 50;
            TaxRateEnumResponseData taxRateEnumResponseData = parameters.GetValue<TaxRateEnumResponseData>("TaxRateEnumResponseData");
            // The parameter must be present. Its rateDictList is mapped to item view models and
            // kept as the original list.
            _taxRateListOrigin = TypeAdapter.Adapt<List<TaxRateGoodsItemVM>>(taxRateEnumResponseData.rateDictList);
            _hasMoreItemsOrigin = taxRateEnumResponseData.isLastPage == 0;
            HasMoreItems = _hasMoreItemsOrigin;
            this.PageIndex = 1;

            // Without "SelectedTaxRate", any earlier selection is cleared and nothing is marked.
            if (parameters.ContainsKey("SelectedTaxRate"))
            {
                _selectedTaxRate = parameters.GetValue<TaxRateGoodsItem>("SelectedTaxRate");
            }
            else
            {
                _selectedTaxRate = null;
            }

            TaxRateList = new ObservableCollection<TaxRateGoodsItemVM>(_taxRateListOrigin);
            SetSelected(TaxRateList);
        }

        private TaxRateGoodsItem? _selectedTaxRate;

        /// <summary>
        /// Requires a current choice whose taxCode and invoiceGoodsName are both non-blank;
        /// otherwise nothing is marked. Only the first row matching both fields is set, and the
        /// loop stops there. Flags already set are never cleared.
        /// </summary>
        private void SetSelected(IEnumerable<TaxRateGoodsItemVM?>? taxRateList)
        {
            if (_selectedTaxRate == null)
                return;
            if (string.IsNullOrWhiteSpace(_selectedTaxRate.taxCode)) return;
            if (string.IsNullOrWhiteSpace(_selectedTaxRate.invoiceGoodsName)) return;
            if (taxRateList == null) return;
            foreach (var taxRateGoodsItem in taxRateList)
            {
                if (taxRateGoodsItem.taxCode == _selectedTaxRate.taxCode
                    && taxRateGoodsItem.invoiceGoodsName == _selectedTaxRate.invoiceGoodsName)
                {
                    taxRateGoodsItem.IsSelected = true;
                    return;
                }
            }
        }

        private ICommand? closeCmd;

        public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(PerformCloseCmd));

        void PerformCloseCmd()
        {
            Close();
        }

        private DelegateCommandAsync? searchCommand;

        public DelegateCommandAsync SearchCommand =>
            searchCommand ?? (searchCommand = new DelegateCommandAsync(SearchAsync));

        //清除输入框文本
        private DelegateCommand? clearTextCommand;

        public DelegateCommand ClearTextCommand =>
            clearTextCommand ?? (clearTextCommand = new DelegateCommand(ClearText));

        void ClearText()
        {
            SeachText = string.Empty;
            // The list is rebuilt from the original page, which also drops rows appended by
            // LoadMoreAsync. PageIndex and HasMoreItems are reset to match.
            TaxRateList = new ObservableCollection<TaxRateGoodsItemVM>(_taxRateListOrigin);
            PageIndex = 1;
            HasMoreItems = _hasMoreItemsOrigin;
        }

        private readonly IProductService _productService;
        private readonly ILsLogger _logger;

        /// <summary>
        /// Adds a bindable IsSelected flag to the tax item, used to highlight the caller's current
        /// choice.
        /// </summary>
        public class TaxRateGoodsItemVM : TaxRateGoodsItem, System.ComponentModel.INotifyPropertyChanged
        {
            private bool _isSelected;

            public bool IsSelected
            {
                get
                {
                    return _isSelected;
                }
                set
                {
                    if (_isSelected == value)
                        return;
                    _isSelected = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsSelected"));
                }
            }

            public event PropertyChangedEventHandler? PropertyChanged;
        }
    }
}
