/*
 * Lets the user choose a product category from a two-level tree built from the category service,
 * with a text filter and a short list of recent picks. OnNavigatedTo reads the result callback,
 * close region, close action and preselected category. Init then reloads AllCategory and rebuilds
 * Types while IsInit keeps the search-text setter from filtering. Typing in SeachText rebuilds the
 * tree and trims it by name. Choosing a category that has no second level, or an id from the
 * recent list, records it in Recently, passes it to the callback and closes the view. CloseMethod
 * decides which region to close from the static CloseRegion.
 */
using System;
using System.Collections.Generic;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Product.Controls.Controls;
using Infrastructure.Product;
using Cashier.Main.Models;
using Mapster;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using Product.Core.Interfaces;
using Product.Model;
using Cashier.Common.Toast;
using Cashier.Common.Util;

namespace Product.Main.ViewModel
{
    public class SelectedTypeViewModel : ProductBaseViewModel, INavigationAware
    {
        /// <summary>
        /// Only whether this is empty matters. Empty closes MaskHost, and any other value closes
        /// PayResultRegion. It is reset after every close.
        /// </summary>
        public static string CloseRegion = string.Empty;
        private IRegionManager _regionManager;
        /// <summary>
        /// Set from the "callback" navigation parameter on every navigation. It receives the chosen
        /// CoolType.
        /// </summary>
        private Action<object> _resultCallback;
        private readonly global::Infrastructure.Product.IProductCategoryService _productCategoryService;
        private readonly INavRegionManager _navRegionManager;

        /// <summary>
        /// Flat list from the category service, reloaded on each navigation. Level-1 entries become
        /// roots, and entries whose ParentId matches a root's Id become its children.
        /// </summary>
        private List<ProductCategory> AllCategory;

        /// <summary>
        /// True for the whole of OnNavigatedTo, so that resetting SeachText in Init does not run
        /// ChangedText. Init rebuilds Types itself afterwards.
        /// </summary>
        private bool IsInit;

        [Obsolete("需优化")]
        public static Action<object> ResultCallback { get; set; }

        private CoolType _selectedItem;

        public CoolType SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (Equals(_selectedItem, value))
                    return;

