/*
 * Backs a tag picker that lists product categories as tags, marks the ones the caller already
 * holds, and lets the user add, select, remove or delete tags. Navigation passes in the held tags,
 * OnNavigatedTo stores them, and InitTag rebuilds the Tags collection from the category service.
 * User actions are not applied to the caller's data here. Each command reports back through the
 * static CallBack with a flag, the tag and this view model, and the caller decides what to do.
 * Tags typed in by the user have no Id and exist only in this list, while tags with an Id are
 * deleted on the server first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cashier.Common.Toast;
using Infrastructure.DTO.Category;
using Infrastructure.Product;
using Product.Controls.Controls;
using Product.Core.Interfaces;
using Product.Model;
using Product.Model.Response;
using Prism.Commands;
using Prism.Regions;
using Newtonsoft.Json;

namespace Product.Main.ViewModel;

public class TagLableViewModel : ProductBaseViewModel, INavigationAware
{
    /// <summary>
    /// Static, so every instance shares it. It must be assigned before any command runs, because
    /// the methods below invoke it without a null check. The bool is true for close and select and
    /// false for remove and delete. Close passes null for both the tag and the view model.
    /// </summary>
    public static Action<bool, TagModel, TagLableViewModel> CallBack { get; set; }
    private readonly IProductCategoryService _productCategoryService;
    private IRegionManager _regionManager;
    private readonly INavRegionManager _navRegionManager;

    public IRegionManager TRegionManager
    {
        get { return _regionManager; }
    }

    /// <summary>
    /// Holds the Ids the caller already has, and IsSelected matches against it. It is only replaced
    /// when navigation supplies a "TagModels" list, so otherwise the previous list stays in force.
    /// </summary>
    public List<TagModel> _models = new List<TagModel>();
    public TagLableViewModel(IProductCategoryService productCategoryService, INavRegionManager navRegionManager, IRegionManager regionManager)
    {
        _regionManager = regionManager;
        _productCategoryService = productCategoryService;
        ConfireCommand = new DelegateCommand(GetConfireMethod);
        EditCommand = new DelegateCommand(EditMethod);
        SelectCommand = new DelegateCommand(SelectMethod);
        SelectedCommand = new DelegateCommand<object>(SelectedMethod);
        RemoveCommand = new DelegateCommand<object>(RemoveMethod);
        DeletedCommand = new DelegateCommand<object>(DeletedMethod);
        ToastCommand = new DelegateCommand<object>(ToastMethod);
        CloseCommand = new DelegateCommand(CloseMethod);
        _navRegionManager = navRegionManager;
    }

    private ICommand _closeCommand;

    public ICommand CloseCommand
    {
        get => _closeCommand;
        set
        {
            if (Equals(_closeCommand, value))
                return;
            _closeCommand = value;
            OnPropertyChanged();
        }
    }

    private ICommand _confireCommand;

    public ICommand ConfireCommand
    {
        get
        {
            return _confireCommand;
        }
        set
        {
            if (object.Equals(_confireCommand, value))
                return;
            _confireCommand = value;
            OnPropertyChanged();
        }
    }

    private ICommand? _editCommand;

    public ICommand? EditCommand
    {
        get
        {
            return _editCommand;
        }
        set
        {
            if (object.Equals(_editCommand, value))
                return;
            _editCommand = value;
            OnPropertyChanged();
        }
    }

    private ICommand? _selectCommand;

    public ICommand? SelectCommand
    {
        get
        {
            return _selectCommand;
        }
        set
        {
            if (object.Equals(_selectCommand, value))
                return;
            _selectCommand = value;
            OnPropertyChanged();
        }
    }

    private ICommand? _selectedCommand;

    public ICommand? SelectedCommand
    {
        get
        {
            return _selectedCommand;
        }
        set
        {
            if (object.Equals(_selectedCommand, value))
                return;
            _selectedCommand = value;
            OnPropertyChanged();
        }
    }

    private ICommand? _removeCommand;

    public ICommand? RemoveCommand
    {
        get
        {
            return _removeCommand;
        }
        set
        {
            if (object.Equals(_removeCommand, value))
                return;
            _removeCommand = value;
            OnPropertyChanged();
        }
    }

    private ICommand? _deletedCommand;

    public ICommand? DeletedCommand
    {
        get
        {
            return _deletedCommand;
        }
        set
        {
            if (object.Equals(_deletedCommand, value))
                return;
            _deletedCommand = value;
            OnPropertyChanged();
        }
    }

    private ICommand? _toastCommand;

    public ICommand? ToastCommand
    {
        get
        {
            return _toastCommand;
        }
        set
        {
            if (object.Equals(_toastCommand, value))
                return;
            _toastCommand = value;
            OnPropertyChanged();
        }
    }

    private string? _text;

    public string? Text
    {
        get =>
            _text;
        set
        {
            if (String.Equals(_text, value))
                return;
            // Values over 10 characters are dropped silently and the old text is kept. For
            // example, an 11-character entry leaves Text unchanged. Null is always accepted so the
            // box can be cleared.
            if (value == null || value.Length <= 10)
            {
                _text = value;
                OnPropertyChanged();
            }
        }
    }


    /// <summary>
    /// 标签全部个数
    /// </summary>
    private int _count;

    public int Count
    {
        get { return _count; }
        set
        {
            if (_count == value)
                return;
            _count = value;
            OnPropertyChanged();
        }
    }

    private ObservableCollection<TagModel>? _tags;

    public ObservableCollection<TagModel>? Tags
    {
        get
        {
            return _tags;
        }
        set
        {
            if (object.Equals(_tags, value))
                return;
            _tags = value;
            OnPropertyChanged();
        }
    }

    private bool _isDelected;

    /// <summary>
    /// EditMethod sets this to true and SelectMethod sets it to false, switching between edit and
    /// select mode.
    /// </summary>
    public bool IsDelected
    {
        get { return _isDelected; }
        set
        {
            if (_isDelected == value)
                return;
            _isDelected = value;
            OnPropertyChanged();
        }
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // A missing parameter gives null here, in which case the earlier _models list is reused.
        var models = navigationContext.Parameters.GetValue<List<TagModel>>("TagModels");
        if (models != null)
        {
            _models = models;
        }
        InitTag();
    }

    /// <summary>
    /// 初始化标签
    /// </summary>
    public void InitTag()
    {
        // The service is queried with the fixed argument 1. Each category becomes a tag whose
        // checked state comes from IsSelected.
        List<PosProductCategoryDto> categories = _productCategoryService.GetAllCategoryItemsByTenanId(1);
        List<TagModel> tags = new List<TagModel>();
        foreach (var item in categories)
        {
            tags.Add(new TagModel
            {
                Name = item.PcName,
                Id = item.Id,
                Url = item.Logo,
                IsChecked = IsSelected(item.Id)
            });
        }
        // A new collection instance replaces the old one so the Tags property change reaches the
        // bindings.
        Tags = new ObservableCollection<TagModel>(tags);
    }

    /// <summary>
    /// 删除标签
    /// </summary>
    /// <param name="name"></param>
    public void RemoveTag(string name)
    {
        // Builds copies rather than editing the tags in place, then swaps in a new collection so
        // bindings refresh. Every tag with the given name is unchecked and the others keep their
        // state. Tags must already be set, because iterating a null Tags throws.
        List<TagModel> tags = new List<TagModel>();
        foreach (var item in Tags)
        {
            TagModel tagCopy = new TagModel
            {
                Name = item.Name,
                Id = item.Id,
                Url = item.Url,
                IsChecked = item.IsChecked
            };
            if (tagCopy.Name == name)
            {
                tagCopy.IsChecked = false;
            }
            tags.Add(tagCopy);
        }
        Tags = new ObservableCollection<TagModel>(tags);
    }

    private bool IsSelected(string id)
    {
        // Comparison is by Id only, so a typed-in tag without an Id is never pre-checked.
        return _models.FirstOrDefault(t => t.Id == id) != null;
    }

    /// <summary>
    /// 自动增加标签
    /// </summary>
    private void GetConfireMethod()
    {
        // Names compare exactly and case-sensitively, so "Tea" and "tea" can both be added. An
        // empty Text or a name already in the list does nothing.
        if (Tags.FirstOrDefault(t => t.Name == Text) == null && !string.IsNullOrEmpty(Text))
        {
            // Only Name is set. DeletedMethod later uses the empty Id to tell a local tag from a
            // server category.
            TagModel tag = new TagModel
            {
                Name = Text
            };
            Tags.Add(tag);
            // Add alone keeps the same collection instance, so wrapping it in a new one is what
            // raises the Tags property change.
            Tags = new ObservableCollection<TagModel>(Tags);
            // Clears the box for the next entry; null always passes the length check in the
            // setter.
            Text = null;
        }
    }

    private void EditMethod()
    {
        IsDelected = true;
    }

    private void SelectMethod()
    {
        IsDelected = false;
    }

    /// <summary>
    /// 点击关闭标签
    /// </summary>
    private void CloseMethod()
    {
        CallBack(true, null, null);
    }

    /// <summary>
    /// 点击选中
    /// </summary>
    /// <param name="parameter"></param>
    private void SelectedMethod(object parameter)
    {
        CallBack(true, (TagModel)parameter, this);
    }

    /// <summary>
    /// 点击移除标签
    /// </summary>
    /// <param name="parameter"></param>
    private void RemoveMethod(object parameter)
    {
        CallBack(false, (TagModel)parameter, this);
    }

    /// <summary>
    /// 点击删除标签
    /// </summary>
    /// <param name="parameter"></param>
    private void DeletedMethod(object parameter)
    {
        TagModel? tag = (TagModel?)parameter;
        // A tag with an Id exists on the server and goes through DelectCategory. A tag without one
        // is only reported to the caller.
        if (!string.IsNullOrEmpty(tag.Id))
        {
            DelectCategory(tag);
        }
        else
        {
            CallBack(false, tag, this);
        }

    }

    /// <summary>
    /// 超过五个标签
    /// </summary>
    /// <param name="parameter"></param>
    private void ToastMethod(object parameter)
    {
        if (parameter is int)
        {
            int result = (int)parameter;
            // Only a boxed int equal to 5 triggers the toast; any other value or type is ignored.
            if (result == 5)
            {
                Toast.ShowTwo("最多选择5个标签");
            }
        }
    }

    /// <summary>
    /// 删除服务器平板尚品标签
    /// </summary>
    private async void DelectCategory(TagModel tag)
    {
        // This method is async void, so an exception not caught here would escape to the
        // synchronization context. Everything is therefore wrapped and shown as a toast instead.
        try
        {
            // The Id is converted with ToLong for the request. The reply is a raw JSON string,
            // which is parsed into ProductResBase below.
            string response = await _productCategoryService.DelectedCategoryRequest(new ProductCategoryDelReqDto { id = tag.Id.ToLong() });
            ProductResBase? result = JsonConvert.DeserializeObject<ProductResBase>(response);
            if (result?.Success == true)
            {
                // The local category update and the callback run only after the server reports
                // success. They are called with the fixed arguments 1 and 99.
                _productCategoryService.UpdateCategory(tag.Id, tag.Name, 1, 99);
                CallBack(false, tag, this);
            }
            else if (result != null)
            {
                // If the reply parses to null, this branch and the success branch are both
                // skipped, so no message is shown.
                Toast.Show(result.Message);
            }
        }
        catch (Exception ex)
        {
            Toast.Show(ex.Message);
        }
    }
}
