/*
 * Drives the product-category management page as a two-level tree of top-level categories and
 * their subcategories, built from the local category store each time the page is navigated to.
 * Add, rename and delete actions first show a dialog or a confirmation. They then call the remote
 * ICategoryService and, on success, repeat the change in the local IProductCategoryService and in
 * the bound collections before publishing RefreshProductEvent. Commands are built in InitCommand
 * from OnNavigatedTo, so every command property stays null until the first navigation. Search
 * rebuilds the tree from the local store and filters it, and a culture-specific header image is
 * chosen on each visit.
 */
using Cashier.Common.Event;
using Cashier.Common.Model;
using Cashier.Common.Toast;
using Cashier.Infrastructure.Http.Request;
using Cashier.Interfaces;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Model;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Infrastructure.DTO.Category;
using Infrastructure.Product;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WPFLocalizeExtension.Engine;
using Cashier.UI;
using Toast = Cashier.UIPro.Prompt.Toast;

namespace Cashier.Main.ViewModels;

/// <summary>
/// View model for the category page. It keeps no state between visits beyond its bound properties,
/// because OnNavigatedTo reloads the list, the image and the commands every time.
/// </summary>
public class ClassificationViewModel : MiveDorViewModelBase, INavigationAware
{
    private readonly IOperationCheck _operationCheck;
    private readonly IContainerProvider _containerProvider;
    private readonly IProductCategoryService _iProductCategoryService;
    private readonly ICategoryService _categoryService;
    private readonly IEventAggregator _ea;
    private readonly NavManager _navManager;
    /// <summary>
    /// Header image chosen by LoadClassicalImage from the current UI culture.
    /// </summary>
    private System.Windows.Media.Imaging.BitmapImage _classicalImage;
    private DelegateCommand<object> _editChildCommand;
    private DelegateCommand<object> _delectChildCommand;
    private DelegateCommand _sortCommand;
    private DelegateCommand _cancelCommand;
    private DelegateCommand _labelCommand;
    private DelegateCommand _addTypeCommand;
    private DelegateCommand _saveCommand;
    private DelegateCommand _searchCommand;
    private DelegateCommand _clearTextCommand;
    private DelegateCommand<object> _removeCommand;
    private DelegateCommand<object> _addChildCommand;
    private DelegateCommand<object> _editCommand;

    public System.Windows.Media.Imaging.BitmapImage ClassicalImage
    {
        get => _classicalImage;
        set
        {
            // The equality check skips SetProperty when the same instance is assigned again.
            if (Equals(_classicalImage, value))
                return;
            SetProperty(ref _classicalImage, value);
        }
    }

    public DelegateCommand<object> EditChildCommand
    {
        get => _editChildCommand;

        set
        {
            // Each command setter below raises PropertyChanged only when a different instance is
            // assigned. InitCommand assigns new instances on every visit, so the bindings refresh
            // each time.
            if (Equals(_editChildCommand, value))
                return;

            _editChildCommand = value;
            OnPropertyChanged();
        }
    }

    public DelegateCommand<object> DelectChildCommand
    {
        get => _delectChildCommand;

        set
        {
            if (Equals(_delectChildCommand, value))
                return;

            _delectChildCommand = value;
            OnPropertyChanged();
        }
    }

    public DelegateCommand SortCommand
    {
        get => _sortCommand;

        set
        {
            if (Equals(_sortCommand, value))
                return;

            _sortCommand = value;
            OnPropertyChanged();
        }
    }


    public DelegateCommand CancelCommand
    {
        get => _cancelCommand;

        set
        {
            if (Equals(_cancelCommand, value))
                return;

            _cancelCommand = value;
            OnPropertyChanged();
        }
    }

    public DelegateCommand LabelCommand
    {
        get => _labelCommand;

        set
        {
            if (Equals(_labelCommand, value))
                return;

            _labelCommand = value;
            OnPropertyChanged();
        }
    }

    public DelegateCommand AddTypeCommand
    {
        get => _addTypeCommand;

        set
        {
            if (Equals(_addTypeCommand, value))
                return;

            _addTypeCommand = value;
            OnPropertyChanged();
        }
    }

    public DelegateCommand SaveCommand
    {
        get => _saveCommand;

        set
        {
            if (Equals(_saveCommand, value))
                return;

            _saveCommand = value;
            OnPropertyChanged();
        }
    }

