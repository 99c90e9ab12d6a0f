/*
 * Shows the list of pack relations (a master product spec paired with a slave spec) and lets the
 * user page through it, select rows, delete one or many, open the pack, unpack or edit screens,
 * and turn the automatic-unpack switch on or off. Data comes from IProductPackService: LoadPack
 * replaces the whole list, NextPage appends to it, and the delete paths change both the server and
 * the local list. The _init flag is set for the length of OnNavigatedTo, so restoring the switch
 * from the cache makes no server call and NextPage does nothing while the first load runs. Each
 * change to the list publishes the new row count through RefrashPackCountEvent, and a
 * RefreshPackListEvent from elsewhere triggers a full reload.
 */
using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Global;
using Cashier.Common.Model.Inventory;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Product.Controls.Controls;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Infrastructure.Utils;
using Product.Model;
using Product.Model.Pack;
using Product.Model.Request.PackReq;
using Product.Model.Response;
using Product.Service;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Product.Data.Helper;

namespace Product.Main.ViewModel.Pack
{
    public class ProductPackListViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly INavRegionManager _navRegionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IProductPackService _productPackService;
        private readonly DictionaryService _dictionaryService;


        /// <summary>
        /// The commands are created once here. The subscription means any publisher of
        /// RefreshPackListEvent can force this list to reload from its first page.
        /// </summary>
        public ProductPackListViewModel(INavRegionManager navRegionManager, IEventAggregator eventAggregator, IProductPackService productPackService, DictionaryService dictionaryService)
        {
            _navRegionManager = navRegionManager;
            _eventAggregator = eventAggregator;
            _productPackService = productPackService;
            _dictionaryService = dictionaryService;
            UnpackCommand = new DelegateCommand<PackProductInfo>(OnUnpack);
            PackCommand = new DelegateCommand<PackProductInfo>(OnPack);
            EditCommand = new DelegateCommand<PackProductInfo>(OnEdit);
            DeleteCommand = new DelegateCommand<PackProductInfo>(OnDelete);
            IsCheckCommand = new DelegateCommand<PackProductInfo>(OnIsCheck);
            BatchDeleteCommand = new DelegateCommand(BatchDelete);
            _eventAggregator.GetEvent<RefreshPackListEvent>().Subscribe(RefrashPackProduct);
        }


        /// <summary>
        /// True only while OnNavigatedTo is running. The IsAutoUnPack setter and NextPage both
        /// check it.
        /// </summary>
        private bool _init;



        /// <summary>
        /// Rows requested by each NextPage call. The first load asks for 100 times this many rows
        /// in a single request.
        /// </summary>
        private int pageSize = 4;
        private int pageNum = 1;

        /// <summary>
        /// 最后一页
        /// </summary>
        private bool IsLastPage;

        /// <summary>
        /// 是否正在查询
        /// </summary>
        private bool IsQuary;


        private ObservableCollection<PackProductInfo> productSource;

        public ObservableCollection<PackProductInfo> ProductSource
        {
            get => productSource;
            set
            {
                if (Equals(productSource, value)) return;
                productSource = value;
                OnPropertyChanged(nameof(ProductSource));
            }
        }

        /// <summary>
        /// 箱单关系开关是否启用
        /// </summary>
        private bool _isAutoUnPack;

        public bool IsAutoUnPack
        {
            get { return _isAutoUnPack; }
            set
            {
                if (_isAutoUnPack == value) return;

                // The value is stored before the online check, so the switch shows the new state
                // at once even when the change is then refused.
                SetProperty(ref _isAutoUnPack, value);

                // During OnNavigatedTo the value is only restored from Global.InventoryCache, so
                // it is not sent back to the server.
                if (!_init)
                {
                    if (!OnlineValidUtil.RequireOnline())
                    {
                        // modifyIsAutoUnPack is true only while the switch is being flipped back
                        // below. That reentrant set therefore does not schedule another flip back.
                        if (!modifyIsAutoUnPack)
                        {
                            // When offline, the stored value is flipped back to its previous state
                            // after a 20 ms delay, on the UI thread.
                            Task.Run(async () =>
                            {
                                await Task.Delay(20);
                                InvocationHelper.DispatchInUiThread(() =>
                                {
                                    modifyIsAutoUnPack = true;
                                    IsAutoUnPack = !_isAutoUnPack;
                                    modifyIsAutoUnPack = false;
                                });
                            });
                        }
                        return;
                    }
                    // Reached only when online and not initialising. The request is sent without
                    // waiting for it to finish.
                    UpdateAutoPackSwitch(value);
                }
            }
        }


        /// <summary>
        /// 标记箱单关系开关控件是否正在主动触发修改状态
        /// </summary>
        private bool modifyIsAutoUnPack;


        /// <summary>
        /// 全选
        /// </summary>
        private bool isSelectedAll;

