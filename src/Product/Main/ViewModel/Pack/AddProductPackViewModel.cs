/*
 * Drives the form that creates or edits a pack relation, in which a box product (the Master*
 * fields) holds a count of a single product (the Slave* fields). Each way of picking a product
 * writes into the shared PackProductContact: the product-selection dialog, a barcode scan followed
 * by a type-choice dialog, or a five-item suggestion dropdown. Confirm checks the form and sends
 * one request to the pack service. On success it writes the relation through the local pack
 * service, publishes RefreshPackListEvent and closes the mask region. Navigation subscribes to and
 * unsubscribes from scan events, and in edit mode loads the relation passed as JSON.
 */
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Toast;
using Cashier.UIPro.Controls;
using HandyControl.Controls;
using Infrastructure.DTO.Product;
using Infrastructure.Interfaces;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Infrastructure;
using Product.Infrastructure.Enums;
using Product.Model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Product.Model.Pack;
using Prism.Events;
using Prism.Services.Dialogs;
using Newtonsoft.Json;
using Prism.Regions;
using Mapster;
using Infrastructure.Enums;
using Product.Model.Response;
using Product.Model.Request.PackReq;
using Product.Service;
using Product.Controls;
using IProductService = Infrastructure.Product.IProductService;

namespace Product.Main.ViewModel.Pack
{
    /// <summary>
    /// A single PackProductContact instance is the working record. The dialog callbacks, OnCallback
    /// and SelectPromptProduct all mutate its properties in place rather than replacing it, and
    /// Confirm and Verify read it back.
    /// </summary>
    public class AddProductPackViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly INavRegionManager _navRegionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDialogService _dialogService;
        private readonly IProductPackService _productPackService;
        private readonly IProductService _productService;
        private readonly ILsLogger _logger;

        /// <summary>
        /// The starting limit for the count input; selecting a single product resets it to either
        /// this value or 999999, depending on its unit.
        /// </summary>
        private decimal _quantityMax = 9999999.999m;

        /// <summary>
        /// 最大数量
        /// </summary>
        public decimal QuantityMax
        {
            get => _quantityMax;
            set
            {
                if (_quantityMax == value) return;
                _quantityMax = value;
                OnPropertyChanged();
            }
        }

