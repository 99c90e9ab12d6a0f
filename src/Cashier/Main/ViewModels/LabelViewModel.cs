/*
 * Drives the category ("label") sort screen. On each navigation to the view it loads every
 * category for tenant 1 from the local category service, orders them by ShowNumber and wraps them
 * as ClassicalInfo rows with their child categories. The top, move-up and move-down commands
 * change the order in memory. Save sends the order to the remote category service and, when that
 * succeeds, writes it to the local store and publishes RefreshProductEvent so other views reload
 * products. It also picks a help image that matches the current UI culture.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Model;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;
using Prism.Commands;
using Cashier.Common.Toast;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Main.Models;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using WPFLocalizeExtension.Engine;
using Mapster;
using Cashier.Infrastructure.Http.Request;
using Toast = Cashier.UIPro.Prompt.Toast;

namespace Cashier.Main.ViewModels
{
    public class LabelViewModel : MiveDorViewModelBase, INavigationAware
    {
        /// <summary>
        /// Bound to the empty-state placeholder. It is set to Visible only when OnNavigatedTo finds
        /// no categories.
        /// </summary>
        public Visibility IsNullVisiable
        {
            get => _IsNullVisiable;
            set
            {
                if (_IsNullVisiable == value) return;
                _IsNullVisiable = value;
                OnPropertyChanged(nameof(IsNullVisiable));
            }
        }
        private Visibility _IsNullVisiable = Visibility.Collapsed;

        readonly IRegionManager _regionManager;
        readonly IContainerProvider _containerProvider;

        private readonly global::Infrastructure.Product.IProductCategoryService _iProductCategoryService;
        private readonly ICategoryService _categoryService;
        private readonly NavManager _navManager;

        /// <summary>
        /// Holds the flat category list from the last Init call, sorted by ShowNumber. It is used
        /// there to look up each category's children.
        /// </summary>
        List<ProductCategory> allCategory;

        /// <summary>
        /// 绑定分类-流行菜品-推荐菜品
        /// </summary>
        private List<ClassicalInfo> _ClassicalInfos;
        public List<ClassicalInfo> ClassicalInfos
        {
            get => _ClassicalInfos;
            set
            {
                if (Equals(_ClassicalInfos, value)) return;
                _ClassicalInfos = value;
                OnPropertyChanged(nameof(ClassicalInfos));
            }
        }
        /// <summary>
        /// Set once in the constructor to ReturnAction, so the bound view can trigger renavigation
        /// to this screen.
        /// </summary>
        private Action _Action;
        public Action Action
        {
            get => _Action;
            set
            {
                if (Equals(_Action, value)) return;
                _Action = value;
                OnPropertyChanged(nameof(Action));
            }
        }

        private BitmapImage _labelImage;
        public BitmapImage LabelImage
        {
            get { return _labelImage; }
            set
            {
                if (Equals(_labelImage, value)) return;
                // Equals is checked before SetProperty, so assigning the same image instance
                // raises no change notification.
                SetProperty(ref _labelImage, value);
            }
        }

        #region 构造
        /// <summary>
        /// 标签设置
        /// </summary>
        public LabelViewModel(IContainerProvider containerProvider, IRegionManager regionManager, NavManager navManager,
            global::Infrastructure.Product.IProductCategoryService productCategoryService, ICategoryService categoryService)
            : base(null)
        {
            _containerProvider = containerProvider;
            _regionManager = regionManager;

            _navManager = navManager;
            Action = () =>
            {
                ReturnAction();
            };
            _iProductCategoryService = productCategoryService;
            _categoryService = categoryService;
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
            // The list and the placeholder visibility are rebuilt on every navigation. Unsaved
            // reordering from an earlier visit is therefore discarded.
            ClassicalInfos = new List<ClassicalInfo>(Init());
            if (ClassicalInfos.Count == 0)
            {
                IsNullVisiable = Visibility.Visible;
            }
            else
            {
                IsNullVisiable = Visibility.Collapsed;
            }

            // 加载标签图片
            LoadLabelImage();

            // The commands are created here rather than in the constructor. They stay null until
            // the first navigation and are replaced with new instances on each later one.
            InitCommand();

        }

        /// <summary>
        /// 加载标签设置图片（根据当前语言）
        /// </summary>
        private void LoadLabelImage()
        {
            // 获取当前语言
            string currentCulture = WPFLocalizeExtension.Engine.LocalizeDictionary.CurrentCulture.Name;

            // 根据语言映射图片名称
            string imageName = GetLabelImageName(currentCulture);

            // Only the culture-specific image is attempted first. If building the BitmapImage from
            // the pack URI throws, the error is written to the console and the default label.png
            // is loaded instead.
            try
            {
                // 尝试加载对应语言的图片
                string imagePath = $"pack://application:,,,/Cashier;component/Images/Setting/{imageName}";
                LabelImage = new BitmapImage(new Uri(imagePath));
            }
            catch (Exception ex)
            {
                // 如果加载失败，使用默认图片
                System.Console.WriteLine($"Failed to load label image for culture {currentCulture}: {ex.Message}");
                string defaultImagePath = "pack://application:,,,/Cashier;component/Images/Setting/label.png";
                LabelImage = new BitmapImage(new Uri(defaultImagePath));
            }
        }

        /// <summary>
        /// 根据语言获取对应的图片名称
        /// </summary>
        /// <param name="cultureName">语言文化代码</param>
        /// <returns>图片文件名</returns>
        private string GetLabelImageName(string cultureName)
        {
            // Matching uses the exact culture name. For example, "en-US" does not match "en" and
            // falls to the default case. That returns the same file as zh-CN.
            switch (cultureName)
            {
                case "zh-CN":
                    return "label.png";              // 简体中文
                case "zh-HK":
                    return "label_zh-HK.png";        // 繁體中文
                case "en":
                    return "label_en.png";           // 英文
                case "ms-MY":
                    return "label_ms-MY.png";        // 马来西亚马来语
                case "id":
                    return "label_id.png";           // 印尼语
                default:
                    return "label.png";              // 默认使用中文图片
            }
        }

        private DelegateCommand<object> _TopCommand;
        public DelegateCommand<object> TopCommand
        {
            get => _TopCommand;
            set
            {
                if (Equals(_TopCommand, value)) return;
                _TopCommand = value;
                OnPropertyChanged(nameof(TopCommand));
            }
        }

        private DelegateCommand<object> _moveUpCommand;
        public DelegateCommand<object> MoveUpCommand
        {
            get => _moveUpCommand;
            set
            {
                if (Equals(_moveUpCommand, value)) return;
                _moveUpCommand = value;
                OnPropertyChanged(nameof(MoveUpCommand));
            }
        }

        private DelegateCommand<object> _moveDownCommand;
        public DelegateCommand<object> MoveDownCommand
        {
            get => _moveDownCommand;
            set
            {
                if (Equals(_moveDownCommand, value)) return;
                _moveDownCommand = value;
                OnPropertyChanged(nameof(MoveDownCommand));
            }
        }

        private DelegateCommand _saveCommand;
        public DelegateCommand SaveCommand
        {
            get => _saveCommand;
            set
            {
                if (Equals(_saveCommand, value)) return;
                _saveCommand = value;
                OnPropertyChanged(nameof(SaveCommand));
            }
        }
        public void InitCommand()
        {
            TopCommand = new DelegateCommand<object>(TopMethod);
            MoveUpCommand = new DelegateCommand<object>(MoveUpMethod);
            MoveDownCommand = new DelegateCommand<object>(MoveDownMethod);
            SaveCommand = new DelegateCommand(SaveMethod);
        }

        private void MoveDownMethod(object obj)
        {
            // Every move command removes the row and reinserts it in the same list instance. It
            // then assigns a copy, because the setter ignores an assignment of the same reference
            // and the view would not refresh. The index is taken before removal, so inserting at
            // index + 1 places the row one slot later. For example, B in [A,B,C] is at 1, the list
            // becomes [A,C], and the insert at 2 gives [A,C,B].
            var classicalInfo = (ClassicalInfo)obj;
            var index = ClassicalInfos.IndexOf(classicalInfo);
            ClassicalInfos.Remove(classicalInfo);
            ClassicalInfos.Insert(index + 1, classicalInfo);
            ClassicalInfos = new List<ClassicalInfo>(ClassicalInfos);
        }

        private void MoveUpMethod(object obj)
        {
            // Inserting at index − 1 after removal moves the row one slot earlier. For example, C
            // in [A,B,C] is at 2, giving [A,C,B].
            var classicalInfo = (ClassicalInfo)obj;
            var index = ClassicalInfos.IndexOf(classicalInfo);
            ClassicalInfos.Remove(classicalInfo);
            ClassicalInfos.Insert(index - 1, classicalInfo);
            ClassicalInfos = new List<ClassicalInfo>(ClassicalInfos);
        }

        private void TopMethod(object obj)
        {
            // Moves the row to position 0, whatever its current place. The copy is then assigned
            // so the binding refreshes.
            var classicalInfo = (ClassicalInfo)obj;
            ClassicalInfos.Remove(classicalInfo);
            ClassicalInfos.Insert(0, classicalInfo);
            ClassicalInfos = new List<ClassicalInfo>(ClassicalInfos);
        }

        /// <summary>
        /// Runs as async void, so any exception from SaveCategory, including a failed long.Parse,
        /// is caught here and shown as a toast. The finally block closes the loading overlay on
        /// every path.
        /// </summary>
        private async void SaveMethod()
        {
            LoadingWindowHelper.ShowLoading("正在保存");
            try
            {
                await SaveCategory();
            }
            catch (Exception ex)
            {
                Toast.Show(ex.Message, IconTypeEnum.Info);
            }
            finally
            {
                // 关闭加载动画
                LoadingWindowHelper.CloseLoading();
            }
        }
        private async Task SaveCategory()
        {
            // An empty list sends no request, and the user gets no feedback.
            if (ClassicalInfos.Count == 0)
            {
                return;
            }
            ProductCategorySortReq req = new();
            req.Level = new();
            int i = 0;
            // ShowNumber becomes the row's current position, so three rows are sent as 0, 1 and 2
            // no matter what their old numbers were. A null IsShow maps to DataStatus 0, like
            // false. Each Id must parse as a long.
            foreach (var item in ClassicalInfos)
            {
                req.Level.Add(new ProductCategorySortBean
                {
                    DataStatus = item.IsShow == true ? 1 : 0,
                    Id = long.Parse(item.Id),
                    ShowNumber = i,
                    Logo = item.Logo,
                });
                i++;
            }
            var result = await this._categoryService.SortCategory(req);
            // The local store is only updated after the remote sort succeeds, so both stay in
            // step. RefreshProductEvent carries a fixed text payload.
            if (result.Success)
            {
                var data = req.Level.Adapt<List<global::Infrastructure.DTO.Category.ProductCategorySortDto>>();
                this._iProductCategoryService.UpdateSort(data);
                var eventAggregator = _containerProvider.Resolve<IEventAggregator>();
                eventAggregator.GetEvent<RefreshProductEvent>().Publish("标签保存");
                Toast.Show("保存成功", IconTypeEnum.Info);
            }
            else
            {
                // Falls back to ReturnMsg when Message is null.
                Toast.Show(result.Message ?? result.ReturnMsg, IconTypeEnum.Info);
            }
        }

        #endregion
        private List<ClassicalInfo> Init()
        {
            // The service query uses tenant id 1. The results are sorted ascending by ShowNumber,
            // which sets the initial row order.
            allCategory = _iProductCategoryService.GetAllCategoryItemsByTenanId(1).Adapt<List<ProductCategory>>();
            allCategory.Sort((x, y) => x.ShowNumber.CompareTo(y.ShowNumber));
            var data = new List<ClassicalInfo>();
            foreach (var item in allCategory)
            {
                 var  classicalInfo = new ClassicalInfo
                {
                    Childrens = new ObservableCollection<ChildrenInfo>(),
                    Id = item.Id,
                    IsShow = item.DataStatus == 1 ? true : false,
                    IsDefault = item.BuiltIn == 1 ? true : false,
                    Logo = item.Logo,
                    Name = item.PcName,
                    ShowNumber = item.ShowNumber,
                    PcNo=item.PcNo
                };
                // Every category in allCategory becomes a row, whatever its own ParentId. Its
                // Childrens are the categories whose ParentId equals its parsed Id. This requires
                // each Id to parse as a long, or a FormatException is thrown.
                var children = allCategory.Where(t => t.ParentId == long.Parse(item.Id));
                if (children.Count() > 0)
                {
                    foreach (var subItem in children)
                    {
                        classicalInfo.Childrens.Add(new ChildrenInfo
                        {
                            Id = subItem.Id,
                            IsShow = subItem.DataStatus == 1 ? true : false,
                            Name = subItem.PcName,
                            PcNo=subItem.PcNo,
                            ShowNumber = subItem.ShowNumber,
                        });
                    }
                }
                else
                {
                    // IsType is set to false only when a category has no children. Otherwise it
                    // keeps whatever default ClassicalInfo gives it.
                    classicalInfo.IsType = false;
                }
                data.Add(classicalInfo);
            }
            return data;
        }
        /// <summary>
        /// Renavigates to this screen by loading SecondView into MainSecondRegion and LabelView
        /// into MainSecondWorkRegion. Both receive the same Title parameter, which raises
        /// OnNavigatedTo again and reloads the list.
        /// </summary>
        private void ReturnAction()
        {
            var para = new NavigationParameters();
            para.Add("Title", "标签管理");
            _navManager.RequestNavigate<SecondView>("MainSecondRegion", para);
            _navManager.RequestNavigate<LabelView>("MainSecondWorkRegion", para);
        }

    }
}