    public DelegateCommand SearchCommand
    {
        get => _searchCommand;

        set
        {
            if (Equals(_searchCommand, value))
                return;

            _searchCommand = value;
            OnPropertyChanged();
        }
    }

    public DelegateCommand ClearTextCommand
    {
        get => _clearTextCommand;

        set
        {
            if (Equals(_clearTextCommand, value))
                return;

            _clearTextCommand = value;
            OnPropertyChanged();
        }
    }

    public DelegateCommand<object> RemoveCommand
    {
        get => _removeCommand;

        set
        {
            if (Equals(_removeCommand, value))
                return;

            _removeCommand = value;
            OnPropertyChanged();
        }
    }

    public DelegateCommand<object> AddChildCommand
    {
        get => _addChildCommand;

        set
        {
            if (Equals(_addChildCommand, value))
                return;

            _addChildCommand = value;
            OnPropertyChanged();
        }
    }

    public DelegateCommand<object> EditCommand
    {
        get => _editCommand;

        set
        {
            if (Equals(_editCommand, value))
                return;

            _editCommand = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Backing list for the bound tree. It is replaced as a whole on navigation and on search, and
    /// changed in place by add and delete.
    /// </summary>
    private ObservableCollection<ClassicalInfo> _classicalInfos;

    /// <summary>
    /// Callback handed to the sort view through navigation parameters. The constructor sets it to
    /// ReturnAction.
    /// </summary>
    private Action _action;

    /// <summary>
    /// Search text, compared ordinally so that a change in letter case alone still notifies.
    /// </summary>
    private string _seachText;

    /// <summary>
    /// Passed to each dialog so that it can use the same region manager as the navigation service.
    /// </summary>
    public IRegionManager TRegionManager => _navManager.IRegionManager;

  

    /// <summary>
    /// 显示Classical
    /// </summary>
    public ObservableCollection<ClassicalInfo> ClassicalInfos
    {
        get => _classicalInfos;
        set
        {
            // Reference equality only. Assigning a new collection always notifies, even when it
            // holds the same items.
            if (Equals(_classicalInfos, value))
                return;
            _classicalInfos = value;
            OnPropertyChanged();
        }
    }

    public Action Action
    {
        get => _action;
        set
        {
            if (Equals(_action, value))
                return;
            _action = value;
            OnPropertyChanged();
        }
    }

    public string SeachText
    {
        get => _seachText;
        set
        {
            // Ordinal comparison means null and an empty string count as different values, so
            // ClearTextMethod setting null after an empty string still raises a notification.
            if (string.Equals(_seachText, value, StringComparison.Ordinal))
                return;

            _seachText = value;
            OnPropertyChanged();
        }
    }

    public ClassificationViewModel(IContainerProvider containerProvider, IEventAggregator ea, NavManager navManager,
        IProductCategoryService productCategoryService, ICategoryService categoryService, IOperationCheck operationCheck) :
        base(null)
    {
        _containerProvider = containerProvider;
        _ea = ea;
        _navManager = navManager;
        // Wrapped in a lambda so that the sort view, which receives this delegate, can return to
        // this page by calling ReturnAction.
        Action = () => { ReturnAction(); };
        _iProductCategoryService = productCategoryService;
        _categoryService = categoryService;
        _operationCheck = operationCheck;
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning true makes the region reuse this instance, which is why OnNavigatedTo must
        // reset the search text and the list on each visit.
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // The search is cleared before the list is rebuilt, so that each visit starts with the
        // full tree.
        SeachText = string.Empty;
        ClassicalInfos = new ObservableCollection<ClassicalInfo>(Init());

        LoadClassicalImage();

        // Commands are recreated here and not in the constructor, so the buttons have no command
        // until the first navigation.
        InitCommand();
    }

    private void LoadClassicalImage()
    {

        // The culture name is matched exactly in GetClassicalImageName. A culture such as "en-US"
        // therefore falls to the default image, because only "en" maps to classical_en.png.
        string cultureName = LocalizeDictionary.CurrentCulture.Name;
        string imageName = GetClassicalImageName(cultureName);


        try
        {
            string uriString = $"pack://application:,,,/Cashier;component/Images/Setting/{imageName}";
            ClassicalImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(uriString));
        }
        catch (Exception ex)
        {
            // If the culture-specific resource cannot be loaded, the default image is used. The
            // fallback load is outside the try, so a failure there propagates to OnNavigatedTo.
            Console.WriteLine($"Failed to load classical image for culture {cultureName}: {ex.Message}");

            string fallbackUri = "pack://application:,,,/Cashier;component/Images/Setting/classical.png";
            ClassicalImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(fallbackUri));
        }
    }

