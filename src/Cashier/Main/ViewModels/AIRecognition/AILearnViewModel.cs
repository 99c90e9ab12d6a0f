/*
 * Drives a product-learning screen for AI recognition. The user narrows a paged product list by
 * category and search text, selects a product, and captures learning images through the
 * recognition service. Navigation into the view runs InitSys, which builds the category tree,
 * selects its first node and loads page one. Later category or search changes go through
 * InitProduct, which reloads page one on the UI dispatcher after a short delay, while
 * LoadMoreCommand appends further pages through NextPage. Selecting a product resets the photo
 * panel and the per-session counter _num. Each capture, delete, clear or memory erase changes _num
 * together with the product's cumulative Learn count, and writes Learn back through
 * AddOrUpdateAILearning.
 */
using Cashier.Common.Base;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Cashier.Dtos.Param;
using Cashier.Infrastructure.Invocation;
using Cashier.Interfaces.AIR;
using Cashier.Main.Mask;
using Cashier.Main.Views.AIRecognition;
using Cashier.Model.Product;
using Cashier.Model.Product.Category;
using Cashier.UIPro.Prompt;
using Infrastructure;
using Infrastructure.DTO.Category;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Infrastructure.Product;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using Product.Core.Interfaces;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Toast = Cashier.UIPro.Prompt.Toast;

namespace Cashier.Main.ViewModels.AIRecognition
{
    /// <summary>
    /// Implements INavigationAware so that Prism calls OnNavigatedTo each time this view is shown,
    /// and that call rebuilds the categories, the product list and the selection from scratch.
    /// </summary>
    public class AILearnViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IProductCategoryService _productCategoryService;
        private readonly IProductMainService _productMainService;

        private readonly IContainerProvider _containerProvider;
        private readonly IAIRecognitionService _aiRecogni;
        private readonly NavManager _navManager;
        private readonly IProductAIService _productAIService;

        /// <summary>
        /// Set once a fetched page returns fewer than pageSize rows. While it is set, NextPage does
        /// nothing; ShowFirstPage clears it again.
        /// </summary>
        private bool IsLastPage;
        /// <summary>
        /// Set while NextPage is fetching, so a second load-more request arriving during that time
        /// returns at once instead of fetching the same page twice.
        /// </summary>
        private bool IsQuary;
        /// <summary>
        /// Passed unchanged as the sort option of every product search built in RequestProducts.
        /// </summary>
        private int SortName;
        /// <summary>
        /// True only while InitSys runs, so that assigning the first-level category there skips the
        /// setter's own InitProduct call; InitSys then reloads explicitly.
        /// </summary>
        private bool init;
        /// <summary>
        /// Number of images learned for the selected product since it was selected.
        /// PhotographMethod stops at 20, and a product change, clear or memory erase sets it back
        /// to 0.
        /// </summary>
        private int _num;
        private Visibility showPhoto;
        private ImageSource _goodImage;
        private DelegateCommand _clearLearnNumCommand;
        private DelegateCommand _photoLearnCmd;
        private DelegateCommand _searchCommand;
        private DelegateCommand _loadMoreCommand;
        private DelegateCommand _clearSearchTextCommand;
        private DelegateCommand<object> _restMemoryCommand;
        private DelegateCommand _buttonCommand;
        private DelegateCommandAsync _photographCommand;
        private DelegateCommand<object> _delectedCommand;
        private List<CategoryNode> oneLevelCategroy;
        private ObservableCollection<CategoryNode> secondLevelCategroy;
        private ObservableCollection<PhotographInfo> photographInfos;
        private ObservableCollection<AIProductInfo> productSource;
        private AIProductInfo selectedproductSource;
        private string seachText;
        /// <summary>
        /// Rows requested per page. A page shorter than this marks the end of the list.
        /// </summary>
        private int pageSize = 20;
        /// <summary>
        /// One-based page index. ShowFirstPage resets it to 1 and NextPage increments it before
        /// each fetch.
        /// </summary>
        private int pagenumb = 1;
        private string _learnNum = "识别学习建议";
        private string _text = "请在左侧选择商品";
        private Visibility _clearVisibility = Visibility.Hidden;
        private bool _hasMoreItems = true;
        /// <summary>
        /// Its token is passed to every delayed reload task started by InitProduct.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();
        #region Command

