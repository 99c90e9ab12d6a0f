/*
 * Drives the page that builds or edits a multi-spec relation made of one master product and a list
 * of slave spec products, then saves it through the pack service. OnNavigatedTo resets the flags
 * and, when JSON is passed, loads an existing relation. Otherwise the page starts empty. AddMethod
 * and EditMultiSpec open picker dialogs whose callbacks fill MultiSpecProduct and
 * SlaveProductList, and DeleteSlaveProduct records removed spec ids. Ok turns this shared state
 * into a create-or-update request, writes the returned rows back through the service, publishes a
 * list-refresh event and closes the page. OnNavigatedFrom nulls the data so the next visit starts
 * fresh.
 */
using Cashier.Common.Toast;
using Product.Model.Pack;
using Shared.Language.Strings;
using System.Collections.ObjectModel;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Model;
using Prism.Services.Dialogs;
using Newtonsoft.Json;
using Infrastructure.Interfaces;
using Product.Infrastructure.Enums;
using System.Reflection;
using Product.Main.ViewModel;
using Mapster;
using System.Collections.Generic;
using Product.Model.Response.PackRes;
using Product.Model.Request.PackReq;
using System.Linq;
using System.Text;
using Product.Model.Response;
using System;
using Infrastructure.DTO.Product;
using Prism.Commands;
using Cashier.Common;

namespace Product.Main.ViewModel.MultipleSpec
{
    internal class AddMultiSpecRelationViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly INavRegionManager _navRegionManager;
        private IEventAggregator _eventAggregator;
        private readonly IDialogService _dialogService;
        private readonly IProductPackService _productPackService;
        private readonly ILsLogger _logger;

        public string BtnText
        {
            get => _btnText;
            set
            {
                // Ordinal comparison skips SetProperty, so no change notification is raised when
                // the same text is assigned again.
                if (string.Equals(_btnText, value, StringComparison.Ordinal))
                    return;

                SetProperty(ref _btnText, value);
            }
        }

        public string AddTipText
        {
            get => _addTipText;
            set
            {
                if (string.Equals(_addTipText, value, StringComparison.Ordinal))
                    return;

                SetProperty(ref _addTipText, value);
            }
        }

        /// <summary>
        /// Set to true on every navigation in and cleared after EditMultiSpec takes its first
        /// snapshot, so the original relation is cloned at most once per visit.
        /// </summary>
        private bool _isFirst;
        private string _addTipText;
        /// <summary>
        /// Starts as the no-master caption, which matches IsMasterProduct starting false.
        /// </summary>
        private string _btnText = Strings.AddMultiSpecTip2;
        private MultiSpecProductInfo _multiSpecProduct;
        /// <summary>
        /// Holds a snapshot of the relation taken before the user started changing it. Ok and
        /// OnCallback read its Id and spec ids to target the existing record.
        /// </summary>
        private MultiSpecProductInfo _oldMultiSpecProduct;


        public MultiSpecProductInfo MultiSpecProduct
        {
            get => _multiSpecProduct;
            set
            {
                if (Equals(_multiSpecProduct, value))
                    return;
                _multiSpecProduct = value;
                // The command properties build a new DelegateCommand on every get, so raising
                // change for their names makes bindings fetch a fresh instance.
                OnPropertyChanged(nameof(AddCommand));
                OnPropertyChanged(nameof(EditMultiSpecCommand));
                OnPropertyChanged(nameof(MultiSpecProduct));
            }
        }

        public ObservableCollection<SelectProductModelDto> SlaveProductList
        {
            get => _slaveProductList;
            set
            {
                if (Equals(_slaveProductList, value))
                    return;
                _slaveProductList = value;
                OnPropertyChanged(nameof(AddCommand));
                OnPropertyChanged(nameof(EditMultiSpecCommand));
                OnPropertyChanged(nameof(DeleteSlaveProductCommand));
                OnPropertyChanged(nameof(SlaveProductList));
            }
        }

        /// <summary>
        /// Spec ids the user deleted from the slave list during this visit. Ok uses a non-empty
        /// list to tell an edited relation from an unchanged one.
        /// </summary>
        public List<long> EditRemoveSlaveList
        {
            get => _editRemoveSlaveList;
            set
            {
                if (Equals(_editRemoveSlaveList, value))
                    return;
                _editRemoveSlaveList = value;
                OnPropertyChanged(nameof(DeleteSlaveProductCommand));
                OnPropertyChanged(nameof(EditRemoveSlaveList));
            }
        }

