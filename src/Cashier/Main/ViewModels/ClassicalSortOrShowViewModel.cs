/*
 * Lets the user reorder top-level product categories and the child categories under each parent,
 * and switch their visibility, then save the result. On navigation, Init loads every category into
 * the shared allCategory list and builds rows for the level-1 entries, and the commands are
 * created. The move and top commands only change the order of the bound lists. Numbers are written
 * into allCategory in two places: when the selected parent changes (SaveChildren) and when
 * SaveCategory runs. SaveCategory then sends every category's status and number to the category
 * service, and on success updates the local store and navigates back to the classification view.
 */
using System.Collections.Generic;
using Cashier.Common.Model;
using Cashier.Service.Interface;
using Cashier.Main.Models;
using Cashier.Model;
using Cashier.Infrastructure.Http.Request;
using Cashier.Common.Toast;
using Cashier.Main.Mask;
using Cashier.UIPro.Prompt;
using Infrastructure.DTO.Category;
using Mapster;
using Microsoft.Extensions.Configuration;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Toast = Cashier.UIPro.Prompt.Toast;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// Reused by Prism navigation because IsNavigationTarget returns true, so all working state is
    /// rebuilt in OnNavigatedTo rather than in the constructor.
    /// </summary>
    public class ClassicalSortOrShowViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        /// <summary>
        /// Used twice: it reads the category list in Init, and after a successful save it receives
        /// the new order through UpdateSort.
        /// </summary>
        private readonly global::Infrastructure.Product.IProductCategoryService _iProductCategoryService;
        /// <summary>
        /// Supplies the awaited SortCategory call that SaveCategory uses to persist the order.
        /// </summary>
        private readonly ICategoryService _categoryService;
        private readonly NavManager _navManager;

        private bool _isChecked = true;
        private BitmapImage _classicalImage;

        /// <summary>
        /// Set by LoadClassicalImage on each navigation to an image chosen by the current UI
        /// culture.
        /// </summary>
        public BitmapImage ClassicalImage
        {
            get => _classicalImage;
            set
            {
                if (Equals(_classicalImage, value))
                {
                    return;
                }
                SetProperty(ref _classicalImage, value);
            }
        }

        public ClassicalSortOrShowViewModel(IContainerProvider containerProvider, global::Infrastructure.Product.IProductCategoryService productCategoryService, ICategoryService categoryService, NavManager navManager) : base(null)
        {
            _containerProvider = containerProvider;
            _iProductCategoryService = productCategoryService;
            _categoryService = categoryService;
            _navManager = navManager;
        }

        /// <summary>
        /// Top-level rows in display order. On save, each row's position in this list becomes its
        /// ShowNumber, not the ShowNumber it was loaded with. Reorder methods change the list in
        /// place and then assign a copy. The setter ignores the same reference, so without the copy
        /// no change notification would fire.
        /// </summary>
        private List<ClassicalInfo> _classicalInfos;

        public List<ClassicalInfo> ClassicalInfos
        {
            get => _classicalInfos;
            set
            {
                if (Equals(_classicalInfos, value))
                {
                    return;
                }
                _classicalInfos = value;
                OnPropertyChanged(nameof(ClassicalInfos));
            }
        }
        /// <summary>
        /// Holds the same row objects as ClassicalInfos, filtered to parents that have at least one
        /// child. It is rebuilt each time ChildrenSortMethod runs.
        /// </summary>
        List<ClassicalInfo> _classicalInfosHaveChildren;

        public List<ClassicalInfo> ClassicalInfosHaveChildren
        {
            get => _classicalInfosHaveChildren;
            set
            {
                if (Equals(_classicalInfosHaveChildren, value))
                {
                    return;
                }
                _classicalInfosHaveChildren = value;
                OnPropertyChanged(nameof(ClassicalInfosHaveChildren));
            }
        }

        /// <summary>
        /// Child rows of SelectedClassicalInfo, rebuilt from allCategory by InitChildren whenever
        /// the selection changes to a non-null row.
        /// </summary>
        List<ClassicalInfo> _children;

        public List<ClassicalInfo> Children
        {
            get => _children;
            set
            {
                if (Equals(_children, value))
                {
                    return;
                }
                _children = value;
                OnPropertyChanged(nameof(Children));
            }
        }
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value)
                {
                    return;
                }
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        ClassicalInfo _selectedClassicalInfo;
        public ClassicalInfo SelectedClassicalInfo
        {
            get => _selectedClassicalInfo;

            // The order inside this setter matters. SaveChildren runs while the old parent is
            // still selected, so the reordered children are written into allCategory before
            // Children is replaced. Otherwise that parent's edits would be lost. Setting the value
            // to null skips the rebuild and leaves Children unchanged.
            set
            {
                if (Equals(_selectedClassicalInfo, value))
                {
                    return;
                }
                if (SelectedClassicalInfo != null && Children != null)
                {
                    SaveChildren();
                }

                _selectedClassicalInfo = value;
                OnPropertyChanged(nameof(SelectedClassicalInfo));
                if (SelectedClassicalInfo != null)
                {
                    Children = InitChildren(SelectedClassicalInfo.Id);
                }

            }
        }

        bool  _showMain;

        /// <summary>
        /// True shows the top-level sort view and false shows the child sort view. Init and
        /// MainSortMethod set it to true, and ChildrenSortMethod sets it to false.
        /// </summary>
        public bool ShowMain
        {
            get => _showMain;
            set
            {
                if (_showMain == value)
                {
                    return;
                }
                _showMain = value;
                OnPropertyChanged(nameof(ShowMain));
            }
        }

        /// <summary>
        /// Each row command receives the ClassicalInfo row to move as its parameter and casts it
        /// directly, so the binding must pass a row object.
        /// </summary>
        DelegateCommand<object> _topCommand;

        public DelegateCommand<object> TopCommand
        {
            get => _topCommand;
            set
            {
                if (Equals(_topCommand, value))
                {
                    return;
                }
                _topCommand = value;
                OnPropertyChanged(nameof(TopCommand));
            }
        }

        DelegateCommand<object> _moveUpCommand;

        public DelegateCommand<object> MoveUpCommand
        {
            get => _moveUpCommand;
            set
            {
                if (Equals(_moveUpCommand, value))
                {
                    return;
                }
                _moveUpCommand = value;
                OnPropertyChanged(nameof(MoveUpCommand));
            }
        }

        DelegateCommand<object> _moveDownCommand;

        public DelegateCommand<object> MoveDownCommand
        {
            get => _moveDownCommand;
            set
            {
                if (Equals(_moveDownCommand, value))
                {
                    return;
                }
                _moveDownCommand = value;
                OnPropertyChanged(nameof(MoveDownCommand));
            }
        }

        DelegateCommand<object> _childTopCommand;

        public DelegateCommand<object> ChildTopCommand
        {
            get => _childTopCommand;
            set
            {
                if (Equals(_childTopCommand, value))
                {
                    return;
                }
                _childTopCommand = value;
                OnPropertyChanged(nameof(ChildTopCommand));
            }
        }

        DelegateCommand<object> _childMoveUpCommand;

        public DelegateCommand<object> ChildMoveUpCommand
        {
            get => _childMoveUpCommand;
            set
            {
                if (Equals(_childMoveUpCommand, value))
                {
                    return;
                }
                _childMoveUpCommand = value;
                OnPropertyChanged(nameof(ChildMoveUpCommand));
            }
        }
        DelegateCommand<object> _childMoveDownCommand;

        public DelegateCommand<object> ChildMoveDownCommand
        {
            get => _childMoveDownCommand;
            set
            {
                if (Equals(_childMoveDownCommand, value))
                {
                    return;
                }
                _childMoveDownCommand = value;
                OnPropertyChanged(nameof(ChildMoveDownCommand));
            }
        }

        /// <summary>
        /// Save persists both levels, while Cancel navigates back without sending anything.
        /// </summary>
        DelegateCommand _saveCommand;

        public DelegateCommand SaveCommand
        {
            get => _saveCommand;
            set
            {
                if (Equals(_saveCommand, value))
                {
                    return;
                }
                _saveCommand = value;
                OnPropertyChanged(nameof(SaveCommand));
            }
        }

        DelegateCommand _cancelCommand;

        public DelegateCommand CancelCommand
        {
            get => _cancelCommand;
            set
            {
                if (Equals(_cancelCommand, value))
                {
                    return;
                }
                _cancelCommand = value;
                OnPropertyChanged(nameof(CancelCommand));
            }
        }

        DelegateCommand _mainSortCommand;

        public DelegateCommand MainSortCommand
        {
            get => _mainSortCommand;
            set
            {
                if (Equals(_mainSortCommand, value))
                {
                    return;
                }
                _mainSortCommand = value;
                OnPropertyChanged(nameof(MainSortCommand));
            }
        }
        DelegateCommand _childrenSortCommand;

        public DelegateCommand ChildrenSortCommand
        {
            get => _childrenSortCommand;
            set
            {
                if (Equals(_childrenSortCommand, value))
                {
                    return;
                }
                _childrenSortCommand = value;
                OnPropertyChanged(nameof(ChildrenSortCommand));
            }
        }

        #region

        /// <summary>
        /// Returning true makes Prism reuse this instance, which is why OnNavigatedTo resets every
        /// field.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Children is cleared before the selection is set to null, so the setter's guard skips
        /// SaveChildren and stale rows from an earlier visit are not written into the category
        /// list.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            IsChecked = true;
            Children = null;
            SelectedClassicalInfo = null;
            ClassicalInfos = Init();

            // New command instances are created on each visit, and the setters raise change
            // notifications because the references differ.
            InitCommand();
            LoadClassicalImage();
        }

        private void LoadClassicalImage()
        {
            // The culture comes from WPFLocalizeExtension's current culture, so the image follows
            // the language chosen in the app.
            string cultureName = WPFLocalizeExtension.Engine.LocalizeDictionary.CurrentCulture.Name;
            string imageName = GetClassicalImageName(cultureName);

            // If building the image throws, the error is written to the console and the
            // simplified-Chinese image is used instead.
            try
            {
                string uriString = $"pack://application:,,,/Cashier;component/Images/Setting/{imageName}";
                ClassicalImage = new BitmapImage(new Uri(uriString));
            }
            catch (Exception ex)
            {
                // 如果加载失败，使用默认图片
                Console.WriteLine($"Failed to load classical image for culture {cultureName}: {ex.Message}");

                // 回退到默认图片
                string fallbackUriString = "pack://application:,,,/Cashier;component/Images/Setting/classical.png";
                ClassicalImage = new BitmapImage(new Uri(fallbackUriString));
            }
        }

        /// <summary>
        /// Matches the full culture name exactly. For example, "en-US" does not match "en" and
        /// falls through to classical.png; only the bare "en" gets classical_en.png.
        /// </summary>
        private string GetClassicalImageName(string cultureName)
        {
            // 根据项目中的语言设置命名规则获取图片名称
            return cultureName switch
            {
                "zh-CN" => "classical.png",
                "zh-HK" => "classical_zh-HK.png",
                "en" => "classical_en.png",
                "ms-MY" => "classical_ms-MY.png",
                "id" => "classical_id.png",
                _ => "classical.png" // 默认使用简体中文图片
            };
        }
        /// <summary>
        /// Loads all categories for tenant id 0, maps them to ProductCategory with Mapster, and
        /// sorts them by ShowNumber in ascending order. The result is kept in allCategory for later
        /// selection and saving. It returns rows for level-1 entries only, in that sorted order,
        /// with IsShow taken from DataStatus == 1 and IsDefault from BuiltIn == 1. List.Sort is not
        /// stable, so categories with equal ShowNumbers may come out in either order.
        /// </summary>
        List<ClassicalInfo> Init()
        {
            ShowMain = true;
            allCategory = _iProductCategoryService.GetAllCategoryItemsByTenanId(0).Adapt<List<ProductCategory>>();
            allCategory.Sort((ProductCategory x, ProductCategory y) => x.ShowNumber.CompareTo(y.ShowNumber));

            List<ClassicalInfo> datas = new();
            foreach (var cat in allCategory)
            {
                if (cat.PcLevel == 1)
                {
                    ClassicalInfo classicalInfo = new ClassicalInfo() { Childrens = new ObservableCollection<ChildrenInfo>(), Id = cat.Id, IsShow = cat.DataStatus == 1, IsDefault = cat.BuiltIn == 1, Name = cat.PcName, IsType = true, ShowNumber = cat.ShowNumber, PcNo = cat.PcNo };

                    datas.Add(classicalInfo);
                }
            }
            return datas;
        }
        /// <summary>
        /// Renumbers the current children by position, starting at 0. For example, Children [C, A,
        /// B] gives C = 0, A = 1 and B = 2 in allCategory. Each row's Id must exist in allCategory,
        /// which holds because the rows are built from it.
        /// </summary>
        private void SaveChildren()
        {
            float _min = 0;
            foreach (var item in Children)
            {
                ProductCategory pc = allCategory.FirstOrDefault(t => t.Id == item.Id);
                pc.DataStatus = item.IsShow ? 1 : 0;
                // Immediately overwritten by the next line, so only the position in the list ends
                // up in ShowNumber.
                pc.ShowNumber = item.ShowNumber;
                pc.ShowNumber = (int)_min;
                _min++;
            }
        }
        /// <summary>
        /// Finds children by comparing each category's ParentId, as a string, with the parent's Id.
        /// They are sorted by ShowNumber, so numbers already written by SaveChildren reappear as
        /// the displayed order when a parent is selected again. ToList makes a new list, so this
        /// sort does not reorder allCategory. A parent with no children gives an empty list.
        /// </summary>
        private List<ClassicalInfo> InitChildren(string id)
        {
            List<ClassicalInfo> datas = new();
            var childCategories = allCategory.Where(x => x.ParentId.ToString() == id).ToList();
            if (childCategories.Count() > 0)
            {

                childCategories.Sort((ProductCategory x, ProductCategory y) => x.ShowNumber.CompareTo(y.ShowNumber));
                foreach (var cat in childCategories)
                {
                    ClassicalInfo classicalInfo = new ClassicalInfo() { Id = cat.Id, IsShow = cat.DataStatus == 1, IsDefault = cat.BuiltIn == 1, Name = cat.PcName, IsType = true, ShowNumber = cat.ShowNumber, PcNo = cat.PcNo };
                    datas.Add(classicalInfo);
                }
            }
            return datas;
        }

        public void InitCommand()
        {
            TopCommand = new DelegateCommand<object>(TopMethod);
            MoveUpCommand = new DelegateCommand<object>(MoveUpMethod);
            MoveDownCommand = new DelegateCommand<object>(MoveDownMethod);
            ChildTopCommand = new DelegateCommand<object>(ChildTopMethod);
            ChildMoveUpCommand = new DelegateCommand<object>(ChildMoveUpMethod);
            ChildMoveDownCommand = new DelegateCommand<object>(ChildMoveDownMethod);
            SaveCommand = new DelegateCommand(SaveMethod);
            CancelCommand = new DelegateCommand(CancelMethod);
            MainSortCommand = new DelegateCommand(MainSortMethod);
            ChildrenSortCommand = new DelegateCommand(ChildrenSortMethod);
        }

        /// <summary>
        /// Switches to the child view and lists only the parents that have children in allCategory.
        /// It then selects the first one, which through the setter saves the previously shown
        /// children and loads the new ones. If no parent has children, the selection stays
        /// unchanged.
        /// </summary>
        private void ChildrenSortMethod()
        {
            ShowMain = false;
            List<ClassicalInfo> datas = new();
            foreach (var item in ClassicalInfos)
            {

                if (allCategory.Where(x => x.ParentId.ToString() == item.Id).ToList().Count > 0)
                {
                    datas.Add(item);
                }
            }
            ClassicalInfosHaveChildren = datas;
            if (ClassicalInfosHaveChildren.Count > 0)
            {
                SelectedClassicalInfo = ClassicalInfosHaveChildren[0];
            }


        }

        /// <summary>
        /// Only switches the view. Children and the selection stay as they were, so they are still
        /// included by SaveCategory.
        /// </summary>
        private void MainSortMethod()
        {
            ShowMain = true;
        }

        private void SaveMethod()
        {
            // SaveCategory is async void and is not awaited here. The loading window is closed
            // inside it after the service replies.
            LoadingWindowHelper.ShowLoading("正在保存");
            SaveCategory();
        }
        /// <summary>
        /// Edits exist only in allCategory and the bound lists, so leaving here discards them, and
        /// the next OnNavigatedTo reloads them from the service.
        /// </summary>
        private void CancelMethod()
        {

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("Title", "分类管理");
            _navManager.RequestNavigate<Cashier.Main.Views.ClassificationView>("MainSecondRegion", parameters);
        }

        /// <summary>
        /// Flat list of every category at every level, shared by loading, child selection and
        /// saving. It is null until the first Init runs.
        /// </summary>
        List<ProductCategory> allCategory;
        /// <summary>
        /// Writes the top-level order and the current children's order into allCategory. Other
        /// parents' children were already numbered by SaveChildren when the selection moved away
        /// from them. Every category is then sent, whether or not it changed. On success the same
        /// values are applied locally through UpdateSort, and the screen navigates back.
        /// </summary>
        private async void SaveCategory()
        {

            var req = new ProductCategorySortReq();
            req.Level = new List<ProductCategorySortBean>();
            int index = 0; // 初始化排序号
            if (allCategory == null || allCategory.Count == 0)
            {

                return;
            }
            if (ClassicalInfos != null)
            {
                foreach (var item in ClassicalInfos)
                {
                    ProductCategory pc = allCategory.FirstOrDefault(t => t.Id == item.Id);
                    pc.DataStatus = item.IsShow ? 1 : 0;
                    pc.ShowNumber = item.ShowNumber;
                    // Overwrites the value just copied, so the row's position in ClassicalInfos is
                    // what gets saved.
                    pc.ShowNumber = index;
                    index++;
                }
            }
            // Numbering restarts for the child level. For example, 3 parents get 0, 1, 2 and the
            // selected parent's 2 children get 0, 1, so a parent and a child can share a number.
            index = 0;
            if (Children != null)
            {
                foreach (var item in Children)
                {
                    ProductCategory pc = allCategory.FirstOrDefault(t => t.Id == item.Id);
                    pc.DataStatus = item.IsShow ? 1 : 0;
                    pc.ShowNumber = item.ShowNumber;
                    pc.ShowNumber = index;
                    index++;
                }
            }
            foreach (var cat in allCategory)
            {
                // long.Parse requires every category Id to be a numeric string, otherwise it
                // throws.
                req.Level.Add(new ProductCategorySortBean { DataStatus = cat.DataStatus, Id = long.Parse(cat.Id), ShowNumber = cat.ShowNumber });

            }
            var res = await _categoryService.SortCategory(req);
            if (res != null && res.Success)
            {
                // Mapster copies the sent request items into DTOs, so the local store receives
                // exactly the numbers and statuses the service accepted.
                var dto = req.Level.Adapt<List<ProductCategorySortDto>>();
                _iProductCategoryService.UpdateSort(dto);
                LoadingWindowHelper.CloseLoading();
                Toast.Show("分类排序展示保存成功");

                NavigationParameters nav = new NavigationParameters();
                nav.Add("Title", "分类管理");
                _navManager.RequestNavigate<Cashier.Main.Views.ClassificationView>("MainSecondRegion", nav);
            }
            else
            {
                LoadingWindowHelper.CloseLoading();
                // Shows Message if present, otherwise ReturnMsg. When res is null, both sides are
                // null.
                Toast.Show(res?.Message ?? res?.ReturnMsg);
            }

        }
        /// <summary>
        /// "向下"
        /// </summary>
        /// <param name="obj"></param>
        private void MoveDownMethod(object obj)
        {
            ClassicalInfo cat = (ClassicalInfo)obj;
            int oldindex = ClassicalInfos.IndexOf(cat);
            // Returns when the row is not in the list (-1) or is already last. With 4 rows, index
            // 3 returns, while index 1 is removed and reinserted at 2.
            if (oldindex < 0 || oldindex >= ClassicalInfos.Count - 1)
            {
                return;
            }

            // Removing first shifts the later rows left by one, so inserting at oldindex + 1 puts
            // the row just after its former next neighbour.
            ClassicalInfos.Remove(cat);
            ClassicalInfos.Insert(oldindex + 1, cat);
            ClassicalInfos = new(ClassicalInfos);

        }
        /// <summary>
        /// "向上"
        /// </summary>
        /// <param name="obj"></param>
        private void MoveUpMethod(object obj)
        {
            ClassicalInfo cat = (ClassicalInfo)obj;
            int oldindex = ClassicalInfos.IndexOf(cat);
            // Returns when the row is already first (0) or is not in the list (-1). Otherwise it
            // is reinserted one slot earlier.
            if (oldindex <= 0)
            {
                return;
            }

            ClassicalInfos.Remove(cat);
            ClassicalInfos.Insert(oldindex - 1, cat);
            ClassicalInfos = new(ClassicalInfos);
        }
        /// <summary>
        /// "置顶"
        /// </summary>
        /// <param name="obj"></param>
        private void TopMethod(object obj)
        {
            ClassicalInfo cat = (ClassicalInfo)obj;

            // No index check is needed here: a row that is already first is removed and put back
            // at index 0.
            ClassicalInfos.Remove(cat);
            ClassicalInfos.Insert(0, cat);
            ClassicalInfos = new(ClassicalInfos);
        }

        /// <summary>
        /// Changes only the order of Children. The number is assigned later, by SaveChildren on a
        /// selection change or by SaveCategory on save.
        /// </summary>
        private void ChildTopMethod(object obj)
        {
            ClassicalInfo cat = (ClassicalInfo)obj;

            Children.Remove(cat);
            Children.Insert(0, cat);
            Children = new(Children);
        }
        private void ChildMoveDownMethod(object obj)
        {
            ClassicalInfo cat = (ClassicalInfo)obj;
            int oldindex = Children.IndexOf(cat);
            // Uses the same bounds as MoveDownMethod, applied to Children: a missing row or the
            // last row is left in place.
            if (oldindex < 0 || oldindex >= Children.Count - 1)
            {
                return;
            }

            Children.Remove(cat);
            Children.Insert(oldindex + 1, cat);
            Children = new(Children);

        }
        /// <summary>
        /// "向上"
        /// </summary>
        /// <param name="obj"></param>
        private void ChildMoveUpMethod(object obj)
        {
            ClassicalInfo cat = (ClassicalInfo)obj;
            int oldindex = Children.IndexOf(cat);
            // A row already at index 0, or one not found, is left where it is.
            if (oldindex <= 0)
            {
                return;
            }

            Children.Remove(cat);
            Children.Insert(oldindex - 1, cat);
            Children = new(Children);
        }
        #endregion
    }

}