        public IRegionManager TRegionManager => RegionManager;

        public string Text
        {
            get { return _text; }
            set
            {
                if (string.Equals(_text, value))
                {
                    return;
                }

                SetProperty(ref _text, value);
            }
        }

        public Visibility ShowPhoto
        {
            get { return showPhoto; }
            set
            {
                if (showPhoto == value)
                {
                    return;
                }

                SetProperty(ref showPhoto, value);
            }
        }

        public Visibility ClearVisibility
        {
            get { return _clearVisibility; }
            set
            {
                if (_clearVisibility == value)
                {
                    return;
                }

                SetProperty(ref _clearVisibility, value);
            }
        }

        public string LearnNum
        {
            get { return _learnNum; }
            set
            {
                if (string.Equals(_learnNum, value))
                {
                    return;
                }

                SetProperty(ref _learnNum, value);
            }
        }

        public ImageSource GoodImage
        {
            get { return _goodImage; }
            set
            {
                if (Equals(_goodImage, value))
                {
                    return;
                }

                SetProperty(ref _goodImage, value);
            }
        }

        /// <summary>
        /// InitCommand runs before the services are stored, which works because the commands only
        /// hold method references that run later, after construction has finished.
        /// </summary>
        public AILearnViewModel(
            IProductCategoryService productCategoryService,
             IProductMainService productMainService,
             IRegionManager regionManager,
            IProductAIService productAIService,
            IAIRecognitionService aIRecognition,
            NavManager navManager,
            IContainerProvider containerProvider)
            : base(regionManager)
        {
            _productCategoryService = productCategoryService;
            _productMainService = productMainService;
            InitCommand();
            _productAIService = productAIService;
            _aiRecogni = aIRecognition;
            _navManager = navManager;
            _containerProvider = containerProvider;
        }
        public void InitCommand()
        {
            SearchCommand = new DelegateCommand(SearchMethod);
            ClearSearchTextCommand = new DelegateCommand(ClearSearchTextMethod);//点击清除按钮
            RestMemoryCommand = new DelegateCommand<object>(RestMemoryMethod);//模型重训
            ButtonCommand = new DelegateCommand(ButtonMethod);
            PhotographCommand = new DelegateCommandAsync(PhotographMethod);//商品学习拍照
            DelectedCommand = new DelegateCommand<object>(DelectedMethod);//已经学习次数删除
            ClearLearnNumCommand = new DelegateCommand(ClearLearnNumMethod);//已经学习次数清空
            // Exposes NextPage to the view's load-more trigger; the guards inside NextPage decide
            // whether anything is fetched.
            LoadMoreCommand = new(() => { NextPage(); });
        }

        public DelegateCommand ClearLearnNumCommand
        {
            get { return _clearLearnNumCommand; }
            set
            {
                if (Equals(_clearLearnNumCommand, value))
                {
                    return;
                }

                _clearLearnNumCommand = value;
                OnPropertyChanged(nameof(ClearLearnNumCommand));
            }
        }

        public DelegateCommand PhotoLearnCmd
        {
            get { return _photoLearnCmd; }
            set
            {
                if (Equals(_photoLearnCmd, value))
                {
                    return;
                }

                _photoLearnCmd = value;
                OnPropertyChanged(nameof(PhotoLearnCmd));
            }
        }

        public DelegateCommand SearchCommand
        {
            get { return _searchCommand; }
            set
            {
                if (Equals(_searchCommand, value))
                {
                    return;
                }

                _searchCommand = value;
                OnPropertyChanged(nameof(SearchCommand));
            }
        }

        public DelegateCommand LoadMoreCommand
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
        /// 还有更多的数据要加载,前端的ListView通过这个属性判断是否显示 ‘加载更多’ 项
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