        public MultiSpecProductInfo OldMultiSpecProduct
        {
            get => _oldMultiSpecProduct;
            set
            {
                if (Equals(_oldMultiSpecProduct, value))
                    return;
                _oldMultiSpecProduct = value;
                OnPropertyChanged(nameof(EditMultiSpecCommand));
                OnPropertyChanged(nameof(OldMultiSpecProduct));
            }
        }

        public bool IsMasterProduct
        {
            get => _isMasterProduct;
            set
            {
                if (_isMasterProduct == value)
                    return;
                // The button caption follows whether a master is chosen: AddMultiSpecTip1 once a
                // master exists, AddMultiSpecTip2 before.
                SetProperty(ref _isMasterProduct, value);
                if (value)
                {
                    BtnText = Strings.AddMultiSpecTip1;
                }
                else
                {
                    BtnText = Strings.AddMultiSpecTip2;
                }
                OnPropertyChanged(nameof(AddCommand));
                OnPropertyChanged(nameof(EditMultiSpecCommand));
            }
        }

        public bool IsShowSlaveProduct
        {
            get => _isShowSlaveProduct;
            set
            {
                if (_isShowSlaveProduct == value) return;
                _isShowSlaveProduct = value;
                OnPropertyChanged(nameof(EditMultiSpecCommand));
                OnPropertyChanged(nameof(IsShowSlaveProduct));
            }
        }