        private bool _isEdit;
        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                if (_isEdit == value) return;
                _isEdit = value;
                OnPropertyChanged();
            }
        }

        private PackProductInfo _packProductContact;
        public PackProductInfo PackProductContact
        {
            get => _packProductContact;
            set
            {
                // Replacing the record also raises change notifications for the three selection
                // commands; because their getters build a new command on every read, bound
                // controls re-read them and get fresh instances.
                if (Equals(_packProductContact, value)) return;
                _packProductContact = value;
                OnPropertyChanged(nameof(BoxSelectClickCommand));
                OnPropertyChanged(nameof(SingleSelectClickCommand));
                OnPropertyChanged(nameof(SelectPromptProductCommand));
                OnPropertyChanged(nameof(PackProductContact));
            }
        }

        private string _receiveInput;
        public string ReceiveInput
        {
            get => _receiveInput;
            set
            {
                if (string.Equals(_receiveInput, value)) return;
                _receiveInput = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set only when an existing relation is loaded for editing, so it keeps the original box
        /// spec id. EditPack compares it with the current selection to tell whether the pair of
        /// products was changed.
        /// </summary>
        private long _boxProductSpecId;
        public long BoxProductSpecId
        {
            get => _boxProductSpecId;
            set
            {
                if (_boxProductSpecId == value) return;
                _boxProductSpecId = value;
                OnPropertyChanged();
            }
        }

        private string _boxProductName;
        public string BoxProductName
        {
            get => _boxProductName;
            set
            {
                if (string.Equals(_boxProductName, value)) return;
                _boxProductName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The single-product counterpart of BoxProductSpecId, also set only when editing and
        /// compared in EditPack.
        /// </summary>
        private long _singleProductSpecId;
        public long SingleProductSpecId
        {
            get => _singleProductSpecId;
            set
            {
                if (_singleProductSpecId == value) return;
                _singleProductSpecId = value;
                OnPropertyChanged();
            }
        }

        private string _singleProductName;
        public string SingleProductName
        {
            get => _singleProductName;
            set
            {
                if (string.Equals(_singleProductName, value)) return;
                _singleProductName = value;
                OnPropertyChanged();
            }
        }

        private string _singleProductCount;
        public string SingleProductCount
        {
            get => _singleProductCount;
            set
            {
                if (string.Equals(_singleProductCount, value)) return;
                _singleProductCount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Shared state between OnScanBarCode, which stores the product found for the scanned code,
        /// and OnCallback, which applies it once the user has picked box or single.
        /// </summary>
        private SelectProductModelDto _scanBarCodeProduct;
        public SelectProductModelDto ScanBarCodeProduct
        {
            get => _scanBarCodeProduct;
            set
            {
                if (Equals(_scanBarCodeProduct, value)) return;
                _scanBarCodeProduct = value;
                OnPropertyChanged();
            }
        }

        private bool _isDropDownOpenBox;
        /// <summary>
        /// Whichever of this flag and IsDropDownOpenSingle is true decides, in SelectPromptProduct,
        /// which side of the relation a picked suggestion fills.
        /// </summary>
        public bool IsDropDownOpenBox
        {
            get => _isDropDownOpenBox;
            set
            {
                if (_isDropDownOpenBox == value) return;
                _isDropDownOpenBox = value;
                OnPropertyChanged(nameof(SelectPromptProductCommand));
                OnPropertyChanged();
            }
        }

        private bool _isDropDownOpenSingle;
        public bool IsDropDownOpenSingle
        {
            get => _isDropDownOpenSingle;
            set
            {
                if (_isDropDownOpenSingle == value) return;
                _isDropDownOpenSingle = value;
                OnPropertyChanged(nameof(SelectPromptProductCommand));
                OnPropertyChanged();
            }
        }

        private ObservableCollection<SelectProductModelDto> _productList;
        /// <summary>
        /// Holds the suggestions built by PromptProduct, at most five items.
        /// </summary>
        public ObservableCollection<SelectProductModelDto> ProductList
        {
            get => _productList;
            set
            {
                if (Equals(_productList, value)) return;
                _productList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 确认命令
        /// </summary>
        private Prism.Commands.DelegateCommand confirmCommand;
        public ICommand ConfirmCommand
        {
            get
            {
                // Created on first read and cached, so every later read returns the same command.
                if (confirmCommand == null) confirmCommand = new Prism.Commands.DelegateCommand(new Action(Confirm));
                return confirmCommand;
            }
        }

        /// <summary>
        /// 取消命令
        /// </summary>
        private Prism.Commands.DelegateCommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null) cancelCommand = new Prism.Commands.DelegateCommand(new Action(Cancel));
                return cancelCommand;
            }
        }

        /// <summary>
        /// Unlike ConfirmCommand, this and the next two commands are built anew on each read rather
        /// than cached.
        /// </summary>
        public Prism.Commands.DelegateCommand BoxSelectClickCommand => new Prism.Commands.DelegateCommand(BoxSelectClick);

        public Prism.Commands.DelegateCommand SingleSelectClickCommand => new Prism.Commands.DelegateCommand(SingleSelectClick);

        public Prism.Commands.DelegateCommand<SelectProductModelDto> SelectPromptProductCommand => new Prism.Commands.DelegateCommand<SelectProductModelDto>(SelectPromptProduct);

        public AddProductPackViewModel(INavRegionManager navRegionManager,
           IEventAggregator eventAggregator,
           IDialogService dialogService,
           ILsLogger logger,
           IProductPackService productPackService,
           IProductService productService)
        {
            _navRegionManager = navRegionManager;
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            _logger = logger;
            _productPackService = productPackService;
            _productService = productService;
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void Cancel()
        {
            Close();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void Close()
        {
            // Closes the AddProductPack view in the "MaskHost_NoClose" region; every successful
            // save and Cancel leave the form through here.
            _navRegionManager.CloseNavMaskHostRegion("MaskHost_NoClose", "AddProductPack", true);
        }

        /// <summary>
        /// 确认
        /// </summary>
        private async void Confirm()
        {
            // Verify shows its own toast for the first failed rule, so the method just stops here.
            if (!Verify())
            {
                return;
            }

            // Master fields describe the box product and Slave fields the single product; the
            // count travels as the string SlaveNum, which Verify has already checked.
            var req = new AddProductPackReq
            {
                MasterProductId = PackProductContact.MasterId,
                MasterProductName = PackProductContact.MasterName,
                MasterProductSpecId = PackProductContact.MasterSpecId,
                ProductId = PackProductContact.SlaveId,
                ProductName = PackProductContact.SlaveName,
                ProductSpecId = PackProductContact.SlaveSpecId,
                StoreId = Global.UserInfo.user_info.storeId,
                Total = PackProductContact.SlaveNum,
            };
            // In edit mode the existing id is sent along, so the same AddProductPack call is used
            // for both creating and editing.
            if (IsEdit)
            {
                req.Id = PackProductContact.Id.ToString();
            }
            var res = await _productPackService.AddProductPack(req);
            if (res != null && res.Success)
            {
                if (!IsEdit)
                {
                    // For a new relation, the id returned by the server is stored on the record
                    // before the local write, so the local copy carries the server's id.
                    PackProductContact.Id = res.Data.ToLong();
                    AddPack();
                }
                else
                {
                    EditPack();
                }
            }
            else
            {
                // Covers both a null response and an unsuccessful one, falling back to a fixed
                // failure text when no message came back.
                Toast.ShowTwo(string.IsNullOrEmpty(res?.Message) ? "操作失败" : res.Message);
            }
        }

        /// <summary>
        /// 新建箱单关系
        /// </summary>
        private void AddPack()
        {
            // The refresh event, the close and the success toast happen only when the local write
            // reports a positive count; otherwise the form stays open with no message.
            if (_productPackService.AddPackInfo(PackProductContact) > 0)
            {
                _eventAggregator.GetEvent<RefreshPackListEvent>().Publish();
                Close();
                Toast.ShowTwo("箱单关系新增成功");
            }
        }

        /// <summary>
        /// 编辑箱单关系
        /// </summary>
        private void EditPack()
        {
            bool isUpdate = false;
            // isUpdate is true only when both spec ids still equal the ones loaded at navigation.
            // For example, if the box spec went from 10 to 12, isUpdate is false, and the original
            // ids 10 and the single spec are passed so the service can find the old relation.
            if (BoxProductSpecId == PackProductContact.MasterSpecId && SingleProductSpecId == PackProductContact.SlaveSpecId)
            {
                isUpdate = true;
            }
            if (_productPackService.EditPackInfo(PackProductContact, BoxProductSpecId, SingleProductSpecId, isUpdate) > 0)
            {
                _eventAggregator.GetEvent<RefreshPackListEvent>().Publish();
                Close();
                Toast.ShowTwo("箱单关系编辑成功");
            }
        }

        /// <summary>
        /// 验证
        /// </summary>
        /// <returns></returns>
        private bool Verify()
        {
            // Rules run in this order and stop at the first failure: box chosen, count entered,
            // count above zero, whole number for a non-weighed single product, single chosen.
            if (string.IsNullOrEmpty(PackProductContact.MasterName))
            {
                Toast.ShowTwo("请选择箱品");
                return false;
            }
            if (string.IsNullOrEmpty(PackProductContact.SlaveNum))
            {
                Toast.ShowTwo("请输入数量");
                return false;
            }

            // A count such as "0" or "-3" is rejected here, before the decimal check.
            if (Convert.ToDecimal(PackProductContact.SlaveNum) <= 0)
            {
                Toast.ShowTwo("数量必须大于0");
                return false;
            }

            // When SlaveIsWeightWay is false, any dot is refused. For example, "2.5" fails while
            // "2" passes; a weighed single product accepts "2.5".
            if (!PackProductContact.SlaveIsWeightWay && PackProductContact.SlaveNum.Contains("."))
            {
                Toast.ShowTwo("单品是标品数量不能是小数");
                return false;
            }

            if (string.IsNullOrEmpty(PackProductContact.SlaveName))
            {
                Toast.ShowTwo("请选择单品");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 回车
        /// </summary>
        private void Enter()
        {
            var barcode = ReceiveInput;
            // The input box is cleared before the dialog opens, so the next code starts from
            // empty; the captured value is passed on as the "barcode" parameter.
            ReceiveInput = string.Empty;

            var dialogParameters = new DialogParameters();
            dialogParameters.Add("barcode", barcode);
            _dialogService.ShowDialog("AddPackType", dialogParameters, OnCallback);
        }

        /// <summary>
        /// 箱品选择
        /// </summary>
        private void BoxSelectClick()
        {
            GetProduct(PackType.Box);
        }

        /// <summary>
        /// 单品选择
        /// </summary>
        private void SingleSelectClick()
        {
            GetProduct(PackType.Single);
        }

        /// <summary>
        /// 获取商品
        /// </summary>
        /// <param name="packgeType"></param>
        private void GetProduct(Product.Infrastructure.Enums.PackType packgeType)
        {
            var dialogParameters = new DialogParameters();
            // Both kinds ask the dialog for common products through the same "pType"; only
            // "dialogType" tells it whether a box or a single product is being picked.
            if (packgeType == PackType.Box)
            {
                dialogParameters.Add("pType", (int)global::Infrastructure.Enums.ProductType.Common);
                dialogParameters.Add("dialogType", "box");
            }
            else if (packgeType == PackType.Single)
            {
                dialogParameters.Add("pType", (int)global::Infrastructure.Enums.ProductType.Common);
                dialogParameters.Add("dialogType", "single");
            }

            _dialogService.ShowDialog("SelectedGoodsView", dialogParameters, (dr) =>
            {
                // Cancel or any result other than OK leaves the record untouched.
                if (dr.Result == ButtonResult.OK)
                {
                    // The dialog returns the chosen product as JSON under "jsondata".
                    var info = JsonConvert.DeserializeObject<global::Infrastructure.DTO.Product.SelectProductModelDto>(dr.Parameters.GetValue<string>("jsondata"));
                    if (packgeType == PackType.Box)
                    {
                        if (info != null && info.pType != (int)global::Infrastructure.Enums.ProductType.Common)
                        {
                            Toast.ShowTwo("箱品必须是标品");
                            return;
                        }
                        PackProductContact.MasterId = info.Id;
                        PackProductContact.MasterSpecId = info.SpecId;
                        // Display names are cut to 13 characters plus "..."; for example, a
                        // 20-character name is stored as 16 characters. The full name is still
                        // what PromptProduct receives.
                        if (info.pName.Length > 13)
                        {
                            PackProductContact.MasterName = info.pName.Substring(0, 13) + "...";
                        }
                        else
                        {
                            PackProductContact.MasterName = info.pName;
                        }
                    }
                    else if (packgeType == PackType.Single)
                    {
                        if (info != null && info.pType != (int)global::Infrastructure.Enums.ProductType.Common)
                        {
                            Toast.ShowTwo("单品必须是标品");
                            return;
                        }
                        PackProductContact.SlaveId = info.Id;
                        PackProductContact.SlaveSpecId = info.SpecId;
                        if (info.pName.Length > 13)
                        {
                            PackProductContact.SlaveName = info.pName.Substring(0, 13) + "...";
                        }
                        else
                        {
                            PackProductContact.SlaveName = info.pName;
                        }

                        // The single product counts as non-weighed when its WeightWay is Genaral
                        // or its unit is "g". For example, a product weighed in "g" gets false and
                        // must be entered as a whole number, while one weighed in another unit
                        // gets true.
                        if (info.WeightWay == ProductWeightWay.Genaral || (info.puName == "g" && info.WeightWay != ProductWeightWay.Genaral))
                        {
                            PackProductContact.SlaveIsWeightWay = false;
                        }
                        else
                        {
                            PackProductContact.SlaveIsWeightWay = true;
                        }

                        // A product with the unit "g" allows counts up to 999999; any other unit
                        // gets 9999999.999.
                        QuantityMax = info.puName == "g" ? 999999 : 9999999.999m;
                    }
                    // After a pick, related products are looked up so the other side of the
                    // relation can be chosen from a dropdown.
                    PromptProduct(packgeType, info.pName, info.SpecId);
                }
            });
        }

        /// <summary>
        /// 输入联想
        /// </summary>
        /// <param name="productName"></param>
        /// <param name="specId"></param>
        private void PromptProduct(Product.Infrastructure.Enums.PackType packType, string productName, long specId)
        {
            // Both dropdowns are closed first, so if nothing is found, neither stays open from an
            // earlier search.
            IsDropDownOpenBox = false;
            IsDropDownOpenSingle = false;
            if (string.IsNullOrEmpty(productName)) return;
            // Only the first three characters are searched. For example, "Cola 330ml" is queried
            // as "Col", together with the chosen spec id and a limit of 5.
            productName = productName.Length <= 3 ? productName : productName.Substring(0, 3);
            var list = _productService.QueryProductByThreeName(productName, specId, 5);
            if (list != null && list.Any())
            {
                // The ObservableCollection constructor copies the items, so clearing the returned
                // list afterwards leaves ProductList intact; Take(5) caps it even if more came
                // back.
                ProductList = new ObservableCollection<SelectProductModelDto>(list.Take(5));
                list.Clear();
                // The dropdown of the opposite side is opened: after picking a box the
                // single-product suggestions show, and after picking a single product the box
                // suggestions show.
                if (packType == PackType.Box)
                {
                    IsDropDownOpenSingle = true;
                }
                else if (packType == PackType.Single)
                {
                    IsDropDownOpenBox = true;
                }
            }
        }

        /// <summary>
        /// 输入联想选择
        /// </summary>
        /// <param name="info"></param>
        public void SelectPromptProduct(SelectProductModelDto info)
        {
            if (info == null)
            {
                return;
            }
            // The open dropdown decides the target, with the single side checked first. The
            // dropdown is closed before the fields are set, and the name is stored untruncated
            // here.
            if (IsDropDownOpenSingle)
            {
                IsDropDownOpenSingle = false;
                PackProductContact.SlaveId = info.Id;
                PackProductContact.SlaveSpecId = info.SpecId;
                PackProductContact.SlaveName = info.pName;
            }
            else if (IsDropDownOpenBox)
            {
                IsDropDownOpenBox = false;
                PackProductContact.MasterId = info.Id;
                PackProductContact.MasterSpecId = info.SpecId;
                PackProductContact.MasterName = info.pName;
            }
        }

        /// <summary>
        /// 扫码
        /// </summary>
        /// <param name="barcode"></param>
        private void OnScanBarCode(string barcode)
        {
            if (string.IsNullOrEmpty(barcode))
            {
                return;
            }
            // The lookup may return null; OnCallback then assigns nothing.
            ScanBarCodeProduct = _productService.QueryProductByBarCode(barcode);
            var dialogParameters = new DialogParameters();
            dialogParameters.Add("barcode", barcode);
            // The "AddPackType" dialog asks whether the scanned product is the box or the single
            // product. Prism's ShowDialog is modal, so the log line below runs after the dialog
            // and OnCallback have finished.
            _dialogService.ShowDialog("AddPackType", dialogParameters, OnCallback);
            _logger.Info("新建箱单关系收到扫码条码：" + barcode);
        }

        private void OnCallback(IDialogResult result)
        {
            // An empty parameter set means the dialog closed without a choice.
            if (result.Parameters.Count == 0)
            {
                return;
            }
            var type = result.Parameters.GetValue<PackType>("type");
            // With no product found for the code, the choice is ignored and the record is left
            // unchanged.
            if (ScanBarCodeProduct != null)
            {
                if (type == PackType.Box)
                {
                    if (ScanBarCodeProduct != null && ScanBarCodeProduct.pType != (int)global::Infrastructure.Enums.ProductType.Common)
                    {
                        Toast.ShowTwo("箱品必须是标品");
                        return;
                    }
                    PackProductContact.MasterId = ScanBarCodeProduct.Id;
                    PackProductContact.MasterSpecId = ScanBarCodeProduct.SpecId;
                    if (ScanBarCodeProduct.pName.Length > 13)
                    {
                        PackProductContact.MasterName = ScanBarCodeProduct.pName.Substring(0, 13) + "...";
                    }
                    else
                    {
                        PackProductContact.MasterName = ScanBarCodeProduct.pName;
                    }
                }
                else if (type == PackType.Single)
                {
                    if (ScanBarCodeProduct.pType != (int)global::Infrastructure.Enums.ProductType.Common)
                    {
                        Toast.ShowTwo("单品必须是标品");
                        return;
                    }
                    PackProductContact.SlaveId = ScanBarCodeProduct.Id;
                    PackProductContact.SlaveSpecId = ScanBarCodeProduct.SpecId;
                    if (ScanBarCodeProduct.pName.Length > 13)
                    {
                        PackProductContact.SlaveName = ScanBarCodeProduct.pName.Substring(0, 13) + "...";
                    }
                    else
                    {
                        PackProductContact.SlaveName = ScanBarCodeProduct.pName;
                    }
                    // The same non-weighed rule and QuantityMax choice as in the selection dialog
                    // path, so both ways of picking a single product behave alike.
                    if (ScanBarCodeProduct.WeightWay == ProductWeightWay.Genaral || (ScanBarCodeProduct.puName == "g" && ScanBarCodeProduct.WeightWay != ProductWeightWay.Genaral))
                    {
                        PackProductContact.SlaveIsWeightWay = false;
                    }
                    else
                    {
                        PackProductContact.SlaveIsWeightWay = true;
                    }
                    QuantityMax = ScanBarCodeProduct.puName == "g" ? 999999 : 9999999.999m;
                }
                // Scanned products feed the same suggestion lookup as products picked in the
                // dialog.
                PromptProduct(type, ScanBarCodeProduct.pName, ScanBarCodeProduct.SpecId);
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance on every navigation, which is why
            // OnNavigatedTo resets the form each time.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Pairs with the Subscribe in OnNavigatedTo so scans stop reaching this form once it
            // is left; otherwise every revisit would add another handler.
            _eventAggregator.GetEvent<ScanBarCodeEvent>().Unsubscribe(OnScanBarCode);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<ScanBarCodeEvent>().Subscribe(OnScanBarCode);
            // Each visit starts from a fresh record and closed dropdowns; for a new relation this
            // is the whole reset.
            PackProductContact = new PackProductInfo();
            IsDropDownOpenBox = false;
            IsDropDownOpenSingle = false;
            IsEdit = navigationContext.Parameters.GetValue<bool>("isedit");
            if (IsEdit)
            {
                var jsondata = navigationContext.Parameters.GetValue<string>("jsondata");
                // When there is no JSON, edit mode stays on with the blank record.
                if (string.IsNullOrEmpty(jsondata))
                {
                    return;
                }
                var info = JsonConvert.DeserializeObject<PackProductInfo>(jsondata);
                if (info != null)
                {
                    PackProductContact = info;
                    // These copies stay fixed while PackProductContact is edited, giving EditPack
                    // the original spec ids to compare against.
                    BoxProductSpecId = info.MasterSpecId;
                    SingleProductCount = info.SlaveNum;
                    SingleProductSpecId = info.SlaveSpecId;
                }
            }
        }
    }
}