    private string GetClassicalImageName(string cultureName)
    {
        // Unlisted cultures, including region variants of the listed ones, fall back to
        // classical.png, the same file used for zh-CN.
        switch (cultureName)
        {
            case "zh-CN":
                return "classical.png";
            case "zh-HK":
                return "classical_zh-HK.png";
            case "en":
                return "classical_en.png";
            case "ms-MY":
                return "classical_ms-MY.png";
            case "id":
                return "classical_id.png";
            default:
                return "classical.png";
        }
    }



    /// <summary>
    /// Builds the tree from every locally stored category. The list is sorted by ShowNumber first,
    /// so both parents and children keep display order. For example, parents with ShowNumber 3, 1
    /// and 2 come out as 1, 2, 3. Only PcLevel 1 rows become parents, and children are matched by
    /// ParentId against the parent Id parsed as a long. A non-numeric parent Id therefore throws.
    /// </summary>
    private List<ClassicalInfo> Init()
    {
        List<PosProductCategoryDto> posProductCategories = _iProductCategoryService.GetAllCategoryItemsByTenanId(0);
        posProductCategories.Sort((x, y) => x.ShowNumber.CompareTo(y.ShowNumber));
        List<ClassicalInfo> classicalInfos = new();
        foreach (PosProductCategoryDto item in posProductCategories)
        {
            if (item.PcLevel != 1)
                continue;
            ClassicalInfo ITemp = new()
            {
                Childrens = new ObservableCollection<ChildrenInfo>(),
                Id = item.Id,
                IsShow = item.DataStatus == 1,
                IsDefault = item.BuiltIn == 1,
                Name = item.PcName,
                IsType = true,
                ShowNumber = item.ShowNumber,
                PcNo = item.PcNo
            };
            // The Where is lazy, so Count and the following foreach each re-scan the whole
            // category list.
            IEnumerable<PosProductCategoryDto> children = posProductCategories.Where(t => t.ParentId == long.Parse(item.Id));
            if (children.Count() > 0)
            {
                foreach (PosProductCategoryDto items in children)
                {
                    ITemp.Childrens.Add(new ChildrenInfo
                    {
                        Id = items.Id,
                        IsShow = items.DataStatus == 1,
                        Name = items.PcName,
                        PcNo = items.PcNo,
                        ShowNumber = items.ShowNumber
                    });
                }
            }
            else
            {
                // IsType marks a category that has subcategories. A parent with none is still
                // listed but flagged false, and AddType and Deleted update this flag as children
                // are added or removed.
                ITemp.IsType = false;
            }

            classicalInfos.Add(ITemp);
        }
        return classicalInfos;
    }

    public void InitCommand()
    {
        SortCommand = new DelegateCommand(SortMethod);
        LabelCommand = new DelegateCommand(LabelMethod);
        AddTypeCommand = new DelegateCommand(AddTypeMethod);
        SaveCommand = new DelegateCommand(SaveMethod);
        SearchCommand = new DelegateCommand(GetSearchMethod);
        ClearTextCommand = new DelegateCommand(ClearTextMethod);
        RemoveCommand = new DelegateCommand<object>(RemoveMethod);
        AddChildCommand = new DelegateCommand<object>(AddChildMethod);
        EditCommand = new DelegateCommand<object>(EditMethod);
        DelectChildCommand = new DelegateCommand<object>(DelectChildMethod);
        EditChildCommand = new DelegateCommand<object>(EditChildMethod);
        CancelCommand = new DelegateCommand(CancelMethod);
    }

