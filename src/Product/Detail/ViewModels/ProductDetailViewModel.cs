using Infrastructure.DTO.Product;
using Prism.Commands;
using Prism.Regions;
using Product.Core.Interfaces;
using Product.Detail.Model;
using Product.Model;
using Shared.Language.Strings;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Product.Detail.ViewModels
{
    /// <summary>
    /// One product's detail page, opened in MainSecondRegion by the product list and the stock list
    /// with "productId" and "data" (the list's row: a ProductInfo, or the stock row's
    /// ProductInfoDto). It reads the product, its labels, tags and barcodes from the local data and
    /// opens the price history.
    /// </summary>
    public class ProductDetailViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly INavRegionManager _navRegionManager;
        private readonly IProductDetailInfoService _productDetailInfoService;

        private ProductDetailInfoModel _dataModel = new ProductDetailInfoModel();
        public ProductDetailInfoModel DataModel
        {
            get { return _dataModel; }
            set
            {
                // An unchanged value raises no PropertyChanged, so the view is not rebound for the
                // same model.
                if (Equals(_dataModel, value))
                {
                    return;
                }
                _dataModel = value;
                RaisePropertyChanged(nameof(DataModel));
            }
        }

        /// <summary>
        /// 关闭页面
        /// </summary>
        public DelegateCommand CloseCommand { get; }

        /// <summary>
        /// 价格变更记录
        /// </summary>
        public DelegateCommand PriceHistoryCommand { get; }

        /// <summary>
        /// 查看条码
        /// </summary>
        public DelegateCommand ViewCodeCommand { get; }

        public ProductDetailViewModel(INavRegionManager navRegionManager, IProductDetailInfoService productDetailInfoService)
        {
            _navRegionManager = navRegionManager;
            _productDetailInfoService = productDetailInfoService;
            CloseCommand = new DelegateCommand(Close);
            PriceHistoryCommand = new DelegateCommand(PriceHistory);
            ViewCodeCommand = new DelegateCommand(ViewCode);
        }

        private void Close()
        {
            // Closes by the literal region and view names; these must match the names the detail
            // view was opened under.
            _navRegionManager.CloseNavMaskHostRegion("MainSecondRegion", "ProductDetailView", false);
        }

        private void PriceHistory()
        {
            // The price history receives only the product id, with no spec id.
            var param = new NavigationParameters
            {
                { "productId", DataModel.Id },
            };
            _navRegionManager.NavProductRegion("MaskHost", "", "ProductPriceHistoryInfoView", "", "", param);
        }

        private void ViewCode()
        {
            DataModel.IsShowViewCode = !DataModel.IsShowViewCode;
        }

        /// <summary>
        /// Labels follow the product form's rules: a combo product is marked combo, another non-plain
        /// product weighed or counted by its weigh way, and a time-priced one time price.
        /// </summary>
        private void Load(long productId, long specId, ProductInfo productInfo)
        {
            // A fresh model on every load, so nothing from the product shown before carries over.
            // It is assigned to DataModel only at the end, so the view sees one change.
            var model = new ProductDetailInfoModel();
            var info = _productDetailInfoService.GetProductDetailInfo(productId.ToString(), specId.ToString());
            // When no detail info is found, the page still gets its id, spec id, tags and
            // barcodes, but no name, image or labels.
            if (info != null)
            {
                model.ProductDetailInfo = info;
                model.Name = info.PName;
                model.GoodsBitmapImage = info.CoverImageAddress;
                // Set from WeightWay alone, whatever PType is, unlike the labels below.
                model.IsWeightGoods = info.WeightWay == 1;
                model.IsCombinationProduct = info.PType == 2;
                // Combo takes priority over the weigh label, and PType 0 gets no weigh label at
                // all. Time price can be added to any of them. For example, PType 1, WeightWay 2
                // and TimePriceFlag true give 计数 and 时价.
                if (info.PType == 2)
                {
                    model.LabelList.Add(new ComboBoxInfo { Id = "3", Name = Strings.组合, IsCheck = true });
                }
                else if (info.PType != 0 && info.WeightWay == 1)
                {
                    model.LabelList.Add(new ComboBoxInfo { Id = "1", Name = Strings.称重, IsCheck = true });
                }
                else if (info.PType != 0 && info.WeightWay == 2)
                {
                    model.LabelList.Add(new ComboBoxInfo { Id = "2", Name = Strings.计数, IsCheck = true });
                }
                if (info.TimePriceFlag)
                {
                    model.LabelList.Add(new ComboBoxInfo { Id = "4", Name = Strings.时价, IsCheck = true });
                }
            }
            model.Id = productId;
            model.SpecId = specId.ToString();
            // Only a ProductInfo row sets this; a ProductInfoDto row leaves the model's default.
            if (productInfo != null)
            {
                model.ProductInfo = productInfo;
            }

            // A null result becomes an empty list and blank tags are dropped; every tag shares Id
            // "1".
            var tags = _productDetailInfoService.GetTagsById(productId.ToString(), specId.ToString()) ?? new List<string>();
            model.TagList = new ObservableCollection<ComboBoxInfo>(tags.Where(x => !string.IsNullOrEmpty(x)).Select(x => new ComboBoxInfo { Id = "1", Name = x }));

            model.CodeString = _productDetailInfoService.SelectBarCode(specId) ?? new List<string>();
            // For example, codes ["A","B"] give "A,B" and make IsMultiBarcode true.
            model.BarCodes = string.Join(",", model.CodeString);
            model.IsMultiBarcode = model.CodeString.Count > 1;
            DataModel = model;
        }

        #region INavigationAware
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so the existing instance is reused and OnNavigatedTo reloads it for
            // each product.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var productId = navigationContext.Parameters.GetValue<long>("productId");
            var data = navigationContext.Parameters.GetValue<object>("data");
            var productInfo = data as ProductInfo;
            // The spec id comes from a ProductInfo, then from a ProductInfoDto; any other "data"
            // gives 0.
            long specId = productInfo?.SpecId ?? (data as ProductInfoDto)?.SpecId ?? 0;
            Load(productId, specId, productInfo);
        }
        #endregion
    }
}