        public bool IsViewMultiSpecDetailInfo
        {
            get => _isViewMultiSpecDetailInfo;
            set
            {
                if (_isViewMultiSpecDetailInfo == value) return;
                _isViewMultiSpecDetailInfo = value;
                OnPropertyChanged(nameof(IsViewMultiSpecDetailInfo));
            }
        }

        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                if (_isEdit == value) return;
                _isEdit = value;
                OnPropertyChanged(nameof(EditMultiSpecCommand));
                OnPropertyChanged(nameof(IsEdit));
            }
        }

        public bool IsHideList
        {
            get => _isHideList;
            set
            {
                if (_isHideList == value) return;
                _isHideList = value;
                OnPropertyChanged(nameof(IsHideList));
            }
        }

        /// <summary>
        /// Each access returns a new command wrapping the handler, and none of them has a
        /// can-execute check.
        /// </summary>
        public DelegateCommand AddCommand => new DelegateCommand(AddMethod);
        public DelegateCommand OkCommand => new DelegateCommand(Ok);
        public DelegateCommand ReturnCommand => new DelegateCommand(Return);
        public DelegateCommand EditMultiSpecCommand => new DelegateCommand(EditMultiSpec);
        public DelegateCommand<SelectProductModelDto> DeleteSlaveProductCommand => new DelegateCommand<SelectProductModelDto>(DeleteSlaveProduct);

        public AddMultiSpecRelationViewModel(IContainerProvider containerProvider, IEventAggregator eventAggregator,
            INavRegionManager navRegionManager, IDialogService dialogService, ILsLogger logger, 
            IProductPackService productPackService)
        {
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _navRegionManager = navRegionManager;
            _dialogService = dialogService;
            _logger = logger;
            _productPackService = productPackService;
        }

        /// <summary>
        /// The master must be chosen first. The same Add button then switches to picking slave
        /// products.
        /// </summary>
        public void AddMethod()
        {
            if (!IsMasterProduct)
            {
                SelectMasterProduct();
                return;
            }

            SelectSlaveProduct();
        }

        /// <summary>
        /// async void, so exceptions thrown by the service call are not returned to any caller.
        /// </summary>
        public async void Ok()
        {
            // Validation stops on the first missing piece: the toast asks for a master and spec
            // products, then for spec products only.
            if (!IsMasterProduct)
            {
                Toast.ShowTwo("请添加主商品和规格商品再进行操作");
                return;
            }

            if (SlaveProductList == null || !SlaveProductList.Any())
            {
                Toast.ShowTwo("请添加规格商品再进行操作");
                return;
            }

            string msg = string.Empty;
            SpecCreateOrUpdateReq req = new SpecCreateOrUpdateReq();

            // In edit mode the request Id comes from the snapshot when one exists. Without a
            // snapshot, the current Id is used only if slaves were removed. Otherwise nothing
            // changed and the page just closes without calling the service.
            if (IsEdit)
            {
                if (OldMultiSpecProduct == null)
                {
                    if (EditRemoveSlaveList != null && EditRemoveSlaveList.Any())
                    {
                        req.Id = MultiSpecProduct.Id;
                    }
                    else
                    {
                        Return();
                        return;
                    }
                }
                else
                {
                    req.Id = OldMultiSpecProduct?.Id;
                }
                // Success messages mean "modified successfully" for an edit and "added
                // successfully" for a new relation.
                msg = "修改成功";
            }
            else
            {
                msg = "新增成功";
            }

            req.MasterProduct = new ProductBean()
            {
                ProductId = MultiSpecProduct.MasterId,
                SpecId = MultiSpecProduct.MasterSpecId
            };
            var sb = new StringBuilder();
            List<ProductBean> sps = new List<ProductBean>();
            foreach (var item in SlaveProductList)
            {
                // Falls back to ProductId when Id is 0. For example, Id 0 with ProductId 55 sends
                // 55, and Id 8 sends 8.
                sps.Add(new ProductBean() { ProductId = item.Id == 0 ? item.ProductId : item.Id, SpecId = item.SpecId });
                sb.Append(item.SpecId + ",");
            }

            req.SlaveProduct = sps;

            ProductStockResBase<SpecCreateOrUpdateResp> resp = await _productPackService.MultiSpecCreateOrUpdate(req);

            if (resp != null && resp.Success)
            {
                //前端创建或修改各个规格的多规格记录
                if (resp.DataList != null && resp.DataList.Any())
                {
                    // Captured before the overwrite below, because an edit that only removed
                    // slaves passes the pre-edit spec ids to EditMultiSpecInfo.
                    string previousSlaveSpecIds = MultiSpecProduct.SlaveSpecIds;
                    MultiSpecProduct.SlaveSpecIds = sb.ToString().Trim(',');
                    MultiSpecProduct.SlaveProductList = SlaveProductList;

                    // Edits pass the old master spec id and old slave spec ids so the service can
                    // update the existing per-spec records. New relations only add records.
                    if (IsEdit)
                    {
                        long masterSpecId = 0;
                        string slaveSpecIds = string.Empty;
                        if (OldMultiSpecProduct == null && EditRemoveSlaveList != null && EditRemoveSlaveList.Any())
                        {
                            masterSpecId = MultiSpecProduct.MasterSpecId;
                            slaveSpecIds = previousSlaveSpecIds;
                        }
                        else
                        {
                            masterSpecId = OldMultiSpecProduct.MasterSpecId;
                            slaveSpecIds = OldMultiSpecProduct.SlaveSpecIds;
                        }
                        _productPackService.EditMultiSpecInfo(MultiSpecProduct, resp.DataList, masterSpecId, slaveSpecIds);
                    }
                    else
                    {
                        _productPackService.AddMultiSpecInfo(MultiSpecProduct, resp.DataList);
                    }
                }

                // The refresh event is published, and the page closed, on any successful response,
                // even one with an empty DataList.
                _eventAggregator.GetEvent<RefrashMultipleSpecListEvent>().Publish();
                Return();
            }
            else
            {
                // Uses the server message when present, or a generic "operation error" text. The
                // page stays open so the user can retry.
                msg = string.IsNullOrEmpty(resp?.Message) ? "操作异常" : resp?.Message;
            }
            Toast.ShowTwo(msg);
        }
    
        public void Return()
        {
            // Closes this view in the named mask host region. Ok also calls it after a successful
            // save.
            _navRegionManager.CloseNavMaskHostRegion("MaskHost_NoClose", "AddMultiSpecRelationView");
        }

        public void EditMultiSpec()
        {
            // With a master chosen but no slaves listed yet, editing just re-picks the master.
            // Otherwise the user first chooses whether to change the master or the slaves.
            if (IsMasterProduct && !IsShowSlaveProduct)
            {
                SelectMasterProduct();
            }
            else
            {
                if (IsEdit && _isFirst)
                {
                    // The snapshot is a clone taken before the dialog can replace
                    // MultiSpecProduct, so the old Id and spec ids stay available to Ok.
                    OldMultiSpecProduct = (MultiSpecProductInfo)MultiSpecProduct.Clone();
                    _isFirst = false;
                }
                _dialogService.ShowDialog("SelectAddType", null, OnCallback);
            }
        }

        /// <summary>
        /// Handles the SelectAddType dialog. Any result other than OK does nothing, and the chosen
        /// MultiSpecType decides which picker opens.
        /// </summary>
        private void OnCallback(IDialogResult dr)
        {
            if (dr.Result == ButtonResult.OK)
            {
                var type = dr.Parameters.GetValue<MultiSpecType>("type");
                switch (type)
                {
                    case MultiSpecType.SlaveProduct:
                        SelectSlaveProduct();
                        break;
                    case MultiSpecType.MasterProduct:
                        SelectMasterProduct();
                        // Picking a new master builds a fresh MultiSpecProductInfo whose Id is
                        // default. When a snapshot exists, its Id is copied over so the save
                        // targets the original record.
                        if (!_isFirst)
                        {
                            //不加下面这行会导致Edit按钮报错
                            MultiSpecProduct.Id = OldMultiSpecProduct.Id;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Ignores null and products not in the list. It refuses to remove the last slave and shows
        /// a "keep at least one spec product" toast instead.
        /// </summary>
        public void DeleteSlaveProduct(SelectProductModelDto slaveProduct)
        {
            if (slaveProduct == null)
                return;

            if (SlaveProductList.Contains(slaveProduct))
            {
                if (SlaveProductList.Count > 1)
                {
                    SlaveProductList.Remove(slaveProduct);
                    // Recreated here because OnNavigatedFrom sets the list to null.
                    if (EditRemoveSlaveList == null)
                    {
                        EditRemoveSlaveList = new List<long>();
                    }
                    // The SpecId is recorded, not the product id, matching how Ok and the service
                    // identify slaves.
                    EditRemoveSlaveList.Add(slaveProduct.SpecId);
                }
                else
                {
                    Toast.ShowTwo("至少保留1件规格商品");
                }
            }
        }

        private bool _isMasterProduct;
        private bool _isShowSlaveProduct;
        private bool _isViewMultiSpecDetailInfo;
        private bool _isEdit;
        private bool _isHideList;

        /// <summary>
        /// On OK, replaces MultiSpecProduct with a new object filled from the picked product's
        /// JSON, so any existing Id is dropped. Cancelling leaves the current master untouched.
        /// </summary>
        private void SelectMasterProduct()
        {
            _dialogService.ShowDialog("SelectedGoodsView", null, dr =>
            {
                if (dr.Result == ButtonResult.OK)
                {
                    MultiSpecProduct = new MultiSpecProductInfo();

                    string json = dr.Parameters.GetValue<string>("jsondata");
                    var item = JsonConvert.DeserializeObject<SelectProductModelDto>(json);
                    MultiSpecProduct.MasterId = item.Id;
                    MultiSpecProduct.MasterSpecId = item.SpecId;
                    MultiSpecProduct.MasterName = item.pName;
                    MultiSpecProduct.MasterBarCode = item.mnemonicCode;
                    MultiSpecProduct.MasterGoodsImage = item.CoverImageAddress;
                    MultiSpecProduct.MasterUnit = item.puName;
                    MultiSpecProduct.MasterSalePrice = item.SalePrice;
                    MultiSpecProduct.AvgPurchasePrice = item.AvgPurchasePrice;
                    MultiSpecProduct.MasterPType = item.pType;
                    MultiSpecProduct.MasterWeightWay = item.WeightWay;
                    // Setting IsMasterProduct also switches BtnText, so it is assigned only on the
                    // first master pick.
                    if (!IsMasterProduct)
                    {
                        IsMasterProduct = true;
                    }
                    AddTipText = Strings.AddMultiSpecTip3;
                }
            });
        }

        ObservableCollection<SelectProductModelDto> _slaveProductList = new ObservableCollection<SelectProductModelDto>();
        List<long> _editRemoveSlaveList = new List<long>();

        /// <summary>
        /// Passes the picker a cap of 20, the master's product type, weigh mode and spec id, and
        /// the spec ids already chosen so they show as selected.
        /// </summary>
        private void SelectSlaveProduct()
        {
            DialogParameters dialogParameters = new DialogParameters();
            dialogParameters.Add("MaxSelectCount", "20");
            dialogParameters.Add("MasterProductType", MultiSpecProduct.MasterPType);
            dialogParameters.Add("weightWay", ((int)MultiSpecProduct.MasterWeightWay).ToString());
            dialogParameters.Add("MasterSpecId", MultiSpecProduct.MasterSpecId.ToString());
            if (SlaveProductList != null && SlaveProductList.Any())
            {
                dialogParameters.Add("SpecIds", SlaveProductList.Select(o => o.SpecId).ToList());
            }
            else
            {
                // Makes sure a collection exists before the dialog callback adds to it, since
                // OnNavigatedFrom may have nulled it.
                SlaveProductList = new ObservableCollection<SelectProductModelDto>();
            }

            _dialogService.ShowDialog("SelectProductView", dialogParameters, dr =>
            {
                if (dr.Result == ButtonResult.OK)
                {
                    // The picker returns an untyped object, which Mapster adapts into a list of
                    // products.
                    var productItemList = dr.Parameters.GetValue<object>("result").Adapt<List<SelectProductModelDto>>();
                    if (productItemList == null || !productItemList.Any())
                    {
                        // An empty selection clears an existing list and stops. If the list was
                        // already empty, the code below runs with nothing to add.
                        if (SlaveProductList != null && SlaveProductList.Any())
                        {
                            SlaveProductList.Clear();
                            return;
                        }
                    }

                    if (SlaveProductList != null && SlaveProductList.Any())
                    {
                        // Syncs the list to the new selection: items whose SpecId was deselected
                        // are removed first, then newly picked ones are added. For example, {1,2}
                        // with a selection of {2,3} ends as {2,3}.
                        SlaveProductList.RemoveAll(t =>
                        {
                            return productItemList.All(z => z.SpecId != t.SpecId);
                        });
                    }

                    try
                    {
                        foreach (var item in productItemList)
                        {
                            // Matching by SpecId keeps a spec that is already listed from being
                            // added twice.
                            if (SlaveProductList.FirstOrDefault(t => t.SpecId == item.SpecId) == null)
                            {
                                SlaveProductList.Add(item);
                            }
                        }

                        // The slave panel is shown whenever at least one slave remains.
                        if (SlaveProductList.Count > 0)
                        {
                            IsShowSlaveProduct = true;
                            IsHideList = false;
                        }
                    }
                    catch (Exception e)
                    {
                        // On failure, any loading window is closed and the error is logged. The
                        // list keeps whatever was added before the exception.
                        LoadingWindowHelper.CloseLoading();
                        _logger.Error("添加多规格子商品异常：" + e, null);
                    }
                }
            });
        }

        #region INavigationAware加载当前页面时进入到OnNavigatedTo中

        /// <summary>
        /// Always true, so the region reuses this same view model instance on every navigation.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // These setters only skip when the value is already null, so all four references are
            // dropped and the next visit cannot see stale data.
            SlaveProductList = null;
            MultiSpecProduct = null;
            OldMultiSpecProduct = null;
            EditRemoveSlaveList = null;
        }


        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Flags are reset before the parameters are read, so nothing carries over from an
            // earlier visit.
            IsMasterProduct = false;
            IsShowSlaveProduct = false;
            IsHideList = false;
            _isFirst = true;
            IsEdit = navigationContext.Parameters.GetValue<bool>("isedit");
            IsViewMultiSpecDetailInfo = navigationContext.Parameters.GetValue<bool>("isViewMultiSpecData");
            string json = navigationContext.Parameters.GetValue<string>("jsondata");

            if (json != null)
            {
                // An existing relation counts as having a master, which also switches the button
                // caption.
                MultiSpecProduct = JsonConvert.DeserializeObject<MultiSpecProductInfo>(json);
                IsMasterProduct = true;

                if (MultiSpecProduct.SlaveProductList != null && MultiSpecProduct.SlaveProductList.Any())
                {
                    IsShowSlaveProduct = true;
                    // The page works on the same collection instance that
                    // MultiSpecProduct.SlaveProductList holds, so adds and removes affect both.
                    SlaveProductList = MultiSpecProduct.SlaveProductList;
                    IsHideList = false;
                }

                // In detail-view mode the slave panel stays hidden even when slaves exist.
                if (IsViewMultiSpecDetailInfo)
                {
                    IsShowSlaveProduct = false;
                }
            }
            else
            {
                // A brand-new relation starts with the list hidden and no tip text until a master
                // is picked.
                if (!IsViewMultiSpecDetailInfo && !IsEdit)
                {
                    IsHideList = true;
                    AddTipText = "";
                }
            }
        }
        #endregion
    }
}