    /// <summary>
    /// Filtering always starts from a fresh Init, so narrowed child lists from an earlier search do
    /// not carry over. An empty or null text simply restores the full tree.
    /// </summary>
    private void GetSearchMethod()
    {
        if (string.IsNullOrEmpty(SeachText))
        {
            ClassicalInfos = new ObservableCollection<ClassicalInfo>(Init());
            return;
        }
        List<ClassicalInfo> reselt = Init();
        List<ClassicalInfo> results = new();
        foreach (ClassicalInfo item in reselt)
        {
            // Contains is ordinal and case-sensitive. A parent whose own name matches is kept with
            // all its children unfiltered.
            if (item.Name.Contains(SeachText))
            {
                results.Add(item);
            }
            else if (item.Childrens != null && item.Childrens.Count > 0)
            {
                // The parent is flagged as checked before its children are tested, so the flag is
                // set even when no child matches and the parent is dropped. A parent with no
                // children and no name match is never kept.
                item.IsChecked = true;
                List<ChildrenInfo> TempChildren = new();
                foreach (ChildrenInfo childrenTemp in item.Childrens)
                {
                    if (childrenTemp.Name.Contains(SeachText))
                    {
                        TempChildren.Add(childrenTemp);
                    }
                }
                // Example: for the text "tea", a parent "Drinks" with children "Green tea" and
                // "Coffee" is kept, holding only "Green tea".
                item.Childrens = new ObservableCollection<ChildrenInfo>(TempChildren);
                if (TempChildren.Count > 0)
                {
                    results.Add(item);
                }
            }
        }
        ClassicalInfos = new ObservableCollection<ClassicalInfo>(results);
    }

    private void ClearTextMethod()
    {
        // Only the text is cleared. The list stays filtered until the search command runs again or
        // the page is revisited.
        SeachText = null;
    }

    private void EditMethod(object obj)
    {
        _operationCheck.OfflineFuncCheck();
        ClassicalInfo curEditingClassical = (ClassicalInfo)obj;
        ClassicalUpdateView extraWindowView = _containerProvider.Resolve<ClassicalUpdateView>();
        extraWindowView.ClassicalTitle = Strings.编辑分类;
        extraWindowView.ClassicalName = Strings.分类名称;
        extraWindowView.ClassicalText = curEditingClassical.Name;
        extraWindowView.TRegionManager = TRegionManager;
      
        // The rename runs only when the dialog returns true and the text actually changed, so
        // closing the dialog or leaving the name unchanged makes no request.
        if (Toast.ShowDialogTopmostMask(extraWindowView) == true && curEditingClassical.Name != extraWindowView.ClassicalText)
        {
            // Update is async void and not awaited. The two lines after it run as soon as Update
            // first yields, before the server has answered.
            Update(curEditingClassical.Id, extraWindowView.ClassicalText, curEditingClassical.ShowNumber);
            curEditingClassical.Name = extraWindowView.ClassicalText;
            _ea.GetEvent<RefreshProductEvent>().Publish("编辑分类");
        }
    }

    private void EditChildMethod(object obj)
    {
        _operationCheck.OfflineFuncCheck();
        ChildrenInfo curEditingClassical = (ChildrenInfo)obj;
        ClassicalUpdateView extraWindowView = _containerProvider.Resolve<ClassicalUpdateView>();
        extraWindowView.ClassicalTitle = Strings.编辑子分类;
        extraWindowView.ClassicalName = Strings.子分类名称;
        extraWindowView.ClassicalText = curEditingClassical.Name;
        extraWindowView.TRegionManager = TRegionManager;
       
        // Same flow as EditMethod, but for a subcategory row. The same Update call is used because
        // parents and children share one Id space on the server.
        if (Toast.ShowDialogTopmostMask(extraWindowView) == true && curEditingClassical.Name != extraWindowView.ClassicalText)
        {
            Update(curEditingClassical.Id, extraWindowView.ClassicalText, curEditingClassical.ShowNumber);
            curEditingClassical.Name = extraWindowView.ClassicalText;
            _ea.GetEvent<RefreshProductEvent>().Publish("编辑子分类");
        }
    }

    private void CancelMethod()
    {
        // Closes the sub-navigation hosted in MainSecondRegion.
        _navManager.CloseSubNavigate("MainSecondRegion");
    }

    private void DelectChildMethod(object obj)
    {
        _operationCheck.OfflineFuncCheck();
        // The parent is found by matching the child's Id. The first category holding a child with
        // that Id is taken, and nothing happens when no shown category holds it.
        ClassicalInfo curClassicalInfo =
            ClassicalInfos.FirstOrDefault(t => t.Childrens?.FirstOrDefault(x => x.Id == ((ChildrenInfo)obj).Id) != null);
        if (curClassicalInfo != null)
        {
            Deleted(curClassicalInfo, (ChildrenInfo)obj);
        }
    }

