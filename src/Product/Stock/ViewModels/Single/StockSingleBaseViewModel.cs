/*
 * Base view model for the single-product stock panels: it shows a product's picture and stock
 * count, reads a weight from the electronic scale and manages the operation reason combo box. The
 * constructor starts a background fetch of the reason types for the business type the derived
 * class returns. It fetches once more when the app comes back online with an empty list. Picking
 * an item that BusinessHelper.OrtherType marks as 'other' opens a reason dialog in the MaskHost
 * region, which answers through TypeSelectCallBack and fills ortherReson. Derived classes supply
 * GetBussnissType and receive weights through GetWeightBack, and Init loads each new product.
 */
using Cashier.Common.Event;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Infrastructure.DTO.Product;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Infrastructure.Enums;
using Product.Model;
using Product.Model.Response;
using Product.Model.Stock;
using Product.Stock.Business;
using Product.Stock.ViewModels.Common;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Product.Stock.ViewModels.Single
{
    /// <summary>
    /// 出入库ViewModel 基类
    /// </summary>
    public abstract class StockSingleBaseViewModel : BindableBase
    {
        #region 字段

        protected readonly INavRegionManager _navRegionManager;
        protected readonly IProductStockService _productStockService;
        protected readonly IProductStockList _productStockList;
        protected readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Reason text typed in the 'other' dialog; while it is null or empty, choosing an 'other'
        /// item is rolled back. Init does not clear it, so it carries over between products.
        /// </summary>
        protected string ortherReson;
        /// <summary>
        /// Price flag from the last Init, kept for derived classes.
        /// </summary>
        protected bool _isLastPrice;

        #endregion 字段

        #region 绑定属性

        /// <summary>
        /// 获取重量的Command
        /// </summary>
        private ICommand pk;

        public ICommand GetWeighCommand
        {
            get => pk;
            private set
            {
                if (Equals(pk, value))
                {
                    return;
                }

                pk = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for ImageUrl; it starts at a packaged resource image until Init builds a
        /// URL from the product's cover image.
        /// </summary>
        private string pn = "pack://application:,,,/Cashier;component/Images/Goods/pIcon.png";

        /// <summary>
        /// 入库操作原因
        /// InvOperateDictResultModel
        /// </summary>
        private ObservableCollection<ComboxItemModel> pl;

        public ObservableCollection<ComboxItemModel> InTypeList
        {
            get => pl;
            set
            {
                if (Equals(pl, value))
                {
                    return;
                }

                pl = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 选择类型
        /// </summary>
        private ComboxItemModel _selectedItem;

        /// <summary>
        /// The setter passes both the new and the previous item to InTypeSelectChanged before
        /// storing, so the previous item is still known when a rollback is queued.
        /// </summary>
        public ComboxItemModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (Equals(_selectedItem, value))
                {
                    return;
                }

                //选择为其他操作的时候弹出原因弹窗
                InTypeSelectChanged(value, _selectedItem);

                SetProperty(ref _selectedItem, value);
            }
        }

        /// <summary>
        /// 商品信息
        /// </summary>
        private ProductStockExtendDto pm;

        public ProductStockExtendDto StockInfo
        {
            get => pm;
            set
            {
                if (Equals(pm, value))
                {
                    return;
                }

                pm = value;
                OnPropertyChanged();
            }
        }

        public string ImageUrl
        {
            get => pn;
            set
            {
                if (string.Equals(pn, value, StringComparison.Ordinal))
                {
                    return;
                }

                pn = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 库存数量
        /// </summary>
        private string po;

        public string InvNum
        {
            get => po;
            set
            {
                if (string.Equals(po, value, StringComparison.Ordinal))
                {
                    return;
                }

                po = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否称重商品
        /// </summary>
        private bool pp;

        public bool IsWeigh
        {
            get => pp;
            set
            {
                if (pp == value)
                {
                    return;
                }

                pp = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否允许小数
        /// </summary>
        private bool pq;

        public bool IsDecimal
        {
            get => pq;
            set
            {
                if (pq == value)
                {
                    return;
                }

                pq = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 默认图是否显示
        /// </summary>
        private Visibility pr;

        /// <summary>
        /// Visible only after Init has received a null product; a non-null product collapses it and
        /// shows ImageUrl instead.
        /// </summary>
        public Visibility DefultImgVisibility
        {
            get => pr;
            set
            {
                if (pr == value)
                {
                    return;
                }

                pr = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 复制Command
        /// </summary>
        private ICommand ps;

        public ICommand CopyBarCodeCommand
        {
            get => ps;
            set
            {
                if (Equals(ps, value))
                {
                    return;
                }

                ps = value;
                OnPropertyChanged();
            }
        }

        #endregion 绑定属性

        #region 命令

        /// <summary>
        /// 获取重量命令事件
        /// </summary>
        private async void GetWeighMethod()
        {
            // Only products whose weight way is Weight can be weighed; for all others the command
            // does nothing.
            if (!IsWeigh)
            {
                return;
            }

            try
            {
                // A null reading and any thrown exception both report that the scale is not
                // started; a reading that is not stable asks for the item to be placed again.
                var weightData = await HardwareDevice.EleScale.ScaleManager.Instance.GetWeightAsync();
                if (weightData == null)
                {
                    Toast.Show("电子秤未启动");
                    return;
                }

                if (weightData.Status != HardwareDevice.Enums.WeightStatusNew.Stable)
                {
                    Toast.Show("未检测到重量，请重新放置商品");
                    return;
                }

                // N3 gives three decimals with the current culture's group separator, so 1234.5
                // becomes "1,234.500" under en-US; GetWeightBack receives this text.
                GetWeightBack(weightData.NetWeight.ToString("N3"));
            }
            catch (Exception)
            {
                Toast.Show("电子秤未启动");
            }
        }

        #endregion 命令

        #region 初化和参数

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="productStockService"></param>
        /// <param name="navRegionManager"></param>
        /// <param name="productStockList"></param>
        public StockSingleBaseViewModel(IEventAggregator eventAggregator, IProductStockService productStockService, INavRegionManager navRegionManager, IProductStockList productStockList)
        {
            _eventAggregator = eventAggregator;
            _navRegionManager = navRegionManager;
            _productStockList = productStockList;
            _productStockService = productStockService;
            // The subscription lets OfflineChange retry the reason list fetch after the connection
            // returns.
            _eventAggregator.GetEvent<OfflineChangeEvent>().Subscribe(OfflineChange);
            GetWeighCommand = new DelegateCommand(GetWeighMethod);
            // FillComBox calls GetBussnissType from a thread-pool task that may start before a
            // derived constructor body has run.
            FillComBox();
        }

        #endregion 初化和参数

        /// <summary>
        /// 网络切回的时候如果类型获取成功则不管
        /// 如果没有成功则尝试加载一次
        /// </summary>
        /// <param name="isOffline"></param>
        private void OfflineChange(bool isOffline)
        {
            if (isOffline)
            {
                return;
            }

            // A null or empty list means the earlier fetch returned nothing or failed, so one more
            // fetch is tried; a filled list is left alone.
            if (InTypeList?.Any() ?? false)
            {
                return;
            }

            FillComBox();
        }

        /// <summary>
        /// 获取出入操作类型
        /// </summary>
        /// <returns></returns>
        public abstract WarehouseBussnissType GetBussnissType();

        /// <summary>
        /// 其他类型选择检测
        /// </summary>
        /// <returns></returns>
        public bool OrtherViewCheck()
        {
            // With nothing selected this returns true without opening anything; an 'other'
            // selection opens the reason dialog and returns true; any other selection returns
            // false.
            if (SelectedItem == null)
            {
                return true;
            }

            if (BusinessHelper.OrtherType(SelectedItem.Id))
            {
                ShowOrtherView();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 类型选择改变
        /// </summary>
        /// <param name="newComboxItem"></param>
        /// <param name="oldComboxItem"></param>
        private void InTypeSelectChanged(ComboxItemModel newComboxItem, ComboxItemModel oldComboxItem)
        {
            if (newComboxItem == null)
            {
                return;
            }

            // Choosing an 'other' item always opens the dialog; when no reason has been given yet,
            // the combo box is also rolled back to the previous item so it stays off 'other' until
            // the dialog returns a reason.
            if (BusinessHelper.OrtherType(newComboxItem.Id))
            {
                //弹出原因窗口
                if (string.IsNullOrEmpty(ortherReson))
                {
                    //需要回退选项到前一个
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                    {
                        // ContextIdle lets the current selection and its binding update finish
                        // before the rollback, and the 5 ms wait briefly blocks the UI thread
                        // first. The rollback assigns through the setter, so InTypeSelectChanged
                        // runs again with the previous item as the new one.
                        Task.Delay(5).Wait();
                        //回退选项
                        SelectedItem = oldComboxItem;
                    }));
                }

                ShowOrtherView();
            }
        }

        /// <summary>
        /// 弹出其他原因界面
        /// </summary>
        private void ShowOrtherView()
        {
            var bussnissType = GetBussnissType();

            NavigationParameters navPara = new NavigationParameters();

            TypeSelectedPara para = new TypeSelectedPara();
            // The dialog gets a copy of the list and the current reason, so an earlier reason is
            // shown for editing.
            para.Items = InTypeList.ToList();
            para.Reason = ortherReson;

            // Only the four stock business types set a title and placeholder; any other type
            // leaves them unset.
            switch (bussnissType)
            {
                case WarehouseBussnissType.StorageProductStock:
                    para.Placeholder = Strings.TypeSelectTip5;
                    para.Title = Strings.TypeSelectTip6;
                    break;

                case WarehouseBussnissType.FenverelStoreAdjustIn:
                    para.Placeholder = Strings.TypeSelectTip7;
                    para.Title = Strings.TypeSelectTip8;
                    break;

                case WarehouseBussnissType.StorageDisProductStock:
                    para.Placeholder = Strings.TypeSelectTip1;
                    para.Title = Strings.TypeSelectTip2;
                    break;

                case WarehouseBussnissType.FenverelStoreAdjustOut:
                    para.Placeholder = Strings.TypeSelectTip3;
                    para.Title = Strings.TypeSelectTip4;
                    break;
            }

            navPara.Add("para", para);

            // CallBack is set through the type name, so it is shared: the view model that opened
            // the dialog last receives the choice.
            TypeSelectedViewModel.CallBack = TypeSelectCallBack;

            // Opens TypeSelectedView in the MaskHost region, with the parameters stored under the
            // key "para".
            _navRegionManager.NavProductRegion("MaskHost", "", "TypeSelectedView", "", "", navPara);
        }

        /// <summary>
        /// 原因选择回调
        /// </summary>
        /// <param name="comboxItem"></param>
        /// <param name="reason"></param>
        private void TypeSelectCallBack(ComboxItemModel comboxItem, string reason)
        {
            // An 'other' choice is only taken together with a reason; a plain choice goes through
            // the SelectedItem setter, and so through InTypeSelectChanged, which does nothing for
            // items that are not 'other'.
            if (BusinessHelper.OrtherType(comboxItem.Id))
            {
                // The reason is stored before reselecting. The item is stored on the field
                // directly, so the setter does not open the reason dialog again. The match is
                // taken from InTypeList so the combo box gets one of its own items; no match
                // gives null.
                ortherReson = reason;

                //下拉重新选中赋值
                SetProperty(ref _selectedItem, InTypeList.Where(x => x.Id == comboxItem.Id).FirstOrDefault(), nameof(SelectedItem));
            }
            else
            {
                SelectedItem = comboxItem;
            }
        }

        /// <summary>
        /// 填充下拉列表
        /// </summary>
        private void FillComBox()
        {
            // A fresh empty collection is bound at once and filled later. The fetch runs on a
            // thread-pool task whose exceptions are not observed, so a failure leaves the list
            // empty.
            InTypeList = new ObservableCollection<ComboxItemModel>();

            _ = Task.Run(async () =>
            {
                var bType = GetBussnissType();

                var list = await GetStockType(bType);

                // A null or empty result adds nothing and keeps the previous selection.
                if (list.IsNotNullAndEmpty())
                {
                    // Items are added and the first one selected on the UI thread. That selection
                    // goes through the setter, so a first item of 'other' type opens the reason
                    // dialog right after loading.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        foreach (var item in list)
                        {
                            // Id is OperateType when that is non-empty, otherwise BusinessType as
                            // text, or null when both are missing; Name is looked up as a
                            // localized string by OperateName.
                            InTypeList.Add(new ComboxItemModel
                            {
                                Id = !string.IsNullOrEmpty(item.OperateType) ? item.OperateType : item.BusinessType?.ToString(),
                                Name = LocalizationHelper.GetString(item.OperateName)
                            });
                        }

                        //默认选中第一个
                        SelectedItem = InTypeList[0];
                    });
                }
            });
        }

        /// <summary>
        /// 使用数据初始化
        /// </summary>
        /// <param name="product"></param>
        /// <param name="isLastPrice"></param>
        public virtual void Init(ProductStockExtendDto product, bool isLastPrice)
        {
            _isLastPrice = isLastPrice;

            StockInfo = product;

            // A null product only shows the default image; ImageUrl, InvNum, IsWeigh and IsDecimal
            // keep their previous values.
            if (product == null)
            {
                DefultImgVisibility = Visibility.Visible;
            }
            else
            {
                DefultImgVisibility = Visibility.Collapsed;

                ImageUrl = ResourceUtil.BuildOssmapImageUrl(product.CoverImageAddress, true);

                // Any positive weight way allows decimals and shows up to three of them, so
                // 1.23456 becomes "1.235" and 3 becomes "3". Otherwise the count is rounded to a
                // whole number, so 2.6 shows as "3".
                if (StockInfo.WeightWay > 0)
                {
                    IsDecimal = true;
                    InvNum = product.invQuantity.ToString("0.###");
                }
                else
                {
                    IsDecimal = false;
                    InvNum = product.invQuantity.ToString("0");
                }

                // Only the Weight way enables the scale, so IsDecimal can be true while IsWeigh is
                // false for other positive weight ways.
                IsWeigh = StockInfo.WeightWay == global::Infrastructure.Enums.ProductWeightWay.Weight;
            }
        }

        /// <summary>
        /// 获取重量回填到界面上
        /// </summary>
        public abstract void GetWeightBack(string str);

        /// <summary>
        /// 获取出入库操作类型
        /// </summary>
        protected async Task<List<InvOperateDictResultModel>> GetStockType(Product.Infrastructure.Enums.WarehouseBussnissType bType)
        {
            // Passes the call straight to the stock service; FillComBox calls it from a
            // thread-pool task.
            return await _productStockService.GetStockType(bType);
        }
    }
}