                SetProperty(ref _selectedItem, value);
            }
        }

        public IRegionManager TRegionManager
        {
            get { return _regionManager; }
        }

        public SelectedTypeViewModel(IRegionManager regionManager, global::Infrastructure.Product.IProductCategoryService productCategoryService, INavRegionManager navRegionManager)
        {
            _regionManager = regionManager;
            _productCategoryService = productCategoryService;
            _navRegionManager = navRegionManager;
            SelectedCommand = new DelegateCommand<object>(SelectedMethod);
            ClearTextCommand = new DelegateCommand(ClearTextMethod);
            ReturnCommand = new DelegateCommand(ReturnMethod);
            ConfireCommand = new DelegateCommand(ConfireMethod);
            CloseCmd = new DelegateCommand(CloseMethod);
            OpenPopupCmd = new DelegateCommand(OpenPopupMethod);
        }

        private void ReturnMethod()
        {
            ShowPopuWindow = Visibility.Collapsed;
        }

        /// <summary>
        /// The order is: close this view, run the caller's CloseAction, then open the
        /// classification page in MainSecondRegion.
        /// </summary>
        private void ConfireMethod()
        {
            CloseMethod();
            CloseAction?.Invoke();
            //跳转分类页面
            _navRegionManager.NavProductRegion("MainSecondRegion", "分类管理", "ClassificationView");
        }

        private void OpenPopupMethod()
        {
            ShowPopuWindow = Visibility.Visible;
        }

        private void CloseMethod()
        {
            // CloseRegion is read here, so it must be set before closing. OnNavigatedTo sets it on
            // every navigation.
            if (string.IsNullOrEmpty(CloseRegion))
            {
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "SelectedTypeView");
            }
            else
            {
                _navRegionManager.CloseNavMaskHostRegion("PayResultRegion", "SelectedTypeView", true);
            }

            CloseRegion = string.Empty;
        }

        private List<CoolType> _types;

        public List<CoolType> Types
        {
            get { return _types; }
            set
            {
                if (Equals(_types, value))
                    return;

                _types = value;
                OnPropertyChanged(nameof(Types));
            }
        }

        /// <summary>
        /// Kept in memory per instance, with at most 8 entries and the oldest at index 0. Its items
        /// are CoolType objects from earlier trees, so the view looks them up again by id.
        /// </summary>
        private ObservableCollection<CoolType> _recently = new ObservableCollection<CoolType>();

        public ObservableCollection<CoolType> Recently
        {
            get { return _recently; }
            set
            {
                if (Equals(_recently, value))
                    return;

                _recently = value;
                OnPropertyChanged(nameof(Recently));
            }
        }

        private string _seachText;

        public string SeachText
        {
            get { return _seachText; }
            set
            {
                if (string.Equals(_seachText, value)) return;

                _seachText = value;
                OnPropertyChanged(nameof(SeachText));

                //输入搜索后查询
                if (!IsInit)
                {
                    ChangedText();
                }
            }
        }

        private Action _closeAction;

        public Action CloseAction
        {
            get { return _closeAction; }
            set
            {
                if (Equals(_closeAction, value))
                    return;

                _closeAction = value;
                OnPropertyChanged(nameof(CloseAction));
            }
        }

        /// <summary>
        /// Collapsed at start and again on every navigation by Init. OpenPopupCmd shows it and
        /// ReturnCommand hides it.
        /// </summary>
        private Visibility _showPopuWindow = Visibility.Collapsed;

        public Visibility ShowPopuWindow
        {
            get { return _showPopuWindow; }
            set
            {
                if (_showPopuWindow == value)
                    return;

                _showPopuWindow = value;
                OnPropertyChanged(nameof(ShowPopuWindow));
            }
        }

        #region 命令

        private DelegateCommand<object> _selectedCommand;

        public DelegateCommand<object> SelectedCommand
        {
            get { return _selectedCommand; }
            set
            {
                if (Equals(_selectedCommand, value))
                    return;

                _selectedCommand = value;
                OnPropertyChanged(nameof(SelectedCommand));
            }
        }

        private DelegateCommand _clearTextCommand;

        public DelegateCommand ClearTextCommand
        {
            get { return _clearTextCommand; }
            set
            {
                if (Equals(_clearTextCommand, value))
                    return;

                _clearTextCommand = value;
                OnPropertyChanged(nameof(ClearTextCommand));
            }
        }

        private DelegateCommand _returnCommand;

        public DelegateCommand ReturnCommand
        {
            get { return _returnCommand; }
            set
            {
                if (Equals(_returnCommand, value))
                    return;

                _returnCommand = value;
                OnPropertyChanged(nameof(ReturnCommand));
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
                OnPropertyChanged(nameof(ConfireCommand));
            }
        }

        private DelegateCommand _closeCmd;

        public DelegateCommand CloseCmd
        {
            get { return _closeCmd; }
            set
            {
                if (Equals(_closeCmd, value))
                    return;

                _closeCmd = value;
                OnPropertyChanged(nameof(CloseCmd));
            }
        }

        private DelegateCommand _openPopupCmd;

        public DelegateCommand OpenPopupCmd
        {
            get { return _openPopupCmd; }
            set
            {
                if (Equals(_openPopupCmd, value))
                    return;

                _openPopupCmd = value;
                OnPropertyChanged(nameof(OpenPopupCmd));
            }
        }

        #endregion

        #region Prism 生命周期

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each navigation replaces the callback and CloseAction. If a key is absent, the value
            // read here is null, and the ?. calls then do nothing.
            _resultCallback = navigationContext.Parameters.GetValue<Action<object>>("callback");
            var closeRegion = navigationContext.Parameters.GetValue<string>("CloseRegion");

            CloseAction = navigationContext.Parameters.GetValue<Action>("CloseAction");

            //是否有传入SelectedItem
            var selectedCategory = navigationContext.Parameters.GetValue<CoolType>("SelectedCategory");

            // Each navigation sets CloseRegion from scratch, so a value left by an earlier opening
            // is not reused.
            if (!string.IsNullOrEmpty(closeRegion))
            {
                CloseRegion = closeRegion;
            }
            else
            {
                CloseRegion = "";
            }

            // SetSelectedCategory runs inside the IsInit window, after Init, so it marks items in
            // the freshly built full tree.
            IsInit = true;
            Init();

            if (selectedCategory != null)
            {
                SetSelectedCategory(selectedCategory);
            }

            IsInit = false;
        }

        private void Init()
        {
            ShowPopuWindow = Visibility.Collapsed;
            // Clears any leftover filter from a reused instance. IsInit stops this from triggering
            // ChangedText, so Types is rebuilt explicitly two lines below.
            SeachText = null;
            // Loads the categories for tenant id 0 and maps them to ProductCategory with Mapster.
            AllCategory = _productCategoryService.GetAllCategoryItemsByTenanId(0).Adapt<List<ProductCategory>>();
            Types = SeachAll();
        }

        #endregion

        /// <summary>
        /// 获取所有种类
        /// </summary>
        /// <returns></returns>
        private List<CoolType> SeachAll()
        {
            // Builds a new tree on every call, so flags or trimmed Children from an earlier tree
            // never carry over. Example: roots A (Id "1") and B (Id "2") and an entry C with
            // ParentId 1 give A with Children [C] and ShowSecond visible, and B with ShowButton
            // visible. Only two levels are built.
            var source = new List<CoolType>();

            foreach (var cat in AllCategory)
            {
                if (cat.PcLevel == 1)
                {
                    var item = new CoolType() { Id = cat.Id, Name = cat.PcName };
                    // Each root's Id must parse as a long, or long.Parse throws. Every root scans
                    // the whole list for its children.
                    var children = AllCategory.Where(t => t.ParentId == long.Parse(cat.Id)).ToList();

                    if (children != null && children.Count > 0)
                    {
                        item.ShowSecond = Visibility.Visible;
                        item.Children = new List<CoolType>();

                        foreach (var c in children)
                        {
                            item.Children.Add(new CoolType() { Id = c.Id, Name = c.PcName });
                        }
                    }
                    else
                    {
                        item.ShowButton = Visibility.Visible;
                    }

                    source.Add(item);
                }
            }

            return source;
        }

        /// <summary>
        /// parameter is a CoolType from the tree or a string id from the recent list. An id is looked up
        /// again in AllCategory. If it is not found, the user is told, it is taken out of Recently,
        /// and nothing is returned.
        /// </summary>
        private void SelectedMethod(object parameter)
        {
            if (parameter is string id)
            {
                var category = AllCategory.FirstOrDefault(t => t.Id == id);

                if (category != null)
                {
                    //解决本地缓存和 分类不匹配的问题
                    parameter = new CoolType() { Id = category.Id, Name = category.PcName };
                }
                else
                {
                    Toast.ShowTwo("该分类已经被删除请选择其他分类", MessageBoxImage.None);
                    var recentItem = Recently.FirstOrDefault(t => t.Id == id);
                    Recently.Remove(recentItem);
                    return;
                }
            }

            // A null parameter falls through with nothing done. Only items that are not titles and have
            // no Children list are returned, so a root with a second level is never picked itself.
            var cooltype = (CoolType)parameter;

            if (cooltype != null && !cooltype.Title && cooltype.Children == null)
            {
                //添加到最近
                if (Recently.FirstOrDefault(t => t.Id == cooltype.Id) == null)
                {
                    // A ninth distinct pick drops the oldest entry at index 0 and appends the new
                    // one, so the count stays at 8.
                    if (Recently.Count < 8)
                    {
                        Recently.Add(cooltype);
                    }
                    else
                    {
                        Recently.RemoveAt(0);
                        Recently.Add(cooltype);
                    }
                }


                // For an id from the recent list this passes the CoolType rebuilt from
                // AllCategory, not the stored recent entry.
                _resultCallback?.Invoke(parameter);
                CloseMethod();
            }
        }

        private void ClearTextMethod()
        {
            SeachText = null;
        }

        /// <summary>
        /// Filters a fresh copy from SeachAll, so trimming Children never changes the unfiltered
        /// tree. Matching uses string.Contains and is case-sensitive. Example: with the text "果", a
        /// root named "水果" is kept with all its children. A root "饮品" with a child "果汁" is kept
        /// with Children cut to [果汁] and IsChecked set. A root that has no match and no children is
        /// dropped.
        /// </summary>
        private void ChangedText()
        {
            if (string.IsNullOrEmpty(SeachText))
            {
                Types = SeachAll();
            }
            else
            {
                var source = SeachAll();
                var result = new List<CoolType>();

                foreach (var item in source)
                {
                    if (item.Name.Contains(SeachText))
                    {
                        result.Add(item);
                    }
                    else
                    {
                        if (item.Children != null && item.Children.Count > 0)
                        {
                            var matchedChildren = new List<CoolType>();

                            foreach (var second in item.Children)
                            {
                                if (second.Name.Contains(SeachText))
                                {
                                    matchedChildren.Add(second);
                                }
                            }

                            item.Children = matchedChildren;
                            if (matchedChildren.Count > 0)
                            {
                                item.IsChecked = true;
                                result.Add(item);
                            }
                        }
                    }
                }

                Types = result;
            }
        }

        /// <summary>
        /// Matches by Id against the current Types. A root is checked when its own Id matches or
        /// when any of its children matches. The child check runs after the root's own check, so a
        /// matching child sets the root back to true.
        /// </summary>
        private void SetSelectedCategory(CoolType selectedCategory)
        {
            SelectedItem = selectedCategory;

            foreach (var item in Types)
            {
                if (item.Id == selectedCategory.Id)
                {
                    item.IsChecked = true;
                }
                else
                {
                    item.IsChecked = false;
                }

                if (item.Children != null && item.Children.Count > 0)
                {
                    foreach (var second in item.Children)
                    {
                        if (second.Id == selectedCategory.Id)
                        {
                            second.IsChecked = true;
                            item.IsChecked = true;
                        }
                        else
                        {
                            second.IsChecked = false;
                        }
                    }
                }
            }
        }
    }
}
