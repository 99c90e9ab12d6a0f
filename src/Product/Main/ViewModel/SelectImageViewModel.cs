/*
 * Lets the user search an image library by the product name and pick one image, handing the choice
 * back through the static ResultCallback. OnNavigatedTo takes the name and callback from the
 * navigation parameters and starts a search at once. The search asks the product-add service for
 * images, puts AI-painted ones first and replaces ImageItems with a new collection. Picking an
 * image, here or in the AI generation view, reports "SELECTED" with the model; exiting reports
 * "CLOSE" and then closes the mask host region. Because ResultCallback is static, all instances
 * share it and it keeps its last value between navigations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Product.Core.Interfaces;
using Product.Model;
using Product.Model.Response;

using Mapster;
using Product.Model.Request;

namespace Product.Main.ViewModel
{
    public class SelectImageViewModel:ProductBaseViewModel, INavigationAware
    {
        #region 成员变量

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IContainerProvider _containerProvider;

        private readonly IProductAdd _productAddService;

        private readonly INavRegionManager _navRegionManager;

        private readonly IRegionManager _regionManager;

        #endregion
        /// <summary>
        /// Receives ("SELECTED", image) or ("CLOSE", null). OnNavigatedTo replaces it only when an
        /// "Action" parameter is passed, so without one the previous caller's callback is still
        /// invoked.
        /// </summary>
        public static Action<string, object> ResultCallback { get; set; }

        private string _productName;

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
            set
            {
                if (string.Equals(_productName, value))
                    return;

                SetProperty(ref _productName, value);
            }
        }

        /// <summary>
        /// 图片项
        /// </summary>
        private ObservableCollection<ImageLibModel> _imageItems;

        /// <summary>
        /// 图片项
        /// </summary>
        public ObservableCollection<ImageLibModel> ImageItems
        {
            get { return _imageItems; }
            set
            {
                // The search assigns a whole new collection instead of editing the old one, so
                // this setter's notification is what makes bindings show new results.
                if (Equals(_imageItems, value))
                    return;

                _imageItems = value;
                OnPropertyChanged(nameof(ImageItems));
            }
        }

        /// <summary>
        /// 退出命令
        /// </summary>
        private ICommand _exitCommand;

        /// <summary>
        /// 退出命令
        /// </summary>
        public ICommand ExitCommand
        {
            get { return _exitCommand; }
            set
            {
                if (Equals(_exitCommand, value))
                    return;

                _exitCommand = value;
                OnPropertyChanged(nameof(ExitCommand));
            }
        }

        /// <summary>
        /// 清空搜索文件命令
        /// </summary>
        private ICommand _clearSearchTextCommand;

        /// <summary>
        /// 清空搜索文件命令
        /// </summary>
        public ICommand ClearSearchTextCommand
        {
            get { return _clearSearchTextCommand; }
            set
            {
                if (Equals(_clearSearchTextCommand, value))
                    return;

                _clearSearchTextCommand = value;
                OnPropertyChanged(nameof(ClearSearchTextCommand));
            }
        }

        /// <summary>
        /// 图片搜索命令
        /// </summary>
        private ICommand _searchImageCommand;

        /// <summary>
        /// 图片搜索命令
        /// </summary>
        public ICommand SearchImageCommand
        {
            get { return _searchImageCommand; }
            set
            {
                if (Equals(_searchImageCommand, value))
                    return;

                _searchImageCommand = value;
                OnPropertyChanged(nameof(SearchImageCommand));
            }
        }

        /// <summary>
        /// 选中图片命令
        /// </summary>
        private ICommand _selectImageCommand;

        /// <summary>
        /// 选中图片命令
        /// </summary>
        public ICommand SelectImageCommand
        {
            get { return _selectImageCommand; }
            set
            {
                if (Equals(_selectImageCommand, value))
                    return;

                _selectImageCommand = value;
                OnPropertyChanged(nameof(SelectImageCommand));
            }
        }

        /// <summary>
        /// Ai生成图片
        /// </summary>
        private ICommand _aiCreateImageCommand;

        /// <summary>
        /// Ai生图
        /// </summary>
        public ICommand AiCreateImageCommand
        {
            get { return _aiCreateImageCommand; }
            set
            {
                if (Equals(_aiCreateImageCommand, value))
                    return;

                _aiCreateImageCommand = value;
                OnPropertyChanged(nameof(AiCreateImageCommand));
            }
        }

        #region 加载动态特性

        /// <summary>
        /// 自定义区域管理（当前区域）
        /// </summary>
        public IRegionManager TRegionManager
        {
            // Gives the view access to the region manager injected into the constructor.
            get { return _regionManager; }
        }

        /// <summary>
        /// The commands are built before ImageItems is set, and the constructor itself resolves
        /// IProductAdd from the container, so that service must be registered.
        /// </summary>
        public SelectImageViewModel(IContainerProvider containerProvider, INavRegionManager navRegionManager,IRegionManager regionManager)
        {
            _regionManager = regionManager;
            _containerProvider = containerProvider;
            _productAddService = _containerProvider.Resolve<IProductAdd>();
            InitCommand();
            ImageItems = new ObservableCollection<ImageLibModel>();
            _navRegionManager = navRegionManager;
        }

        #endregion

        #region 命令声明

        /// <summary>
        /// 命令初始化
        /// </summary>
        private void InitCommand()
        {
            ExitCommand = new DelegateCommand(ExitMethod);
            ClearSearchTextCommand = new DelegateCommand(ClearSearchTextMethod);
            SearchImageCommand = new DelegateCommand(SearchImageMethod);
            SelectImageCommand = new DelegateCommand<object>(SelectImageMethod);
            AiCreateImageCommand = new DelegateCommand(AiCreateImageMethod);
        }


        #endregion

        #region 加载

        /// <summary>
        /// Opens AiCreateImageView in MaskHost with the product name as "PName". It then points
        /// AiCreateImageViewModel.ResultCallback at SelectImageMethod, so an image chosen there
        /// reaches this view model's own ResultCallback as "SELECTED". The assignment happens after
        /// the navigation call.
        /// </summary>
        private void AiCreateImageMethod()
        {
            NavigationParameters param = new NavigationParameters
              {
                  { "PName", ProductName }
              };
            _containerProvider.Resolve<INavRegionManager>().NavProductRegion("MaskHost", "Ai生图", "AiCreateImageView", "", "", param);

            AiCreateImageViewModel.ResultCallback = SelectImageMethod;
        }

        /// <summary>
        /// Any parameter that is not an ImageLibModel, null included, is ignored and nothing is
        /// reported.
        /// </summary>
        private void SelectImageMethod(object parameter)
        {
            if(parameter is ImageLibModel model)
            {
                ResultCallback?.Invoke("SELECTED", model);
            }
        }

        /// <summary>
        /// 搜索图片
        /// </summary>
        private async void SearchImageMethod()
        {
            // With an empty or null name, no request is sent and the current ImageItems stay as
            // they are.
            if (string.IsNullOrEmpty(ProductName)) return;
                
            try
            {

                // The loading window is closed after the await on every path, and also in the
                // catch block if anything throws.
                LoadingWindowHelper.ShowLoading("");

                var request = new SearchImgRequest
                {
                    searchName = ProductName,
                    maxImgSize = 24
                };

                var getImagesResult = await _productAddService.SearchImg(request);

                //获取不到数据，则返回空
                LoadingWindowHelper.CloseLoading();

                // When the service returns null, the method returns quietly and the old results
                // stay. A failed result shows its message and also leaves the list unchanged.
                if (getImagesResult == null) return;

                if (!getImagesResult.Success)
                {
                    Toast.Show(getImagesResult.Message, MessageBoxImage.None);
                    return;
                }

                // A null Data keeps the old list. A Data whose list is null produces an empty
                // ImageItems.
                if (getImagesResult.Data != null)
                {
                    var imageData = new List<ImageLibModel>();

                    if (getImagesResult.Data.list != null)
                    {
                        foreach (var imgResult in getImagesResult.Data.list)
                        {
                            var imageItem = new ImageLibModel()
                            {
                                AiPainting = imgResult.aiPainting,
                                Url = imgResult.url

                            };



                            // Keeps the remote Url and also stores the address that ResourceUtil
                            // builds from it, with its flag set to true.
                            imageItem.LocalUrl = ResourceUtil.BuildOssmapImageUrl(imgResult.url, true);

                            imageData.Add(imageItem);
                        }
                    }

                    // Items with the higher AiPainting value come first. OrderByDescending is
                    // stable, so equal items keep the order the service returned.
                    imageData = imageData.OrderByDescending(x => x.AiPainting).ToList();

                    ImageItems = new ObservableCollection<ImageLibModel>(imageData);


                    GCUtil.BigDataGC();
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and the old ImageItems stay. The user sees no message.
                LoadingWindowHelper.CloseLoading();
                _logger.Error("保存商品失败", ex);
            }
        }
        #endregion

        #region 清空搜索字段
        /// <summary>
        /// 清空搜索字段
        /// </summary>
        private void ClearSearchTextMethod()
        {
            // Only clears the text. ImageItems are kept and no new search runs.
            ProductName = string.Empty;
        }
        #endregion

        #region 退出
        /// <summary>
        /// 退出
        /// </summary>
        private void ExitMethod()
        {

            // The caller hears "CLOSE" before the region is closed.
            ResultCallback?.Invoke("CLOSE", null);
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "SelectImageView", true);


        }

        #endregion


        #region Prism 生命周期

        /// <summary>
        /// Each missing parameter keeps the earlier value. A "Name" parameter replaces ProductName
        /// and an "Action" parameter replaces ResultCallback. The search then runs on whatever name
        /// is current and stops early if that name is empty.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var parameters = navigationContext.Parameters;

            var  productName = parameters.GetValue<string>("Name");
            if (productName != null)
            {
                ProductName = productName;
            }
            
            var action = parameters.GetValue<Action<string, object>>("Action");

            if (action != null)
            {
                ResultCallback = action;
            }

            SearchImageMethod();
        }

        /// <summary>
        /// Returning true lets Prism reuse an existing instance, so ProductName, ImageItems and the
        /// callback carry over into the next navigation.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion

    }
}