        public bool IsSelectedAll
        {
            get => isSelectedAll;
            set
            {
                if (isSelectedAll == value) return;
                SetProperty(ref isSelectedAll, value);
                SelectedAll(value);
            }
        }

        /// <summary>
        /// 已选产品数据
        /// </summary>
        private List<PackProductInfo> selectedSource = new List<PackProductInfo>();

        public List<PackProductInfo> SelectedSource
        {
            get => selectedSource;
            set
            {
                if (Equals(selectedSource, value)) return;
                selectedSource = value;
                OnPropertyChanged(nameof(SelectedSource));
            }
        }

        /// <summary>
        /// 选中的商品数量
        /// </summary>
        private int selectedCount;

        public int SelectedCount
        {
            get { return selectedCount; }
            set
            {
                if (selectedCount == value) return;
                selectedCount = value;
                OnPropertyChanged(nameof(SelectedCount));
            }
        }


        public DelegateCommand<PackProductInfo> UnpackCommand { get; }
        public DelegateCommand<PackProductInfo> PackCommand { get; }
        public DelegateCommand<PackProductInfo> EditCommand { get; }
        public DelegateCommand<PackProductInfo> DeleteCommand { get; }

        private DelegateCommand<PackProductInfo> isCheckCommand;
        public DelegateCommand<PackProductInfo> IsCheckCommand
        {
            get { return isCheckCommand; }
            set
            {
                if (Equals(isCheckCommand, value)) return;
                isCheckCommand = value;
                OnPropertyChanged(nameof(IsCheckCommand));
            }
        }


        private DelegateCommand batchDeleteCommand;
        public DelegateCommand BatchDeleteCommand
        {
            get { return batchDeleteCommand; }
            set
            {
                if (Equals(batchDeleteCommand, value)) return;
                batchDeleteCommand = value;
                OnPropertyChanged(nameof(BatchDeleteCommand));
            }
        }

        /// <summary>
        /// Replaces ProductSource with a fresh first batch and clears all selection. IsLastPage is
        /// not touched here; RefrashPackProduct resets it before calling this method.
        /// </summary>
        private async Task LoadPack()
        {
            try
            {
                // Starts from page 1 on every reload, even after earlier NextPage calls have moved
                // pageNum forward.
                pageNum = 1;

                LoadingWindowHelper.ShowLoading("数据加载中...");
                // With pageSize 4, this asks for 400 rows on page 1. The returned state is not
                // checked; only data is used.
                var (state, data) = await _productPackService.GetProductPack(pageSize * 100, pageNum);
                // Those rows are pages 1 to 100 of pageSize, so NextPage goes on from page 101.
                pageNum = 100;
                // Image paths are turned into full URLs, and SlaveIsWeightWay is set from whether
                // the slave's sale attribute is Bulk.
                data?.ForEach(x =>
                {
                    x.MasterGoodsImage = ResourceUtil.BuildOssmapImageUrl(x.MasterGoodsImage);
                    x.SlaveGoodsImage = ResourceUtil.BuildOssmapImageUrl(x.SlaveGoodsImage);
                    x.SlaveIsWeightWay = x.SlaveWeightWay == (int)SaleAttribute.Bulk;
                });
                // A failed request gives null data, which shows as an empty list.
                ProductSource = new ObservableCollection<PackProductInfo>(data ?? new List<PackProductInfo>());

                _eventAggregator.GetEvent<RefrashPackCountEvent>().Publish(ProductSource.Count);
                // SelectedAll(false) runs directly because the IsSelectedAll setter below calls it
                // only when the flag actually changes. SelectedSource is cleared inside the loop,
                // so it is cleared only when ProductSource has at least one row.
                SelectedAll(false);
                IsSelectedAll = false;
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// Called by the view to load more rows. It does nothing when the last page has been
        /// reached, when a request is already running (IsQuary), when the list is empty, or while
        /// the initial load is in progress.
        /// </summary>
        public async void NextPage()
        {
            if (IsLastPage || IsQuary || ProductSource == null || ProductSource.Count == 0) return;

            if (!_init)
            {
                IsQuary = true;
                // After LoadPack sets pageNum to 100, the first call here asks for page 101 with 4
                // rows per page, which are rows 401 to 404.
                pageNum++;
                var (state, data) = await _productPackService.GetProductPack(pageSize, pageNum);
                data?.ForEach(x =>
                {
                    x.MasterGoodsImage = ResourceUtil.BuildOssmapImageUrl(x.MasterGoodsImage);
                    x.SlaveGoodsImage = ResourceUtil.BuildOssmapImageUrl(x.SlaveGoodsImage);
                    x.SlaveIsWeightWay = x.SlaveWeightWay == (int)SaleAttribute.Bulk;
                });
                ProductSource.AddRange(data ?? new List<PackProductInfo>());
                // If 3 rows come back, 3 < 4 sets IsLastPage and paging stops. If data is null,
                // the lifted comparison null < 4 is false, so a failed request leaves paging open.
                if (data?.Count < pageSize)
                {
                    IsLastPage = true;
                }
                IsQuary = false;
            }
        }

        /// <summary>
        /// Pack and unpack both open UnboxingView. isUnBoxing decides the direction, and the
        /// selected row is passed to it as JSON under "jsondata". The order of checks is online,
        /// then permission, then a null row, and any failing check ends the method silently.
        /// </summary>
        private void OnUnpack(PackProductInfo parameter)
        {
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }

            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.productContactUnpack))
                return;

