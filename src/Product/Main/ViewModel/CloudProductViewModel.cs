/*
 * Shows results from a cloud product library, either as a paged list searched by product name or
 * as one product's details. OnNavigatedTo picks the mode from the navigation parameters. List mode
 * keeps the search text and a paging cursor (startId). LoadMoreMethod requests the page after the
 * cursor and appends it. QueryCloudGoodsList restarts from the first page and replaces the list.
 * Choosing a product hands it to the static FillingCallback and then closes the view from the
 * "MaskHost" region.
 */
using Cashier.Common.Base;
using Cashier.Common.Util;
using Infrastructure.DTO.Paramter;
using Infrastructure.DTO.Product;
using Infrastructure.DTO.Response;
using Infrastructure.Product;
using Product.Core.Interfaces;
using Product.Model;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Product.Main.ViewModel
{
    /// <summary>
    /// 云端商品库
    /// </summary>
    public class CloudProductViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly INavRegionManager _navRegionManager;
        private readonly IProductService _productService;
        /// <summary>
        /// Backing field for ProductDetail; OnNavigatedTo sets it only in detail mode.
        /// </summary>
        private ProductDetailInfo _productDetail;

        /// <summary>
        /// Static, so the hook assigned by whoever opens this view applies to every instance; the
        /// filling methods pass it the chosen product.
        /// </summary>
        public static Action<CloudProductModel> FillingCallback { get; set; }

        public static Action CloseCallback { get; set; }

        private DelegateCommand<object> _fillingCommand;

        public DelegateCommand<object> FillingCommand
        {
            get { return _fillingCommand; }
            set
            {
                if (Equals(_fillingCommand, value))
                {
                    return;
                }
                _fillingCommand = value;
                OnPropertyChanged(nameof(FillingCommand));
            }
        }

        private DelegateCommand<object> _detailCommand;

        public DelegateCommand<object> DetailCommand
        {
            get { return _detailCommand; }
            set
            {
                if (Equals(_detailCommand, value))
                {
                    return;
                }
                _detailCommand = value;
                OnPropertyChanged(nameof(DetailCommand));
            }
        }

        private DelegateCommand _fillingSingleCommand;

        public DelegateCommand FillingSingleCommand
        {
            get { return _fillingSingleCommand; }
            set
            {
                if (Equals(_fillingSingleCommand, value))
                {
                    return;
                }
                _fillingSingleCommand = value;
                OnPropertyChanged(nameof(FillingSingleCommand));
            }
        }

        private DelegateCommandAsync _loadMoreCommand;

        public DelegateCommandAsync LoadMoreCommand
        {
            get { return _loadMoreCommand; }
            set
            {
                if (Equals(_loadMoreCommand, value))
                {
                    return;
                }
                _loadMoreCommand = value;
                OnPropertyChanged(nameof(LoadMoreCommand));
            }
        }

        /// <summary>
        /// 显示列表界面
        /// </summary>
        private bool _showList;

        /// <summary>
        /// True when OnNavigatedTo received a product list (list mode), false when it received one
        /// library product (detail mode).
        /// </summary>
        public bool ShowList
        {
            get { return _showList; }
            set
            {
                if (_showList == value)
                {
                    return;
                }
                _showList = value;
                OnPropertyChanged(nameof(ShowList));
            }
        }

        /// <summary>
        /// 商品详情
        /// </summary>
        public ProductDetailInfo ProductDetail
        {
            get { return _productDetail; }
            set
            {
                if (Equals(_productDetail, value))
                {
                    return;
                }
                SetProperty(ref _productDetail, value);
            }
        }

        private CloudProductModel _selectedProduct;

        public CloudProductModel SelectedProduct
        {
            get { return _selectedProduct; }
            set
            {
                if (Equals(_selectedProduct, value))
                    return;
                // The border goes on the item just above the selected one. Index 0, or a value not
                // in the list (-1), leaves every border off. For example, selecting the third item
                // (index = 2) marks ProductList[1].
                var index = ProductList.IndexOf(value);
                // Clearing every item before marking one means at most one item carries a border
                // after each selection.
                foreach (var model in ProductList)
                {
                    model.Border = false;
                }
                if (index > 0)
                {
                    ProductList[index - 1].Border = true;
                }

                _selectedProduct = value;
                OnPropertyChanged(nameof(SelectedProduct));
            }
        }

        private bool _hasMoreItems;

        /// <summary>
        /// Set from the last response: true only when its isLastPage is 0. It also decides whether
        /// startId moves forward.
        /// </summary>
        public bool HasMoreItems
        {
            get { return _hasMoreItems; }
            set
            {
                if (_hasMoreItems == value)
                {
                    return;
                }
                _hasMoreItems = value;
                OnPropertyChanged(nameof(HasMoreItems));
            }
        }

        /// <summary>
        /// 商品列表
        /// </summary>
        private ObservableCollection<CloudProductModel> _productList = new ObservableCollection<CloudProductModel>();

        /// <summary>
        /// Replaced wholesale by QueryCloudGoodsList and OnNavigatedTo, but only appended to by
        /// LoadMoreMethod.
        /// </summary>
        public ObservableCollection<CloudProductModel> ProductList
        {
            get { return _productList; }
            set
            {
                if (Equals(_productList, value))
                    return;
                _productList = value;
                OnPropertyChanged(nameof(ProductList));
            }
        }

        /// <summary>
        /// 商品图片
        /// </summary>
        private string _goodsBitmapImage;

        public string GoodsBitmapImage
        {
            get { return _goodsBitmapImage; }
            set
            {
                if (string.Equals(_goodsBitmapImage, value, StringComparison.Ordinal))
                    return;
                _goodsBitmapImage = value;
                OnPropertyChanged(nameof(GoodsBitmapImage));
            }
        }

        private ICommand _closeCommand = null;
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

        public CloudProductViewModel(
            INavRegionManager navRegionManager
            , IProductService productService)
        {
            _navRegionManager = navRegionManager;
            _productService = productService;
            CloseCommand = new DelegateCommand(CloseMethod);
            FillingCommand = new DelegateCommand<object>(FillingMethod);
            FillingSingleCommand = new DelegateCommand(FillingSingleMethod);
            // The load-more handler is asynchronous because it awaits the product service.
            LoadMoreCommand = new DelegateCommandAsync(LoadMoreMethod);
        }

        private void CloseMethod()
        {
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "CloudProductView", true);
        }

        private void FillingMethod(object parameter)
        {
            // The command parameter must be a CloudProductModel or null; any other type throws
            // InvalidCastException before the view closes.
            FillingCallback?.Invoke((CloudProductModel)parameter);
            // The callback runs first, while the view is still open, and the view closes
            // afterwards.
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "CloudProductView", true);
        }

        private void FillingSingleMethod()
        {
            // Passes whatever is currently selected, which is null if no row has been selected.
            FillingCallback?.Invoke(SelectedProduct);
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "CloudProductView", true);
        }

        private async Task LoadMoreMethod()
        {
            // Requests the next page: up to pagesize (15) items matching SearchName, starting from
            // the current startId cursor.
            var dto = new OpenCloudGoodsLibraryByNameReqDto
            {
                startId = startId,
                size = pagesize,
                goodsName = SearchName
            };
            var result = await _productService.QueryCloudGoodsInfoByName(dto);
            ObservableCollection<CloudProductModel> productModels = new ObservableCollection<CloudProductModel>();
            // Each returned item becomes a row. Price is formatted with two decimals, for example
            // 3.5 becomes "3.50". The name is split into three parts around the search text for
            // highlighting.
            foreach (var item in result.slideList)
            {
                productModels.Add(new CloudProductModel
                {
                    Barcode = item.barcode,
                    BrandId = item.brandId,
                    BrandName = item.brandName,
                    Price = item.price.ToString("F2"),
                    Spec = item.spec,
                    UnitId = item.unitId,
                    UnitName = item.unitName,
                    Name = item.name,
                    MadeIn = item.made_in,
                    FirstName = SqlitString(item.name, 0),
                    MidName = SqlitString(item.name, 1),
                    LastName = SqlitString(item.name, 2),
                    GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl("", true),
                    Category = item.category,
                });
            }
            // A null result or any isLastPage other than 0 gives false, so the cursor is left
            // where it was.
            HasMoreItems = result?.isLastPage == 0;
            if (HasMoreItems)
            {
                // The cursor becomes the startId of the page's last item, so the next request
                // continues after it. For example, if the last of 15 items has startId 9876, the
                // next call sends startId 9876.
                startId = result.slideList.LastOrDefault()!.startId;
            }

            // Appends the new page after the rows already shown instead of replacing them.
            ProductList.AddRange(productModels);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// 根据商品名称获取商品列表
        /// </summary>
        public async void QueryCloudGoodsList()
        {
            // A null cursor asks the service for the first page of results for the current search
            // text.
            startId = null;
            var dto = new OpenCloudGoodsLibraryByNameReqDto
            {
                startId = startId,
                size = pagesize,
                goodsName = SearchName
            };
            var result = await _productService.QueryCloudGoodsInfoByName(dto);
            // When the response has no slideList, the list and HasMoreItems are left as they were.
            if (result.slideList != null)
            {
                ObservableCollection<CloudProductModel> productModels = new ObservableCollection<CloudProductModel>();
                foreach (var item in result.slideList)
                {
                    productModels.Add(new CloudProductModel
                    {
                        Barcode = item.barcode,
                        BrandId = item.brandId,
                        BrandName = item.brandName,
                        Price = item.price.ToString("F2"),
                        Spec = item.spec,
                        UnitId = item.unitId,
                        UnitName = item.unitName,
                        Name = item.name,
                        MadeIn = item.made_in,
                        FirstName = SqlitString(item.name, 0),
                        MidName = SqlitString(item.name, 1),
                        LastName = SqlitString(item.name, 2),
                        GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl("", true),
                        Category = item.category,
                    });
                }
                HasMoreItems = result?.isLastPage == 0;
                if (HasMoreItems)
                {
                    startId = result.slideList.LastOrDefault()!.startId;
                }

                // Assigns a new collection, which raises a ProductList change notification, rather
                // than appending as LoadMoreMethod does.
                ProductList = productModels;
            }
        }




        /// <summary>
        /// Set only from the "SearchName" navigation parameter. It must be non-null before any row
        /// is built, because SqlitString passes it to Regex.Escape, which throws on null.
        /// </summary>
        private string SearchName;
        /// <summary>
        /// Number of products requested per page.
        /// </summary>
        int pagesize = 15;
        /// <summary>
        /// Paging cursor sent to the service; null means the first page.
        /// </summary>
        long? startId = null;


        /// <summary>
        /// 截取商品名称
        /// </summary>
        string SqlitString(string name, int type)
        {
            // Splits a name around the search text for highlighting. Type 0 gives the part before
            // it, 1 the matched text, and 2 the part after; 1 and 2 are null when the split
            // finds no match. For example, name "Cola 330ml" and search "Cola" give "", "Cola" and
            // " 330ml".
            string indexStr = null;
            // The pattern is the search text itself, matched without regard to case, and only its
            // first occurrence splits the name. For example, "Apple juice" with search "juice"
            // gives "Apple " and "".
            string[] r = new Regex(Regex.Escape(SearchName), RegexOptions.IgnoreCase).Split(name, 2);
            switch (type)
            {
                case 0:
                    indexStr = r[0];
                    break;
                case 1:
                    // The middle part is the text matched in the name; with no match there is none.
                    if (r.Length > 1)
                    {
                        // The matched length is the name's length minus the parts before and after
                        // the match. For example, "Cola 330ml" (10 chars) gives r[0] = "" and r[1]
                        // = " 330ml" (6 chars), so Substring(0, 4) = "Cola". Because matching
                        // ignores case, this returns the name's own casing: a search for "cola"
                        // still yields "Cola".
                        indexStr = name.Substring(r[0].Length, name.Length - r[0].Length - r[1].Length);
                    }
                    break;
                // Any type other than 0, 1 or 2 falls through the switch and returns null.
                case 2:
                    if (r.Length > 1)
                    {
                        indexStr = r[1];
                    }
                    break;
            }


            return indexStr;

        }



        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var param = navigationContext.Parameters;
            // Detail mode is checked first, so if both keys are present the "LibraryProductInfo"
            // parameter wins and the list parameters are ignored.
            if (param.TryGetValue("LibraryProductInfo", out QueryCloudGoodsLibDto dto))
            {
                ShowList = false;
                // The price is nullable; a missing price leaves SalePrice null rather than a
                // formatted "0.00".
                ProductDetail = new ProductDetailInfo { PName = dto.name, BarCode = dto.barcode, SalePrice = dto.price?.ToString("F2"), ProductArea = dto.made_in, GoodsSpec = dto.spec, PuName = dto.unit };
                // The image URL is built only after ProductDetail has been assigned, from that new
                // object.
                GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(ProductDetail.CoverImageAddress, true);
            }
            else if (param.TryGetValue("ProductList", out ObservableCollection<CloudProductModel> lst))
            {
                // Uses the caller's collection as the list, together with its paging state:
                // HasMoreItems, the startId cursor and the search text that later pages and name
                // splitting rely on.
                ProductList = lst;
                HasMoreItems = param.GetValue<bool>("HasMoreItems");
                startId = param.GetValue<long>("startId");
                SearchName = param.GetValue<string>("SearchName");
                ShowList = true;
            }

        }
    }
}