                SetProperty(ref _hasMoreItems, value);
            }
        }
        public DelegateCommand ClearSearchTextCommand
        {
            get { return _clearSearchTextCommand; }
            set
            {
                if (Equals(_clearSearchTextCommand, value))
                {
                    return;
                }

                _clearSearchTextCommand = value;
                OnPropertyChanged(nameof(ClearSearchTextCommand));
            }
        }
        public DelegateCommand<object> RestMemoryCommand
        {
            get { return _restMemoryCommand; }
            set
            {
                if (Equals(_restMemoryCommand, value))
                {
                    return;
                }

                _restMemoryCommand = value;
                OnPropertyChanged(nameof(RestMemoryCommand));
            }
        }
        public DelegateCommand ButtonCommand
        {
            get { return _buttonCommand; }
            set
            {
                if (Equals(_buttonCommand, value))
                {
                    return;
                }

                _buttonCommand = value;
                OnPropertyChanged(nameof(ButtonCommand));
            }
        }
        public DelegateCommandAsync PhotographCommand
        {
            get { return _photographCommand; }
            set
            {
                if (Equals(_photographCommand, value))
                {
                    return;
                }

                _photographCommand = value;
                OnPropertyChanged(nameof(PhotographCommand));
            }
        }
        public DelegateCommand<object> DelectedCommand
        {
            get { return _delectedCommand; }
            set
            {
                if (Equals(_delectedCommand, value))
                {
                    return;
                }

                _delectedCommand = value;
                OnPropertyChanged(nameof(DelectedCommand));
            }
        }

        /// <summary>
        /// 左侧查询
        /// </summary>
        private void SearchMethod()
        {
            // Reloads from page one with the current SeachText and category selection.
            InitProduct();
        }

        private void ClearSearchTextMethod()
        {
            // Drops the search filter first so the reload that follows queries by category alone.
            SeachText = null;
            InitProduct();
        }

        /// <summary>
        /// Accepts only an AIProductInfo item, and acts only after the erase dialog returns true.
        /// It clears the recognition data stored under the item's SpecId, sets its Learn count to 0
        /// and persists that. The photo panel and _num are reset whether or not the item is the
        /// product currently selected.
        /// </summary>
        private void RestMemoryMethod(object info)
        {

            if (info is AIProductInfo aIProductInfo)
            {
                if (Toast.ShowDialogTopmostMask(new EraseMemoryView()) == true)
                {
                    _aiRecogni.ClearLearnData(aIProductInfo.SpecId.ToString());

                    aIProductInfo.Learn = 0;
                    InitPhotographInfos();
                    _num = 0;
                    _productAIService.AddOrUpdateAILearning(aIProductInfo.SpecId, aIProductInfo.Learn);
                }
            }
        }

        private void ButtonMethod()
        {
            _navManager.RequestNavigate<AIGuideView>("MaskHost");
        }

        /// <summary>
        /// Checks run in a fixed order: first the product selection, then the session limit, and
        /// only then the call to the recognition service. Any exception is logged and shown as a
        /// toast, so a failed capture leaves the counts unchanged.
        /// </summary>
        private async Task PhotographMethod()
        {
            //拍照学习商品
            try
            {
                GetGoodImage();

                #region 没选中商品
                // The placeholder created by the SelectedProductSource setter sets no SpecId, so
                // it keeps the numeric default 0. That makes the SpecId check reject the
                // placeholder just as it rejects null.
                if (SelectedProductSource == null || SelectedProductSource.SpecId == 0)
                {
                    _containerProvider.Resolve<INavRegionManager>().NavProductRegion("MaskHost", "", "NotSelectedView");
                    return;
                }
                #endregion
                #region 达到学习次数
                // Limits captures per selection. After 20 successful captures the 21st is refused;
                // deleting one photo drops _num to 19, which allows one more capture.
                if (_num >= 20)
                {
                    Toast.Show("已达到最大学习次数20次无法继续学习");
                    return;
                }
                #endregion

                // Hides the default picture so that only the captured images are shown.
                ShowPhoto = Visibility.Hidden;
                LoadingWindow loading = null;
                // The loading window must be created on the UI thread. It is captured in a local
                // so that the finally block can close it, and the null-conditional there covers a
                // window that was never created.
                InvocationHelper.DispatchInUiThread(() =>
                {
                    loading = new LoadingWindow
                    {
                         Tip = "识别中"
                    };
                    loading.Show();
                });
                try
                {
                    InvocationHelper.DispatchInUiThread(() =>
                    {
                        loading.Tip =Strings.AILoading1;
                    });

                    // The returned image is added with an empty Name. DelectedMethod only removes
                    // entries whose Name is empty, so captured images stay deletable.
                    var goodsImage = await _aiRecogni
                        .LearnWithOutImage(SelectedProductSource.Name, SelectedProductSource.SpecId);
                    PhotographInfos.Add(new PhotographInfo() { Name = "", Img = goodsImage });

                    // Counts are raised only after the service call has returned. If the call
                    // throws, neither _num nor Learn changes.
                    _num++;
                    // Builds the counter text from the session count, for example the prefix, then
                    // 3, then the suffix after the third capture.
                    LearnNum = Strings.AIFormat + _num.ToString() + Strings.Copies;

                    ClearVisibility = Visibility.Visible;

                    // Learn is the product's running total across sessions, while _num covers only
                    // the current selection. Both rise by one per capture, and the total is saved
                    // straight away.
                    SelectedProductSource.Learn++;

                    _productAIService.AddOrUpdateAILearning(SelectedProductSource.SpecId,
                        SelectedProductSource.Learn);
                }
                finally
                {
                    InvocationHelper.DispatchInUiThread(() => loading?.Close());
                }

            }
            catch (Exception ex)
            {
                _logger.Error($"拍照或学习失败: {ex.Message}");
                InvocationHelper.DispatchInUiThread(() =>
                {
                    Toast.Show("操作失败");
                });
            }
        }

        /// <summary>
        /// Acts only when the confirmation dialog returns true. It removes this session's captures
        /// from the running total, for example Learn 15 with _num 4 gives 11, then persists it and
        /// sets the session counter to 0.
        /// </summary>
        private void ClearLearnNumMethod()
        {
            if (Toast.ShowDialogTopmostMask(new ClearImgView()) == true)
            {
                ShowPhoto = Visibility.Visible;
                // InitPhotographInfos then replaces the collection with a new empty one, so the
                // view ends up bound to a fresh list.
                PhotographInfos.Clear();//清除所有已经学习图片
                InitPhotographInfos();//加载默认图片
                // Must run before _num is reset below, because it subtracts the current session
                // count.
                SelectedProductSource.Learn = SelectedProductSource.Learn - _num;//累计的商品学习数量

                _productAIService.AddOrUpdateAILearning(SelectedProductSource.SpecId, SelectedProductSource.Learn);
                _num = 0;

                LearnNum = Strings.AIFormat + _num.ToString() + Strings.Copies;//最近拍摄学习次数
            }
        }

        /// <summary>
        /// obj is the image of the clicked photo. It is matched to its entry by reference equality
        /// on Img, and only entries with an empty Name are removed.
        /// </summary>
        private void DelectedMethod(object obj)
        {
            PhotographInfo photo = PhotographInfos.FirstOrDefault(t => t.Img == obj);
            if (string.IsNullOrEmpty(photo.Name))
            {
                PhotographInfos.Remove(photo);
                // Once the last captured photo is gone, the panel returns to its initial state
                // with the default picture visible.
                if (PhotographInfos.Count == 0)
                {
                    InitPhotographInfos();
                }
            }
            // The session counter does not go below zero.
            if (_num != 0)
            {
                _num--;
            }

            // Runs after any InitPhotographInfos call above, so the counter text replaces the
            // suggestion text that InitPhotographInfos sets. For example, deleting the only photo
            // shows a count of 0.
            LearnNum = Strings.AIFormat + _num.ToString() + Strings.Copies;//最近拍摄学习次数

            // The running total is lowered by one and persisted on each call.
            SelectedProductSource.Learn--;

            _productAIService.AddOrUpdateAILearning(SelectedProductSource.SpecId, SelectedProductSource.Learn);
        }
        #endregion

        #region Property
        /// <summary>
        /// 一级分类
        /// </summary>
        public List<CategoryNode> OneLevelCategroy
        {
            get { return oneLevelCategroy; }
            set
            {
                if (Equals(oneLevelCategroy, value))
                {
                    return;
                }
                SetProperty(ref oneLevelCategroy, value);
            }
        }
        private CategoryNode selectOneLevelCategory;
        /// <summary>
        /// A non-null value first rebuilds the second-level list. That can change
        /// SelectSecondLevelCategory, whose setter reloads the products. Outside init, a further
        /// InitProduct follows, so one first-level change can queue two reloads.
        /// </summary>
        public CategoryNode SelectOneLevelCategory
        {
            get { return selectOneLevelCategory; }
            set
            {
                if (Equals(selectOneLevelCategory, value))
                {
                    return;
                }
                SetProperty(ref selectOneLevelCategory, value);
                if (value != null)
                {
                    ShowSecondCategory();

                    if (!init)
                    {
                        InitProduct();
                    }
                }


            }
        }
        /// <summary>
        /// 二级分类
        /// </summary>
        public ObservableCollection<CategoryNode> SecondLevelCategroy
        {
            get { return secondLevelCategroy; }
            set
            {
                if (Equals(secondLevelCategroy, value))
                {
                    return;
                }
                SetProperty(ref secondLevelCategroy, value);
            }
        }

        private CategoryNode selectSecondLevelCategory;
        /// <summary>
        /// Every change of value reloads page one, including a change to null; assigning the same
        /// value returns early without a reload.
        /// </summary>
        public CategoryNode SelectSecondLevelCategory
        {
            get { return selectSecondLevelCategory; }
            set
            {
                if (Equals(selectSecondLevelCategory, value))
                {
                    return;
                }
                SetProperty(ref selectSecondLevelCategory, value);
                InitProduct();
            }
        }
        //已拍照片存储
        public ObservableCollection<PhotographInfo> PhotographInfos
        {
            get { return photographInfos; }
            set
            {
                if (Equals(photographInfos, value))
                {
                    return;
                }
                SetProperty(ref photographInfos, value);
            }
        }
        private Visibility noProduct = Visibility.Collapsed;
        /// <summary>
        /// Visible only when ShowFirstPage gets an empty first page.
        /// </summary>
        public Visibility NoProduct
        {
            get { return noProduct; }
            set
            {
                if (noProduct == value)
                {
                    return;
                }
                noProduct = value;
                OnPropertyChanged(nameof(NoProduct));
            }
        }
        /// <summary>
        /// AI学习左侧商品集合
        /// </summary>
        public ObservableCollection<AIProductInfo> ProductSource
        {
            get { return productSource; }
            set
            {
                if (Equals(productSource, value))
                {
                    return;
                }
                SetProperty(ref productSource, value);
            }
        }
        /// <summary>
        /// AI学习左侧商品集合——选中项
        /// </summary>
        public AIProductInfo SelectedProductSource
        {
            get { return selectedproductSource; }
            set
            {
                if (Equals(selectedproductSource, value))
                {
                    return;
                }
                if (value == this.SelectedProductSource)
                {
                    return;
                }
                if (value != null && value.Id > 0 && string.IsNullOrEmpty(value.SteelyardCode))
                {
                    value.SteelyardCode = "--";
                }
                if (value == null)
                    value = new AIProductInfo
                    {
                        Name = Strings.请在左侧选择商品,
                        BarCode = "--",
                        SteelyardCode = "--"
                    };

                // Called before the new value is stored and not awaited, so GoodImage updates
                // whenever the service call completes.
                GetGoodImage();

                SetProperty(ref selectedproductSource, value);
                // Changing the product discards the previous product's session photos and counter.
                // Its Learn total was already persisted on each capture, so nothing is lost.
                InitPhotographInfos();

                LearnNum =Strings.识别学习建议;//最近拍摄学习次数现实置空
                // value cannot be null here after the replacement above, so the name text is
                // always updated.
                if (value != null)
                    Text = value.Name;//显示说明文字

                ClearVisibility = Visibility.Hidden;

                _num = 0;

            }
        }

        public string SeachText
        {
            get { return seachText; }
            set
            {
                if (string.Equals(seachText, value))
                {
                    return;
                }

                seachText = value;
                OnPropertyChanged(nameof(SeachText));
            }
        }
        #endregion

        #region Implementation of INavigationAware

        /// <summary>
        /// Returning true makes Prism reuse this instance on every navigation instead of creating a
        /// new view model.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Rebuilds the tree, the list and the selection on each visit, so nothing selected on
            // a previous visit carries over.
            InitSys();
            GetGoodImage();
        }
        /// <summary>
        /// Sets init so the first-level setter skips its own reload, and selects index 0, which is
        /// always the leading all-products node that InitializeTheSimulatedData inserts. It then
        /// reloads explicitly and installs the placeholder product before clearing init.
        /// </summary>
        private void InitSys()
        {
            init = true;//为了激活SelectOneLevelCategory
            OneLevelCategroy = new List<CategoryNode>(InitializeTheSimulatedData());

            SeachText = null;
            SelectOneLevelCategory = OneLevelCategroy![0];

            InitProduct();

            SelectedProductSource = new AIProductInfo { Name = Strings.请在左侧选择商品, BarCode = "--", SteelyardCode = "--" };
            init = false;
            InitPhotographInfos();
        }
        /// <summary>
        /// Restores the empty photo panel: the suggestion text, the default picture shown, and a
        /// new empty photo collection.
        /// </summary>
        private void InitPhotographInfos()
        {
            LearnNum = Strings.识别学习建议;
            ShowPhoto = Visibility.Visible;
            PhotographInfos = new();//拍摄过的图片
        }

        /// <summary>
        /// 获取右侧图片
        /// </summary>
        private async Task GetGoodImage()
        {
            // Asks the recognition service for the right-hand picture, passing an empty argument.
            GoodImage =await _aiRecogni.GetPrcture("");
        }

        /// <summary>
        /// Builds a two-level category tree from all categories, ordered by ShowNumber. The list
        /// starts with an all-products node whose NodeId is null. Each root row (ParentId 0) with
        /// PcLevel 1 becomes a node, and rows whose ParentId equals that root's Id become its
        /// children. Ids are strings parsed with long.Parse, so a non-numeric Id throws
        /// FormatException.
        /// </summary>
        public List<CategoryNode> InitializeTheSimulatedData()
        {
            List<PosProductCategoryDto> data = _productCategoryService.GetAllCategoryItemsByTenanId(0);

            data = data.OrderBy(c => c.ShowNumber).ToList();

            var pc = data.Where(t => t.ParentId == 0);

            List<CategoryNode> root = new List<CategoryNode>
            {
                new CategoryNode()
                {
                    NodeName = Strings.All,
                    NodeId = null,
                    ChildNodes = null
                }
            };
            foreach (var item in pc)
            {
                if (item.PcLevel == 1)
                {
                    var node = new CategoryNode()
                    {
                        ChildNodes = new List<CategoryNode>(),
                        NodeId = long.Parse(item.Id),
                        NodeName = item.PcName
                    };

                    var cpc = data.Where(t => t.ParentId == long.Parse(item.Id));
                    // A leading child with NodeId 0 is added only when there are real children.
                    // For example, root "5" with children "7" and "9" gets ChildNodes [0, 7, 9];
                    // RequestProducts reads NodeId 0 as a query on the parent.
                    if (cpc.Count() > 0)
                    {
                        node.ChildNodes.Add(new()
                        {
                            NodeName = "全部",
                            NodeId = 0,
                            ChildNodes = null
                        });
                        foreach (var itemc in cpc)
                        {
                            node.ChildNodes.Add(new()
                            {
                                NodeId = long.Parse(itemc.Id),
                                NodeName = itemc.PcName
                            });
                        }
                    }
                    root.Add(node);
                }
            }
            return root;

        }

        #region Private Methon

        /// <summary>
        /// Uses the selected first-level node's ShowChildNode flag. When the flag is true, the
        /// second-level list is copied from ChildNodes and its first entry is selected, which is
        /// the NodeId 0 node. Otherwise the second-level selection is set to null.
        /// </summary>
        public void ShowSecondCategory()
        {
            if (SelectOneLevelCategory?.ShowChildNode ?? false)
            {
                SecondLevelCategroy =
                    new ObservableCollection<CategoryNode>(SelectOneLevelCategory.ChildNodes);
                if (SecondLevelCategroy != null)
                {
                    SelectSecondLevelCategory = SecondLevelCategroy.FirstOrDefault();
                }
                else
                {
                    SelectSecondLevelCategory = null;
                }
            }
            else
            {
                SelectSecondLevelCategory = null;
            }
        }

        /// <summary>
        /// Runs on the thread pool, waits 100 ms, then calls ShowFirstPage synchronously on the UI
        /// dispatcher. That call is needed because ShowFirstPage replaces bound collections. The
        /// task is not awaited, and each call queues its own reload.
        /// </summary>
        private void InitProduct()
        {
            #region Task

            Task.Run(async () =>
            {
                CancellationToken token = _cts.Token;
                await Task.Delay(100, token);//多任务取消 变量赋值前执行慢 赋值时间长 导致值未赋值成功
                token.ThrowIfCancellationRequested();
                Application.Current.Dispatcher.Invoke(() => { ShowFirstPage(); });
            }, _cts.Token);

            #endregion
        }

        /// <summary>
        /// Fetches the next page synchronously on the calling thread and appends it. For example,
        /// if page 3 returns 7 rows with pageSize 20, the list is marked as ended and HasMoreItems
        /// hides the load-more item. It does nothing before a first page with rows has been loaded.
        /// </summary>
        public void NextPage()
        {
            if (IsLastPage || IsQuary || ProductSource == null || ProductSource.Count == 0) return;
            IsQuary = true;
            pagenumb++;
            var list = RequestProducts(out int _, out int _);
            ProductSource.AddRange(list);
            if (list.Count < pageSize)
            {
                IsLastPage = true;
                HasMoreItems = false;
            }
            IsQuary = false;
        }

        /// <summary>
        /// Resets paging, fetches page one and replaces ProductSource. The total count is written
        /// into the NodeValue of the category that was queried.
        /// </summary>
        private void ShowFirstPage()
        {
            pagenumb = 1;
            IsLastPage = false;
            HasMoreItems = true;

            var list = RequestProducts(out int totalcount, out int level);
            //select
            if (level == 1 || selectSecondLevelCategory == null)
            {
                SelectOneLevelCategory.NodeValue = totalcount;
            }
            else
            {
                selectSecondLevelCategory.NodeValue = totalcount;
            }
            //list
            ProductSource = new ObservableCollection<AIProductInfo>(list);
            if (ProductSource.Count == 0)
            {
                NoProduct = Visibility.Visible;
            }
            else
            {
                NoProduct = Visibility.Collapsed;
            }

            if (list.Count < pageSize)
            {
                IsLastPage = true;
                HasMoreItems = false;
            }
        }
        /// <summary>
        /// Picks the category id and level from the selection. A second-level node with a non-zero
        /// NodeId gives level 2 and that id. Otherwise the first-level NodeId is used, with 0 for
        /// the all-products node. That case is level 1, except level 2 when the node's
        /// ShowChildNode is false and it has an id. Each row is then mapped to an AIProductInfo.
        /// </summary>
        private List<AIProductInfo> RequestProducts(out int totalcount, out int level)
        {
            totalcount = 0;
            long cid = 0;
            level = 1;
            if (SelectSecondLevelCategory != null && SelectSecondLevelCategory.NodeId != 0)
            {
                level = 2;
                cid = SelectSecondLevelCategory.NodeId.Value;
            }
            else if (SelectOneLevelCategory != null)
            {
                cid = SelectOneLevelCategory.NodeId.GetValueOrDefault();
                level = 1;
                if (!SelectOneLevelCategory.ShowChildNode && SelectOneLevelCategory.NodeId.HasValue)
                {
                    level = 2;
                }
            }

            //构建一级商品查询条件
            var param = new ProductMainSearchParam
            {
                ProductStatus = ProductStatus.Normal,
                SortName = SortName,
                TypeId = cid,
                SearchText = SeachText,
                CategoryLevel = level,
                PrudouctDefultType = PrudouctDefultType.Normal
            };

            // Pages are requested by pageSize and the one-based pagenumb; totalcount receives the
            // full match count that ShowFirstPage writes into the category node.
            var products = _productMainService.SearchAIProductsPageing(pageSize, pagenumb, param, out totalcount);
            var aIProductInfos = new List<AIProductInfo>();
            foreach (var item in products)
            {
                var aiProductInfo = new AIProductInfo()
                {
                    Id = item.ProductId,
                    GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(item.CoverImageAddress, true),
                    Name = item.PName,
                    SpecId = item.SpecId,
                    Learn = item.Learn,
                    BarCode = item.BarCode,
                    SteelyardCode = item.SteelyardCode
                };
                aIProductInfos.Add(aiProductInfo);
            }

            return aIProductInfos;
        }
        #endregion

        #endregion
    }
}