            if (parameter == null)
            {
                return;
            }

            string jsonData = JsonConvert.SerializeObject(parameter);
            NavigationParameters paramet = new NavigationParameters();
            paramet.Add("isUnBoxing", true);
            paramet.Add("jsondata", jsonData);
            _navRegionManager.NavProductRegion("MaskHost_NoClose", "拆箱（箱>单）", "UnboxingView", "", "", paramet);
        }

        private void OnPack(PackProductInfo parameter)
        {
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }

            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.productContactPack))
                return;
            if (parameter == null)
            {
                return;
            }

            string jsonData = JsonConvert.SerializeObject(parameter);
            NavigationParameters paramet = new NavigationParameters();
            paramet.Add("isUnBoxing", false);
            paramet.Add("jsondata", jsonData);
            _navRegionManager.NavProductRegion("MaskHost_NoClose", "合箱（单>箱）", "UnboxingView", "", "", paramet);
        }

        /// <summary>
        /// Opens AddProductPack in edit mode ("isedit" set to true). It passes the row as JSON and
        /// uses the same checks as pack and unpack.
        /// </summary>
        private void OnEdit(PackProductInfo parameter)
        {
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.productContactUpdate))
                return;
            if (parameter == null)
            {
                return;
            }
            string jsonData = JsonConvert.SerializeObject(parameter);
            NavigationParameters paramet = new NavigationParameters();
            paramet.Add("isedit", true);
            paramet.Add("jsondata", jsonData);
            _navRegionManager.NavProductRegion("MaskHost_NoClose", "编辑箱单关系", "AddProductPack", "", "", paramet);
        }




        /// <summary>
        /// Deletes one relation after the user confirms. The local list and the service's local
        /// data are changed only after the server reports success.
        /// </summary>
        private async void OnDelete(PackProductInfo parameter)
        {
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }

            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.productContactDelete))
                return;

            if (parameter == null) return;
            var confirmed = ShowTip();
            if (confirmed)
            {
                var req = new DeleteContractReq();
                // The server takes contract ids as strings, so the single long Id is sent as a
                // one-element list.
                req.ContractList = new List<string>() { parameter.Id.ToString() };
                var result = await _productPackService.DeletePacking(req);

                if (result != null && result.Success)
                {
                    _productPackService.DeletePackInfo(parameter);
                    ProductSource.Remove(parameter);
                    _eventAggregator.GetEvent<RefrashPackCountEvent>().Publish(ProductSource.Count);
                    Toast.ShowTwo("箱单关系已删除");
                }
                else
                {
                    // A null result or an empty message shows a fixed fallback text instead of the
                    // server message.
                    Toast.ShowTwo(string.IsNullOrEmpty(result?.Message) ? "操作超时" : result?.Message);
                }
            }
        }
        /// <summary>
        /// Works from the IsSelected flags on ProductSource rows rather than from SelectedSource.
        /// With nothing selected it returns without a dialog or a toast.
        /// </summary>
        private async void BatchDelete()
        {
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }

            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.productContactDelete))
                return;

            var selectPacklist = ProductSource.Where(x => x.IsSelected).ToList();

            if (selectPacklist.Any())
            {
                var confirmed = ShowTip();
                if (confirmed)
                {
                    var ids = new List<string>();
                    foreach (var item in selectPacklist)
                    {
                        ids.Add(item.Id.ToString());
                    }
                    var req = new DeleteContractReq();
                    req.ContractList = ids;
                    var result = await _productPackService.DeletePacking(req);
                    if (result != null && result.Success)
                    {
                        //删除的特有id集合
                        List<long> masterId = ProductSource.Where(x => x.IsSelected).Select(x => x.MasterSpecId).ToList();
                        // Both spec-id lists come from the same filter over the same collection as
                        // ids, so the three lists stay in the same order. They are read before
                        // RemoveAll drops the selected rows.
                        List<long> SlaveId = ProductSource.Where(x => x.IsSelected).Select(x => x.SlaveSpecId).ToList();
                        _productPackService.BatchDeletePack(ids, masterId, SlaveId);
                        ProductSource.RemoveAll(x => x.IsSelected);
                        // SelectedCount is set to zero directly here; SelectedSource itself is not
                        // changed by this method.
                        SelectedCount = 0;
                        _eventAggregator.GetEvent<RefrashPackCountEvent>().Publish(ProductSource.Count);
                        Toast.ShowTwo("箱单关系已删除");
                    }
                    else
                    {
                        Toast.ShowTwo(string.IsNullOrEmpty(result?.Message) ? "操作超时" : result?.Message);
                    }
                }
            }
        }



        /// <summary>
        /// 单品删除二次提示弹窗
        /// </summary>
        /// <returns></returns>
        private bool ShowTip()
        {
            // ShowDialog is modal, so this blocks until the user closes the dialog.
            var dialog = new ShowMessageDialog()
            {
                CustomTitle = Strings.ShowMsgDialog1,
                SpVisibility = Visibility.Collapsed,
                ConfirmText = Strings.确定删除,
                ConfirmButtonBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F33B04"))
            };
            bool? dialogResult = dialog.ShowDialog();
            // Only an explicit true from the dialog counts as confirmation. A false or null result
            // (the dialog closed any other way) means cancel.
            return dialogResult == true;
        }

        /// <summary>
        /// Sets IsSelected on every loaded row. When selecting, a row is added to SelectedSource
        /// only if no entry with the same Id is already there, so repeated select-all makes no
        /// duplicates.
        /// </summary>
        private void SelectedAll(bool isSelected)
        {
            foreach (var item in ProductSource)
            {
                item.IsSelected = isSelected;
                var selectItem = SelectedSource.FirstOrDefault(t => t.Id == item.Id);
                if (isSelected && selectItem == null)
                {
                    SelectedSource.Add(item);
                }
                else if (!isSelected)
                {
                    SelectedSource.Clear();
                }
            }
            SetSelectedCount();
        }

        /// <summary>
        /// Runs after the row's checkbox has already changed info.IsSelected. When checked, the row
        /// is appended without a duplicate check. When unchecked, the first entry with the same Id
        /// is removed; if none is found, Remove gets null and the list is left as it is.
        /// </summary>
        private void OnIsCheck(PackProductInfo info)
        {
            if (info.IsSelected)
            {
                SelectedSource.Add(info);
            }
            else
            {
                var productInfo = SelectedSource.FirstOrDefault(t => t.Id == info.Id);
                SelectedSource.Remove(productInfo);
            }
            SetSelectedCount();
        }

        public void SetSelectedCount()
        {
            // Counts only the entries whose IsSelected flag is still set. For example, three
            // entries where one has since been unchecked give a count of 2.
            SelectedCount = SelectedSource.Count(o => o.IsSelected);
        }


        private void UpdateAutoPackSwitch(bool value)
        {
            // Convert.ToInt32 maps true to 1 and false to 0, which is the form AutoUnpack takes in
            // the request.
            var switchValue = Convert.ToInt32(value);
            SetAutoUnpackSwitch(switchValue);
        }

        private async void SetAutoUnpackSwitch(int AutoUnPack)
        {
            var req = new OpenProductAutoPackSwitchReq();
            req.AutoUnpack = AutoUnPack;
            var result = await _productPackService.AutoUnpackSwitch(req);
            // Global.InventoryCache is created if it does not exist and updated only on success,
            // so it keeps matching what the server accepted. On failure only a toast is shown.
            if (result != null && result.Success)
            {
                if (Global.InventoryCache == null)
                {
                    Global.InventoryCache = new InventoryConfigDto();
                }
                Global.InventoryCache.AutoUnpack = Convert.ToBoolean(AutoUnPack);
                Toast.ShowTwo("设置成功");
             
            }
            else
            {
                Toast.ShowTwo(string.IsNullOrEmpty(result?.Message)?"操作失败":result?.Message);
            }
        }


        /// <summary>
        /// Starts a reload without waiting for it. IsLastPage is reset first so paging works again
        /// once the new first batch arrives.
        /// </summary>
        private void RefrashPackProduct()
        {
            IsLastPage = false;
            LoadPack();
        }
        /// <summary>
        /// Returning true lets Prism reuse this instance every time the region navigates to this
        /// view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Empties the list and the selection when the user leaves, so a later visit starts blank
        /// until LoadPack fills the list again.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            SelectedCount = 0;
            IsLastPage = false;
            SelectedSource = new List<PackProductInfo>();
            ProductSource = new ObservableCollection<PackProductInfo>();
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            _init = true;
            // A missing cache counts as switch off. Because _init is true, this set makes no
            // server call.
            IsAutoUnPack = Global.InventoryCache?.AutoUnpack ?? false;
            await LoadPack();
            // _init is cleared only after the load finishes, so NextPage calls made during the
            // first load are ignored.
            _init = false;
        }
    }
}