    private void AddChildMethod(object obj)
    {
        _operationCheck.OfflineFuncCheck();
        ClassicalUpdateView extraWindowView = _containerProvider.Resolve<ClassicalUpdateView>();
        extraWindowView.ClassicalTitle = Strings.新增子分类;
        extraWindowView.ClassicalName = Strings.子分类名称;
        extraWindowView.TRegionManager = TRegionManager;
   
        // The selected parent is passed on, so that AddType creates a level-2 category under it.
        if (Toast.ShowDialogTopmostMask(extraWindowView) == true)
        {
            AddType(extraWindowView.ClassicalText, (ClassicalInfo)obj);
        }
    }

    private void RemoveMethod(object obj)
    {
        // Confirmation, the offline check and the server call all take place in Deleted. With no
        // child argument, the whole top-level category is the target.
        Deleted((ClassicalInfo)obj);
    }

    private void SaveMethod()
    {
    }

    private void AddTypeMethod()
    {
        _operationCheck.OfflineFuncCheck();
        ClassicalUpdateView extraWindowView = _containerProvider.Resolve<ClassicalUpdateView>();
        extraWindowView.ClassicalTitle = Strings.新增分类;
        extraWindowView.ClassicalName = Strings.分类名称;
        extraWindowView.TRegionManager = TRegionManager;
      
        // With no parent argument, AddType creates a top-level category.
        if (Toast.ShowDialogTopmostMask(extraWindowView) == true)
        {
            AddType(extraWindowView.ClassicalText);
        }
    }

    /// <summary>
    /// Adds a category on the server and then locally. The loading overlay is closed right after
    /// the await, before the result is checked, so it closes on both success and failure.
    /// </summary>
    async void AddType(string text, ClassicalInfo parent = null)
    {
        _operationCheck.OfflineFuncCheck();
        LoadingWindowHelper.ShowLoading("正在添加分类");
        ProductCategoryVo vo = new()
        {
            PcName = text,
            ShowNumber = ClassicalInfos.Any() ? ClassicalInfos.Max(t => t.ShowNumber) + 1 : 1
        };
        if (parent == null)
        {
            var response = await _categoryService.AddCategory(vo, null, 1);
            LoadingWindowHelper.CloseLoading();
            if (response.Success == true)
            {
                // The returned id comes wrapped in square brackets, which are removed. For
                // example, "[1024]" becomes "1024".
                var pcId = response.Data.Replace("[", "").Replace("]", "");
                // A top-level row is stored locally with its own id as the path, "0" as the parent
                // and level 1.
                _iProductCategoryService.AddCategory(pcId, text, vo.ShowNumber, pcId.ToString(), "0", 1);
                ClassicalInfos.Add(new ClassicalInfo()
                {
                    Childrens = new ObservableCollection<ChildrenInfo>(),
                    Id = pcId,
                    IsDefault = false,
                    IsShow = true,
                    IsType = false,
                    Name = text,
                    ShowNumber = (int)vo.ShowNumber
                });
                _ea.GetEvent<RefreshProductEvent>().Publish("新增分类");
            }
            else
            {
                Toast.Show(response.Message ?? response.ReturnMsg);
            }
        }
        else
        {
            // A child is placed one past the highest ShowNumber among its parent's current
            // children, or at 1 when the parent has none. This value replaces the top-level value
            // computed above.
            vo.ShowNumber = (parent?.Childrens != null && parent.Childrens.Any()) ? parent?.Childrens?.Max(t => t.ShowNumber) + 1 : 1;
            var response = await _categoryService.AddCategory(vo, parent.Id, 2);
            LoadingWindowHelper.CloseLoading();
            if (response.Success == true)
            {
                var pcId = response.Data.Replace("[", "").Replace("]", "");
                // The child path lists the new id first and then the parent id, for example
                // "1025,1024". It is stored with level 2.
                string path = $"{pcId},{parent.Id}";
                _iProductCategoryService.AddCategory(pcId, text, vo.ShowNumber, path, parent.Id, 2);
                if (parent.Childrens == null)
                {
                    parent.Childrens = new ObservableCollection<ChildrenInfo>();
                }
              
                parent.Childrens.Add(new ChildrenInfo()
                {
                    Id = pcId,
                    IsShow = true,
                    Name = text,
                    ShowNumber = (int)vo.ShowNumber
                });
                // The parent now has at least one child, so it is flagged as having subcategories.
                // This matches the rule in Init.
                parent.IsType = true;
                _ea.GetEvent<RefreshProductEvent>().Publish("新增子分类");
            }
            else
            {
                // This failure branch shows only Message, while the top-level branch falls back to
                // ReturnMsg.
                Toast.Show(response.Message);
            }

        }
    }

    /// <summary>
    /// Deletes one category after a confirmation box. The prompt is formatted with the parent's
    /// name even when a child is the target. The server receives a single id: the child's if one is
    /// given, otherwise the parent's.
    /// </summary>
    async void Deleted(ClassicalInfo info, ChildrenInfo children = null)
    {
        _operationCheck.OfflineFuncCheck();
        string dele = Strings.OKCancelDialogFormat5;
        if (CyMessageBox.Show(Strings.OKCancelDialog29, string.Format(dele, info?.Name)) == true)
        {
            LoadingWindowHelper.ShowLoading("正在删除分类");
            var categoryDelReq = new ProductCategoryDelReq();
            if (children == null)
            {
                categoryDelReq.Ids = new List<long>() { long.Parse(info.Id) };
            }
            else
            {
                categoryDelReq.Ids = new List<long>() { long.Parse(children.Id) };
            }
            var response = await _categoryService.DelectedCategory(categoryDelReq);
            LoadingWindowHelper.CloseLoading();
            if (response.Success == true)
            {
                if (children == null)
                {
                    // On success the local row is written back through UpdateCategory with 99 as
                    // the last argument, while Update passes 1. The row is then removed from the
                    // bound tree.
                    _iProductCategoryService.UpdateCategory(info.Id, info.Name, info.ShowNumber, 99);
                    ClassicalInfos.Remove(info);
                }
                else
                {
                    _iProductCategoryService.UpdateCategory(children.Id, children.Name, children.ShowNumber, 99);
                    info.Childrens.Remove(children);
                    // Removing the last child clears IsType, so the row looks the same as a
                    // childless category built by Init.
                    if (info.Childrens.Count == 0)
                    {
                        info.IsType = false;
                    }
                }
                _ea.GetEvent<RefreshProductEvent>().Publish("删除分类");
            }
            else
            {
                Toast.Show(response.Message ?? response.ReturnMsg);
            }
        }
    }

    /// <summary>
    /// Sends a rename with the existing ShowNumber unchanged. The local store is updated with
    /// status 1 only when the server reports success. On failure, a toast shows the message,
    /// falling back to ReturnMsg.
    /// </summary>
    async void Update(string id, string name, int showNumber)
    {
        LoadingWindowHelper.ShowLoading("正在修改分类名称");
        ProductCategoryPutReq putReq = new ProductCategoryPutReq();
        putReq.PcName = name;
        putReq.Id = long.Parse(id);
        putReq.ShowNumber = showNumber;
        var response = await _categoryService.UpdateCategory(putReq);
        LoadingWindowHelper.CloseLoading();
        if (response.Success == true)
        {
            _iProductCategoryService.UpdateCategory(id, name, showNumber, 1);
        }
        else
        {
            Toast.Show(response.Message ?? response.ReturnMsg);
        }
    }

    private void SortMethod()
    {
        _operationCheck.OfflineFuncCheck();
        // The Action delegate is passed under the "action" key so that the sort view can call it
        // to bring this page back.
        NavigationParameters navigationParameters = new()
        {
            {"Title","排序展示"},
            {"action",Action}
        };
        _navManager.RequestNavigate<ClassicalSortOrShowView>("MainSecondRegion", navigationParameters, false);
    }

    private void ReturnAction()
    {
        // Navigates both regions: SecondView with this title into MainSecondRegion, and this page
        // into MainSecondWorkRegion. OnNavigatedTo then reloads the list, which picks up any new
        // order.
        NavigationParameters navigationParameters = new() { { "Title", "分类管理" } };
        _navManager.RequestNavigate<SecondView>("MainSecondRegion", navigationParameters, false);
        _navManager.RequestNavigate<ClassificationView>("MainSecondWorkRegion", navigationParameters, false);
    }

    private void LabelMethod()
    {
        _operationCheck.OfflineFuncCheck();
        // Opens the tag page in the MaskHost region with no parameters.
        _navManager.RequestNavigate<TagPageView>("MaskHost", null, false);
    }
}
