/*
 * Drives a batch stock-in screen. Rows are added through a product picker, a barcode scan or quick
 * product creation, and each row carries a quantity, a purchase price and an optional production
 * date. Every add, remove or check change ends in RefshSelectState and CaleType, which keep the
 * select-all flag, the selected count, the totals and the park/retrieve mode in step. Confirming
 * checks the input, shows a summary dialog and sends the selected rows in one request; local stock
 * is raised and a ticket printed from those rows before they are removed. The list can also be
 * parked as a JSON order and later restored from the order service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Cashier.Common;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Infrastructure;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Utils;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Model.SelectProduct;
using Product.Model.Stock;
using Product.Print;
using Product.Stock.Business;
using Product.Stock.Model;
using Product.Stock.ViewModels.Common;
using Product.Data.Helper;
using Cashier.Common.Global;
using Cashier.Common.Share;
using Cashier.Common.Interface;
using Cashier.Common.Model;
using Cashier.Common.Print;
using Cashier.Common.Util;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Toast;
using HardwareDevice.Model;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Newtonsoft.Json;
using Product.Main.ViewModel;
using Product.Stock.Views.Common;
using Infrastructure.Interfaces;
using Product.Main.Behavior;
using Mapster;

namespace Product.Stock.ViewModels.Betch
{
	public partial class BetchInStockViewModel : ProductBaseViewModel, INavigationAware, IHangOrder
	{
		private readonly IProductStockService _productStockService;
		private readonly IContainerProvider _containerProvider;
		private readonly IDialogService _dialogService;
		private readonly INavRegionManager _navRegionManager;
		private readonly IEventAggregator _eventAggregator;
		private readonly ILsLogger _logger;
		private readonly ILeftNavigation _leftNavigation;
		private readonly IProductAdd _productAddService;
		private readonly global::Infrastructure.Product.IProductService _productService;
		private readonly IProductStockList _productStockList;
		private readonly IProductOrderService _productOrderService;
		private readonly Printer.Core.Interface.IPrinterModulsService _printerModulsService;
		/// <summary>
		/// Reason text entered for an "other" business type; it is prefilled in the reason view and
		/// sent as the request remark only when the selected type is an "other" type.
		/// </summary>
		protected string ortherReson;

		#region 顶部信息

		/// <summary>
		/// Loaded list of suppliers with a placeholder entry at index 0; Validation and the request
		/// read the separate Supplier property instead.
		/// </summary>
		private List<InvSupplierVo> _suppliers;

		/// <summary>
		/// 供应商数据
		/// </summary>
		public List<InvSupplierVo> Suppliers
		{
			get => _suppliers;
			set
			{
				if (Equals(_suppliers, value))
				{
					return;
				}

				_suppliers = value;
				RaisePropertyChanged(nameof(Suppliers));
			}
		}

		private InvSupplierVo _selectedSupplier;

		/// <summary>
		/// 选择的供应商类型
		/// </summary>
		public InvSupplierVo SelectedSupplier
		{
			get => _selectedSupplier;
			set
			{
				if (Equals(_selectedSupplier, value))
				{
					return;
				}

				_selectedSupplier = value;
				RaisePropertyChanged(nameof(SelectedSupplier));
			}
		}

		private List<InvOperateDictResultModel> _inStockType;

		/// <summary>
		/// 入库类型
		/// </summary>
		public List<InvOperateDictResultModel> InStockType
		{
			get => _inStockType;
			set
			{
				if (Equals(_inStockType, value))
				{
					return;
				}

				_inStockType = value;
				RaisePropertyChanged(nameof(InStockType));
			}
		}

		private InvOperateDictResultModel _selectedInStockType;

		/// <summary>
		/// 入库类型
		/// </summary>
		public InvOperateDictResultModel SelectedInStockType
		{
			get => _selectedInStockType;
			set
			{
				if (Equals(_selectedInStockType, value))
				{
					return;
				}

				_selectedInStockType = value;
				RaisePropertyChanged(nameof(SelectedInStockType));
			}
		}

		#endregion

		/// <summary>
		/// Working rows of the batch; IsSelected on each row decides whether it is counted,
		/// submitted, printed and removed after success.
		/// </summary>
		private ObservableCollection<BetchInOrOutStockInfo> _betchInOrOutStockInfos = new ObservableCollection<BetchInOrOutStockInfo>();

		public ObservableCollection<BetchInOrOutStockInfo> BetchInOrOutStockInfos
		{
			get => _betchInOrOutStockInfos;
			set
			{
				if (Equals(_betchInOrOutStockInfos, value))
				{
					return;
				}

				_betchInOrOutStockInfos = value;
				// CheckCommand, CheckRollCommand and OrderCommand build a new DelegateCommand on
				// every get, so raising their names makes bindings fetch fresh instances.
				RaisePropertyChanged(nameof(CheckCommand));
				RaisePropertyChanged(nameof(CheckRollCommand));
				RaisePropertyChanged(nameof(OrderCommand));
				RaisePropertyChanged(nameof(BetchInOrOutStockInfos));
			}
		}

		private ObservableCollection<ComboxItemModel> _inTypeList;

		public ObservableCollection<ComboxItemModel> InTypeList
		{
			get => _inTypeList;
			set
			{
				if (Equals(_inTypeList, value))
				{
					return;
				}

				_inTypeList = value;
				RaisePropertyChanged(nameof(InTypeList));
			}
		}

		private ComboxItemModel _selectedItem;

		public ComboxItemModel SelectedItem
		{
			get => _selectedItem;
			set
			{
				if (Equals(_selectedItem, value))
				{
					return;
				}

				// Runs before the field changes so the handler still has the previous item, which
				// it may queue as a revert when an "other" type has no reason yet.
				InTypeSelectChanged(value, _selectedItem);
				SetProperty(ref _selectedItem, value);
			}
		}

		private bool _selectedAll;

		public bool SelectedAll
		{
			get => _selectedAll;
			set
			{
				if (_selectedAll == value)
				{
					return;
				}

				_selectedAll = value;
				RaisePropertyChanged(nameof(SelectedAll));
			}
		}

		/// <summary>
		/// Supplier chosen in the supplier selection view; a null value or a null Id makes
		/// Validation open that view instead of continuing.
		/// </summary>
		private ComboxItemModel _supplier;

		public ComboxItemModel Supplier
		{
			get => _supplier;
			set
			{
				if (Equals(_supplier, value))
				{
					return;
				}

				SetProperty(ref _supplier, value);
			}
		}

		private DelegateCommand _selectedProductCommand;

		public DelegateCommand SelectedProductCommand
		{
			get => _selectedProductCommand;
			set
			{
				if (Equals(_selectedProductCommand, value))
				{
					return;
				}

				_selectedProductCommand = value;
				RaisePropertyChanged(nameof(SelectedProductCommand));
			}
		}

		private DelegateCommand _allCheckedCommand;

		public DelegateCommand AllCheckedCommand
		{
			get => _allCheckedCommand;
			set
			{
				if (Equals(_allCheckedCommand, value))
				{
					return;
				}

				_allCheckedCommand = value;
				RaisePropertyChanged(nameof(AllCheckedCommand));
			}
		}

		private ICommand _keyBoradCommand;

		public ICommand KeyBoradCommand
		{
			get => _keyBoradCommand;
			set
			{
				if (Equals(_keyBoradCommand, value))
				{
					return;
				}

				_keyBoradCommand = value;
				RaisePropertyChanged(nameof(KeyBoradCommand));
			}
		}

		private ICommand _supplierSelectedClickCmd;
		public ICommand SupplierSelectedClickCmd
		{
			get => _supplierSelectedClickCmd;
			private set
			{
				if (Equals(_supplierSelectedClickCmd, value))
				{
					return;
				}

				_supplierSelectedClickCmd = value;
				RaisePropertyChanged(nameof(SupplierSelectedClickCmd));
			}
		}

		private ICommand _delectedCommand;

		public ICommand DelectedCommand
		{
			get => _delectedCommand;
			private set
			{
				if (Equals(_delectedCommand, value))
				{
					return;
				}

				_delectedCommand = value;
				RaisePropertyChanged(nameof(DelectedCommand));
			}
		}

		private ICommand _setDateCommand;

		public ICommand SetDateCommand
		{
			get => _setDateCommand;
			private set
			{
				if (Equals(_setDateCommand, value))
				{
					return;
				}

				_setDateCommand = value;
				RaisePropertyChanged(nameof(SetDateCommand));
			}
		}

		private ICommand _confirmCommand;

		public ICommand ConfirmCommand
		{
			get => _confirmCommand;
			private set
			{
				if (Equals(_confirmCommand, value))
				{
					return;
				}

				_confirmCommand = value;
				RaisePropertyChanged(nameof(ConfirmCommand));
			}
		}

		public DelegateCommand<object> CheckCommand => new DelegateCommand<object>(CheckSingleProduct);

		public DelegateCommand<object> CheckRollCommand => new DelegateCommand<object>(CheckRollProduct);

		private DelegateCommand _storageRecordCommand;

		public DelegateCommand StorageRecordCommand
		{
			get => _storageRecordCommand;
			set
			{
				if (Equals(_storageRecordCommand, value))
				{
					return;
				}

				_storageRecordCommand = value;
				RaisePropertyChanged(nameof(StorageRecordCommand));
			}
		}

		/// <summary>
		/// Number of selected rows, recomputed by CaleType.
		/// </summary>
		private int _inInventory;

		public int InInventory
		{
			get => _inInventory;
			set
			{
				if (_inInventory == value)
				{
					return;
				}

				_inInventory = value;
				RaisePropertyChanged(nameof(InInventory));
			}
		}

		/// <summary>
		/// Sum of the quantities of the selected rows, recomputed by AllPrice and stored as the
		/// count of a parked order.
		/// </summary>
		private decimal _inInvertoryNumber;

		public decimal InInvertoryNumber
		{
			get => _inInvertoryNumber;
			set
			{
				if (decimal.Equals(_inInvertoryNumber, value))
				{
					return;
				}

				_inInvertoryNumber = value;
				RaisePropertyChanged(nameof(OrderCommand));
				RaisePropertyChanged(nameof(InInvertoryNumber));
			}
		}

		/// <summary>
		/// Formatted total purchase amount of the selected rows, produced by AllPrice through
		/// FormatCurrency.
		/// </summary>
		private string _totalPrice = "0.0000";

		public string TotalPrice
		{
			get => _totalPrice;
			set
			{
				if (string.Equals(_totalPrice, value, StringComparison.Ordinal))
				{
					return;
				}

				_totalPrice = value;
				RaisePropertyChanged(nameof(OrderCommand));
				RaisePropertyChanged(nameof(TotalPrice));
			}
		}

		public BetchInStockViewModel(IProductStockService productStockService, IContainerProvider containerProvider,
			IDialogService dialogService, INavRegionManager navRegionManager, IEventAggregator eventAggregator,
			ILsLogger logger, ILeftNavigation leftNavigation, IProductAdd productAddService, global::Infrastructure.Product.IProductService productService, IProductStockList productStockList, IProductOrderService productOrderService, Printer.Core.Interface.IPrinterModulsService printerModulsService)
		{
			_productStockService = productStockService;
			_printerModulsService = printerModulsService;
			_containerProvider = containerProvider;
			_dialogService = dialogService;
			// Commands only capture method groups here, so the services assigned below are not
			// read until a command runs.
			InitCommand();
			_navRegionManager = navRegionManager;
			_eventAggregator = eventAggregator;
			_logger = logger;
			_leftNavigation = leftNavigation;
			_productAddService = productAddService;
			_productService = productService;
			_productStockList = productStockList;
			_productOrderService = productOrderService;
			// Logging out empties the working list so rows do not carry over to the next user.
			_eventAggregator.GetEvent<LoginOutEvent>().Subscribe(OnLoginOut);
		}

		private void OnLoginOut()
		{
			BetchInOrOutStockInfos.Clear();
		}

		private void InitCommand()
		{
			SelectedProductCommand = new DelegateCommand(SelectedProductMethod);
			AllCheckedCommand = new DelegateCommand(AllChecked);
			StorageRecordCommand = new DelegateCommand(StorageRecord);
			KeyBoradCommand = new DelegateCommand<object>(KeyBoradMethod);
			SupplierSelectedClickCmd = new DelegateCommand(SupplierSelectedClickMethod);
			DelectedCommand = new DelegateCommand<object>(DelectedMethod);

			SetDateCommand = new DelegateCommand<object>(SetDateMethod);
			ConfirmCommand = new DelegateCommand(ConfirmMethod);
		}

		private void KeyBoradMethod(object sender)
		{
			// Opens the on-screen number pad for the element passed as the command parameter
			// without moving focus.
			NumberKeyBoardBehavior.ShowNumKeyBoardWithOutFocus(sender);
		}

		/// <summary>
		/// 添加商品
		/// </summary>
		private void SelectedProductMethod()
		{
			DialogParameters param = new DialogParameters();
			var specIds = BetchInOrOutStockInfos.Select(t => t.SpcId).ToList();
			param.Add("SpecIds", BetchInOrOutStockInfos.Select(t => t.SpcId).ToList());
			// The picker gets the spec ids already in the list; OnCallback then treats its result
			// as the full new selection.
			_dialogService.ShowDialog("SelectProductView", param, OnCallback);
		}

		private void OnCallback(IDialogResult result)
		{
			// Cancelling the picker leaves the list unchanged.
			if (result.Result != ButtonResult.OK)
				return;

			var data = result.Parameters.GetValue<List<SelectProductModel>>("result");
			if (data == null || !data.Any())
			{
				// An empty OK result means every product was deselected, so all rows go and the
				// counters are recomputed.
				BetchInOrOutStockInfos.Clear();

				RefshSelectState();
				CaleType();
				return;//删除
			}

			// Drops rows whose spec is not in the returned selection; for example rows A,B with
			// result B,C keep B and then add C below.
			BetchInOrOutStockInfos.RemoveAll(t => data.All(z => z.SpecId !=t.SpcId));

			LoadingWindowHelper.ShowLoading("");
			// Rows are added at ContextIdle priority so the loading window shown just before can
			// render while the loop runs.
			Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
			{
				try
				{
					foreach (var item in data)
					{
						// Only specs not yet in the list get a new row, so existing rows keep
						// their edited quantity and price.
						if (BetchInOrOutStockInfos.FirstOrDefault(t => t.SpcId == item.SpecId) == null)
						{
							AddBatchInfo(item);
						}
					}
					RefshSelectState();
					CaleType();
				}
				catch (Exception ex)
				{
					LoadingWindowHelper.CloseLoading();
					_logger.Error("批量入库选商品异常：" + ex?.ToString());
				}
			})
			).Completed += (sender, e) =>
			  {
				  RefshSelectState();
				  CaleType();
				  LoadingWindowHelper.CloseLoading();
			  };
		}

		/// <summary>
		/// 库存记录
		/// </summary>
		private void StorageRecord()
		{
			var parm = new NavigationParameters();
			parm.Add("opType", BusinessTypeEnum.InStock);
			_navRegionManager.NavProductRegion(RegionMain.MainSecondRegion, Strings.InboundRecords, StockPageKeys.RecordsView, "", "", parm);
		}

		/// <summary>
		/// 是否截获导航目标
		/// </summary>
		/// <param name="navigationContext"></param>
		/// <returns></returns>
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			// Returning true makes Prism reuse this instance on every navigation to the view,
			// which is why OnNavigatedTo clears and reloads the state.
			return true;
		}

		/// <summary>
		/// 离开页面事件
		/// </summary>
		/// <param name="navigationContext"></param>
		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
			// Unsubscribing stops scans made on other pages from adding rows here.
			_eventAggregator.GetEvent<ScanBarCodeEvent>().Unsubscribe(OnScanBarCode);
		}

		public void OnNavigatedTo(NavigationContext navigationContext)
		{
			// When offline nothing is subscribed or reloaded, so the page keeps whatever state it
			// had.
			if (!OnlineValidUtil.RequireOnline()) return;
			_eventAggregator.GetEvent<ScanBarCodeEvent>().Subscribe(OnScanBarCode);

			// Each visit starts with an empty list; parked orders are reloaded by InitOrder.
			BetchInOrOutStockInfos.Clear();
			Init();
			InitOrder();

			// These are static hooks on the order view models, pointed at this instance so a
			// retrieve or delete there acts on this list.
			ProductGetOrderViewModel.ResultCallback = OnGetOrder;
			ProductGetOrderViewModel.DelectCallback = OnDelectOrder;
			ProductGetOrderViewModel.DelectAll = OnDelectAllOrder;
			FastAction = FastCallBack;
		}

		private void OnScanBarCode(string barcode)
		{
			// Once the list holds more than 500 rows, for example 501, further scans are refused
			// before any lookup.
			if (BetchInOrOutStockInfos.Count > 500)
			{
				Cashier.Common.Toast.Toast.ShowTwo("最多支持500条商品得批量操作");
				return;
			}

			// Scans arriving while another menu is selected are ignored.
			if (_leftNavigation.GetSelectMenu() != MenuType.BatchStockIn) return;
			try
			{
				if (string.IsNullOrEmpty(barcode)) return;

				// Lookup order: a known barcode first, then a scale barcode, then quick creation
				// for an unknown 13-character code when fast recording is enabled.
				if (_productAddService.ExistBarCode(barcode))
				{
					AddFastProduct(barcode);
					return;
				}
				else
				{
					var barCodeProductItem = ProductBarCodeHelper.GetBarCodeScaleProduct(barcode);
					if (barCodeProductItem != null)
					{
						AddBarCodeScaleProduct(barCodeProductItem);
						return;
					}

					if (ProductSetting.IsFastRecord)
					{
						// Unknown codes of any other length are dropped without a message.
						if (barcode.Length != 13) return;
						AddProduct(barcode);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("搜索商品列表", ex);
			}
			_logger.Info("商品盘点收到条码：" + barcode);
		}

		public void AddBarCodeScaleProduct(BarCodeProductItem barCodeProductItem)
		{
			if (barCodeProductItem == null)
				return;

			// The scale code is taken out of the scanned barcode and matched exactly against
			// ScaleBarCode, since the name query may return other products.
			var scaleBarCode = ProductBarCodeHelper.GetScaleBarCode(barCodeProductItem);

			var item = _productService.QueryProductByName(scaleBarCode).Adapt<List<SelectProductModel>>()
				.FirstOrDefault(t => t.ScaleBarCode == scaleBarCode);
			if (item == null)
				return;

			// The weight read from the barcode becomes ScaleWeight, which AddProductToList adds to
			// an existing row or AddBatchInfo uses as the starting quantity.
			var scaleWeight = ProductBarCodeHelper.GetScaleBarCodeProduct(item, barCodeProductItem);
			item.ScaleWeight = scaleWeight;
			AddProductToList(item);
		}

		private void AddFastProduct(string barcode)
		{
			// Only an exact BarCode match is used; a null result makes AddProductToList do
			// nothing.
			var item = _productService.QueryProductByName(barcode).Adapt<List<SelectProductModel>>().FirstOrDefault(t => t.BarCode == barcode);
			AddProductToList(item);
		}

		private void AddProductToList(SelectProductModel item)
		{
			if (item != null)
			{
				// A repeated scan of a spec already in the list changes its quantity instead of
				// adding a second row.
				var previous = BetchInOrOutStockInfos.FirstOrDefault(t => t.SpcId == item.SpecId);
				if (previous != null)
				{
					// Count-based rows (WeightWay 0 or 2) go up by one, e.g. "3" becomes "4";
					// other rows add the scanned weight, e.g. "1.5" plus 0.25 becomes "1.75".
					if (previous.WeightWay == 0 || previous.WeightWay == 2)
					{
						int first;
						int.TryParse(previous.InStockNumber, out first);
						previous.InStockNumber = (first + 1).ToString();
					}
					else
					{
						previous.InStockNumber = (previous.InStockNumber.ToDecimal()+ item.ScaleWeight).ToString();
					}

					return;
				}
				// New scanned rows go to the top of the list so the latest scan is visible first.
				AddBatchInfo(item,true);

				RefshSelectState();

				CaleType();
			}
		}

		public void AddProduct(string barCode)
		{
			var param = new NavigationParameters();
			param.Add(Consts.ProductBarCode, barCode);
			// The quick-create view gets FastAction so the product it creates comes back through
			// FastCallBack.
			param.Add("Action", FastAction);

			_navRegionManager.NavProductRegion(RegionMain.MaskHost, "快速建档", StockPageKeys.FastAddProductView, "", "", param);
		}

		private Action<SelectProductModel> _fastAction;
		private Action<SelectProductModel> FastAction
		{
			get => _fastAction;
			set
			{
				if (Equals(_fastAction, value))
				{
					return;
				}

				_fastAction = value;
				RaisePropertyChanged(nameof(FastAction));
			}
		}
		private void FastCallBack(SelectProductModel item)
		{
			// A product that is already listed is not added again.
			var previous = BetchInOrOutStockInfos.FirstOrDefault(t => t.SpcId == item.SpecId);
			if (previous != null)
			{
				return;
			}

			AddBatchInfo(item,true);

			RefshSelectState();
			CaleType();
		}

		private void AddBatchInfo(SelectProductModel item, bool first = false)
		{
			// Every new row starts selected with quantity "1" and reports edits back through
			// AllPrice.
			var row = new BetchInOrOutStockInfo
			{
				Id = item.Id,
				ProductName = item.pName,
				SpcId = item.SpecId,
				CurrentStock = item.invQuantity,
				InStockNumber = "1",
				Price = item.SalePrice,
				AvgPurchasePrice = item.AvgPurchasePrice,
				LastPurchasePrice = item.LastPurchasePrice,
				UnitName = item.puName,
				CoverImageAddress = item.CoverImageAddress,
				BarCode = item.BarCode,
				WeightWay = (int)item.WeightWay,
				IsSelected = true,
				AllPriceCallBack = AllPrice,
			};

			// Purchase price is prefilled only with the price inquiry permission: last purchase
			// price when SalePriceMode is 1, otherwise average purchase price, with four decimals,
			// e.g. 12.5 gives "12.5000".
			if (Global.CurBusinessPermission.PurchasePriceInquiry == "1")
			{
				if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1)
				{
					row.PurPrice = row.LastPurchasePrice.ToString("0.0000");
				}
				else
				{
					row.PurPrice = row.AvgPurchasePrice.ToString("0.0000");
				}
			}
			else
			{
				// Without the permission the price stays empty, and Validation refuses a selected
				// row with no price.
				row.PurPrice = "";
			}

			// A weighed scan replaces the default quantity of one with the scanned weight.
			if (item.ScaleWeight>0)
			{
				row.InStockNumber = item.ScaleWeight.ToString();
			}

			if (first)
			{
				BetchInOrOutStockInfos.Insert(0, row);
			}
			else
			{
				BetchInOrOutStockInfos.Add(row);
			}
		}

		private void Init()
		{
			// Resets the header state; OrderName 1 puts the order button in retrieve mode for the
			// empty list.
			SelectedAll = false;

			OrderName = 1;
			CaleType();
			GetAllSupplier();
			GetInStockType();
			FillComBox();
		}

		private async void GetAllSupplier()
		{
			var suppliers = await _productStockService.GetSupplier();
			// The placeholder has no supplier id and is selected by default; Supplier is cleared
			// so a new supplier must be picked for the next submit.
			suppliers.Insert(0, new InvSupplierVo { SupplierName = "选择供应商" });
			Suppliers = new List<InvSupplierVo>(suppliers);
			SelectedSupplier = Suppliers[0];
			Supplier = null;
		}

		private async void GetInStockType()
		{
			var req = new InvOperateDictReq
			{
				BusinessType = 2,
			};
			var result = await _productStockService.GetOperateDict(req);
			InStockType = result.DataList;
			// The first returned type is preselected; an empty list leaves the selection null.
			SelectedInStockType = InStockType.FirstOrDefault();
		}

		private void SupplierSelectedClickMethod()
		{
			var param = new NavigationParameters();
			param.Add("Supplier", Supplier);

			// The selection view reports back through this static callback, which sets Supplier.
			SupplierSelectedViewModel.CallBack = SelectSupplierCallBack;
			_navRegionManager.NavProductRegion(RegionMain.MaskHost, "供应商选择", CommonPageKeys.SupplierSelectedView, "", "", param);
		}

		/// <summary>
		/// A parameter that is not a row removes nothing but still refreshes the select state and
		/// totals.
		/// </summary>
		private void DelectedMethod(object parameter)
		{
			var item = parameter as BetchInOrOutStockInfo;
			if (item != null)
			{
				BetchInOrOutStockInfos.Remove(item);
			}

			RefshSelectState();
			CaleType();
		}

		private void SetDateMethod(object parameter)
		{
			var item = parameter as BetchInOrOutStockInfo;
			if (item == null)
			{
				return;
			}

			var param = new NavigationParameters();
			// The picker opens on the row's own date when it already has one, otherwise on the
			// current time.
			if (item.IsShowDate)
			{
				param.Add("Date", item.DateOfManufacture);
			}
			else
			{
				param.Add("Date", DateTime.Now);
			}
			DateSelectedViewModel.CallBack = SetDate;
			// The row is remembered because the date callback carries only the chosen date.
			_stockInfo = item;
			_navRegionManager.NavProductRegion(RegionMain.MaskHost, "日期选择", CommonPageKeys.DateSelectedView, "", "", param);
		}

		private BetchInOrOutStockInfo _stockInfo;
		private void SetDate(DateTime time)
		{
			// Setting the date also turns on its display, which makes the date part of the
			// request.
			_stockInfo.IsShowDate = true;
			_stockInfo.DateOfManufacture = time;
		}

		private void ConfirmMethod()
		{
			// Stops without opening anything when the current user lacks the inbound resource.
			if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.inbound, true))
			{
				return;
			}

			// 验证
			if (Validation())
			{
				var param = new DialogParameters();
				// The summary dialog gets the operation type, the selected type, the selected
				// count and the formatted total.
				param.Add("StoreOpType", FenverelStoreOpType.PRODUCT_IN);
				param.Add("Type", SelectedItem);
				param.Add("InInventory", InInventory);
				param.Add("TotalPrice", TotalPrice);

				_dialogService.ShowDialog("BatchInfoView", param, OnBatchInfoViewCallback);
			}
		}

		/// <summary>
		/// Sends the selected rows as one stock-in. Local stock is raised only after the server
		/// reports success; the rows are removed after printing, which reads them.
		/// </summary>
		private async void OnBatchInfoViewCallback(IDialogResult dialogResult)
		{
			if (dialogResult.Result != ButtonResult.OK)
			{
				return;
			}

			bool isPrint = dialogResult.Parameters.GetValue<bool>("IsPrint");

			var para = new BatchWarehouseInPara();
			// SelectedItem and Supplier were checked by Validation before this dialog was shown.
			para.businessType = SelectedItem.Id.ToInt();
			para.supplierId = Supplier.Id.ToLong();
			if (BusinessHelper.OrtherType(SelectedItem.Id))
			{
				para.remark = ortherReson;
			}

			para.inboundList = new List<InboundVo>();
			foreach (var info in BetchInOrOutStockInfos.Where(t => t.IsSelected))
			{
				para.inboundList.Add(new InboundVo
				{
					inboundQuantity = info.InStockNumber,
					producedDate = info.IsShowDate ? info.DateOfManufacture?.ToString("yyyy-MM-dd") : null,
					productId = info.Id,
					productSpecId = info.SpcId,
					purchasePrice = info.PurPrice
				});
			}

			LoadingWindowHelper.ShowLoading("");
			try
			{
				var result = await _productStockList.BatchWarehouseIn(para);
				if (result is { Success: true })
				{
					// Local stock is raised per selected row with the same quantity that was sent.
					foreach (var info in BetchInOrOutStockInfos.Where(t => t.IsSelected))
					{
						_productStockList.AddInventory(info.SpcId, info.Id, info.InStockNumber.ToDecimal());
					}
					GCUtil.BigDataGC();
					LoadingWindowHelper.CloseLoading();
					if (isPrint)
					{
						// Printing reads the selected rows, so it has to run before they are
						// removed below.
						PrintTicket(result);
					}

					BetchInOrOutStockInfos.RemoveAll(item => item.IsSelected);
					InventorySingleton.Instance.IsChangeInventory = true;
					Cashier.Common.Toast.Toast.Success(Strings.商品入库成功);
					// Reloads suppliers and types; the supplier is reset to the placeholder and
					// Supplier cleared.
					Init();
				}
				else
				{
					LoadingWindowHelper.CloseLoading();
					Cashier.Common.Toast.Toast.Show(Strings.入库失败 + "：" + result?.Message);
				}
			}
			catch (Exception e)
			{
				_logger.Error($"批量入库异常：{e}");
				Cashier.Common.Toast.Toast.Show(Strings.入库失败 + "：" + e.Message);
			}
			finally
			{
				// Runs on every path, so the loading window closes even when the request throws.
				LoadingWindowHelper.CloseLoading();
			}
		}

		private void PrintTicket(BatchWarehouseInResponse batchWarehouseInResponse)
		{
			// Errors here are logged and not rethrown, so a print failure does not undo or hide
			// the completed stock-in.
			try
			{
				var printdata = new Product.Stock.Model.InStockDetailModel();

				var ticket = new InvInTicket(IntToTypeString.GetTypeByString(batchWarehouseInResponse.InboundResponse.businessTypeConvert));
				ticket.TicketType = PrintTicketEnum.InvInTicket;
				ticket.IsReprinting = false;
				ticket.StoreName = Global.UserInfo?.user_info?.storeName;
				ticket.Remark = batchWarehouseInResponse.InboundResponse.remark;

				printdata.CreateTime = batchWarehouseInResponse.InboundResponse.createTime;
				printdata.ReceiptNo = batchWarehouseInResponse.InboundResponse.receiptNo;
				printdata.Remark = batchWarehouseInResponse.InboundResponse.remark;
				printdata.BusinessTypeConvert = SelectedItem.Name;
				printdata.CreateUser = batchWarehouseInResponse.InboundResponse.createUser;
				printdata.ProductCategoryNum = batchWarehouseInResponse.InboundResponse.productTotal.ToString();
				printdata.Total = batchWarehouseInResponse.InboundResponse.inboundQuantity;
				printdata.SupplierName = Supplier.Name;
				printdata.TotalPrice = batchWarehouseInResponse.InboundResponse.inboundTotalPrice;
				// The business number is copied only for business type values "7" and "3".
				if (batchWarehouseInResponse.InboundResponse.businessTypeConvert == "7" || batchWarehouseInResponse.InboundResponse.businessTypeConvert == "3")
				{
					printdata.BusinessNo = batchWarehouseInResponse.InboundResponse.businessNo;
				}
				printdata.ReceiptList = new ObservableCollection<InvReceiptDetailInfo>();
				// The receipt lists the selected rows with their quantity and purchase subtotal,
				// the same rows that were submitted.
				foreach (var k in BetchInOrOutStockInfos)
				{
					if (k.IsSelected)
					{
						var reskitem = new InvReceiptDetailInfo();
						reskitem.ProductName = k.ProductName;
						reskitem.ActualInvNum = k.InStockNumber;
						reskitem.UnitName = k.UnitName;
						reskitem.ProductTotalPrice = k.PurPriceSubtotal;
						printdata.ReceiptList.Add(reskitem);
					}
				}
				_printerModulsService.PrintInOrOutStock(printdata.Adapt<Printer.Core.Models.StockPrint>(), false);
			}
			catch (System.Exception e)
			{
				_logger.Error($"打印入库单异常,{e}");
			}
		}

		private bool Validation()
		{
			// Checks run in order and stop at the first failure: supplier, any row selected,
			// purchase prices, business type, then zero-price confirmation.
			if (Supplier == null || Supplier.Id == null)
			{
				SupplierSelectedClickMethod();
				return false;
			}

			if (BetchInOrOutStockInfos.All(t => t.IsSelected == false))
			{
				Cashier.Common.Toast.Toast.ShowTwo("请选择商品");
				return false;
			}

			if (BetchInOrOutStockInfos.Any(t => (t.IsSelected && string.IsNullOrEmpty(t.PurPrice))))
			{
				Cashier.Common.Toast.Toast.Show("请输入进货单价");
				return false;
			}

			if (SelectedItem == null || string.IsNullOrEmpty(SelectedItem.Id))
			{
				Cashier.Common.Toast.Toast.Show("请选择入库类型");
				return false;
			}

			// A selected row with UsePurPrice 0 needs a confirmation; Prism ShowDialog is modal,
			// so OnOperationViewCallback has set OperationResult before it is returned.
			if (BetchInOrOutStockInfos.Any(t => (t.IsSelected && t.UsePurPrice == 0)))
			{
				_dialogService.ShowDialog("OperationView", null, OnOperationViewCallback);
				return OperationResult;
			}


			return true;
		}

		/// <summary>
		/// Outcome of the confirmation dialog opened by Validation; only an OK result lets the
		/// submit go on.
		/// </summary>
		private bool _operationResult;

		private bool OperationResult
		{
			get => _operationResult;
			set
			{
				if (_operationResult == value)
				{
					return;
				}

				_operationResult = value;
				RaisePropertyChanged(nameof(OperationResult));
			}
		}

		private void OnOperationViewCallback(IDialogResult result)
		{
			if (result.Result == ButtonResult.OK)
			{
				OperationResult = true;
				return;
			}

			OperationResult = false;
		}

		private void CheckSingleProduct(object parameter)
		{
			// The row's own check state is already changed by its binding, so only the derived
			// state is recomputed here.
			RefshSelectState();
			CaleType();
		}

		private void CheckRollProduct(object parameter)
		{
			var item = parameter as BetchInOrOutStockInfo;
			if (item == null)
			{
				return;
			}


			// Flips the row when it is clicked instead of its check box.
			item.IsSelected = !item.IsSelected;

			RefshSelectState();
			CaleType();
		}

		private void AllChecked()
		{
			// With no rows the select-all flag is left as it is.
			if (!BetchInOrOutStockInfos.Any())
			{
				return;
			}

			foreach (var o in BetchInOrOutStockInfos)
			{
				// Copies the bound select-all value to every row; RefshSelectState is not needed
				// because the flag is the source.
				o.IsSelected = SelectedAll;
			}
			CaleType();
		}

		/// <summary>
		/// 刷新选中状态
		/// </summary>
		private void RefshSelectState()
		{
			// Select-all is true only for a non-empty list with every row selected; an empty list
			// gives false.
			if (BetchInOrOutStockInfos.Any() && BetchInOrOutStockInfos.All(o => o.IsSelected))
			{
				SelectedAll = true;
				return;
			}
			SelectedAll = false;
		}

		private void SelectSupplierCallBack(ComboxItemModel item)
		{
			Supplier = item;
		}

		private void CaleType()
		{
			var selected = BetchInOrOutStockInfos.Where(t => t.IsSelected);

			// Counts selected rows only; unselected rows stay in the list but count nowhere.
			InInventory = selected.Count();
			AllPrice();

			// The parked-order badge is shown whenever at least one parked order exists.
			if (AllOrder.Count > 0)
			{
				IsShowNumb = true;
			}
			else
			{
				IsShowNumb = false;
			}

			// OrderName decides what the order button does: 1 for an empty list retrieves a parked
			// order, 0 otherwise parks the current list.
			if (BetchInOrOutStockInfos.Count == 0)
			{
				OrderName = 1;
			}
			else
			{
				OrderName = 0;
			}
		}

		private void FillComBox()
		{
			// The request runs on a worker thread, and the items are added through the dispatcher
			// because the combo list is bound to the UI.
			Task.Run(async () =>
			{
				InTypeList = new ObservableCollection<ComboxItemModel>();
				var stockReq = new InvOperateDictReq
				{
					InvFlag = 2,
					BusinessMode = (int)BusinessMode.BATCH_IN_OUT_OfFICE,
				};

				// InvFlag 2 and the batch business mode filter the types returned for this screen.
				var stockList = await _productStockService.GetOperateDict(stockReq);
				if (stockList != null && stockList.DataList.Count > 0)
				{
					// dispatcher到主线程
					Application.Current.Dispatcher.Invoke(() =>
					{
						//遍历集合，取出数据中对应的操作类型或业务类型字段来展示
						foreach (var item in stockList.DataList)
						{
							//将集合中取出的类型封装成ComboxItemModel类型的数据集合
							InTypeList.Add(new ComboxItemModel
							{
								Id = string.IsNullOrEmpty(item.OperateType) ? item.BusinessType?.ToString() : item.OperateType,
								Name = LocalizationHelper.GetString(item.OperateName)
							});
						}

						// Selecting the first item goes through the SelectedItem setter, so an
						// "other" type here opens the reason view.
						SelectedItem = InTypeList[0];
					});
				}
			});
		}

		/// <summary>
		/// 验证选择的业务类型是否为 ”其他“ 如果为其他则弹出输入原因的dialog.
		/// </summary>
		/// <returns></returns>
		public bool OrtherViewCheck()
		{
			// A missing selection is reported as true, the same as an "other" type.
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
		/// 显示选择原因的弹出页面 业务类型为：操作类型其他和业务类型其他时弹出页面选择原因。
		/// </summary>
		private void ShowOrtherView()
		{
			var param = new NavigationParameters();
			var para = new TypeSelectedPara();
			// The reason view shows all types, prefilled with the current reason.
			para.Items = InTypeList.ToList();
			para.Reason = ortherReson;
			para.Placeholder = Strings.TypeSelectTip6;
			para.Title = Strings.TypeSelectTip6;
			param.Add("para", para);

			// The view answers through this static callback with the chosen type and reason.
			TypeSelectedViewModel.CallBack = TypeSelectCallBack;
			_navRegionManager.NavProductRegion(RegionMain.MaskHost, "", CommonPageKeys.TypeSelectedView, "", "", param);
		}

		private void InTypeSelectChanged(ComboxItemModel newComboxItem, ComboxItemModel oldComboxItem)
		{
			if (newComboxItem == null)
			{
				return;
			}

			if (BusinessHelper.OrtherType(newComboxItem.Id))
			{
				// With no reason yet, the old selection is restored after the current UI work, so
				// an "other" type stays selected only once TypeSelectCallBack supplies a reason.
				if (string.IsNullOrEmpty(ortherReson))
				{
					//点击选中框后取消选中
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)(() =>
						{
							// The short wait lets the combo box finish its own selection change
							// before the value is set back.
							Task.Delay(5).Wait();
							SelectedItem = oldComboxItem;
						})
					);
				}

				ShowOrtherView();
			}
		}

		private void TypeSelectCallBack(ComboxItemModel comboxItem, string reason)
		{

			if (BusinessHelper.OrtherType(comboxItem.Id))
			{
				// The item is stored on the field directly, so InTypeSelectChanged does not open
				// the reason dialog again.
				ortherReson = reason;

				SetProperty(ref _selectedItem, InTypeList.Where(x => x.Id == comboxItem.Id).FirstOrDefault(), nameof(SelectedItem));
			}
			else
			{
				// A non-"other" type goes through the normal setter and clears nothing in
				// ortherReson.
				SelectedItem = comboxItem;
			}
		}


		/// <summary>
		/// Public because each row calls it through AllPriceCallBack after its quantity or price
		/// changes.
		/// </summary>
		public void AllPrice()
		{
			var selected = BetchInOrOutStockInfos.Where(t => t.IsSelected);
			// Empty quantities count as zero; for example selected rows "2", "" and "1.5" give
			// 3.5.
			InInvertoryNumber = selected.Sum(t => !string.IsNullOrEmpty(t.InStockNumber) ? decimal.Parse(t.InStockNumber) : 0);
			TotalPrice = selected.Sum(t => t.PurPriceSubtotal).FormatCurrency();
		}

		public DelegateCommand OrderCommand
		{
			// A new command is created on each get; it runs OrderMethod, which branches on
			// OrderName.
			get { return new DelegateCommand(OrderMethod); }
		}

		private int _orderName = 1;
		public int OrderName
		{
			get => _orderName;
			set
			{
				if (_orderName == value)
				{
					return;
				}

				_orderName = value;
				RaisePropertyChanged(nameof(OrderCommand));
				RaisePropertyChanged(nameof(OrderName));
			}
		}

		private string _orderNumb;
		public string OrderNumb
		{
			get => _orderNumb;
			set
			{
				if (string.Equals(_orderNumb, value, StringComparison.Ordinal))
				{
					return;
				}

				_orderNumb = value;
				RaisePropertyChanged(nameof(OrderNumb));
			}
		}

		private bool _isShowNumb;
		public bool IsShowNumb
		{
			get => _isShowNumb;
			set
			{
				if (_isShowNumb == value)
				{
					return;
				}

				_isShowNumb = value;
				RaisePropertyChanged(nameof(IsShowNumb));
			}
		}

		/// <summary>
		/// Parked stock-in orders loaded from the order service, each with the storage id set by
		/// InitOrder.
		/// </summary>
		private List<BatchOrderBase<List<BetchInOrOutStockInfo>>> _allOrder = new List<BatchOrderBase<List<BetchInOrOutStockInfo>>>();
		/// <summary>
		/// 挂单记录集合
		/// </summary>
		public List<BatchOrderBase<List<BetchInOrOutStockInfo>>> AllOrder
		{
			get => _allOrder;
			set
			{
				if (Equals(_allOrder, value))
				{
					return;
				}

				_allOrder = value;
				RaisePropertyChanged(nameof(CheckCommand));
				RaisePropertyChanged(nameof(CheckRollCommand));
				RaisePropertyChanged(nameof(OrderCommand));
				RaisePropertyChanged(nameof(AllOrder));
			}
		}

		private void InitOrder()
		{
			// Rebuilt from storage each time so the list and badge match what the order service
			// holds.
			AllOrder.Clear();
			var itemList = _productOrderService.GetAllOrder(OrderEnum.StockIn);
			if (itemList != null && itemList.Count > 0)
			{
				OrderNumb = itemList.Count().ToString();
				IsShowNumb = true;
				foreach (var item in itemList)
				{
					// Each stored value is the JSON written by OrderMethod; the storage id is put
					// on it for retrieve and delete.
					var list = JsonConvert.DeserializeObject<BatchOrderBase<List<BetchInOrOutStockInfo>>>(item.Value);
					list.Id = item.Id;
					AllOrder.Add(list);
				}
			}
			else
			{
				// With no parked orders the badge is hidden and OrderNumb keeps its last value.
				IsShowNumb = false;
			}
		}
		private void OrderMethod()
		{
			//挂单
			if (OrderName == 0)
			{
				// Parking saves every row, selected or not, with its check state, so a retrieve
				// restores the same selection.
				var order = new BatchOrderBase<List<BetchInOrOutStockInfo>>();
				order.CreateUserName = Global.UserInfo.merchantName;
				order.Numb = InInvertoryNumber;
				order.TotalPrice = TotalPrice;
				order.Data = BetchInOrOutStockInfos.ToList();
				order.CreateDateTime = DateTime.Now;

				_productOrderService.Registration(OrderEnum.StockIn, JsonConvert.SerializeObject(order));
				// After parking, the list is empty, CaleType switches to retrieve mode and
				// InitOrder refreshes the badge.
				BetchInOrOutStockInfos.Clear();
				CaleType();
				InitOrder();
			}
			//取单
			else
			{
				// Retrieve mode with nothing parked only shows a message.
				if (AllOrder.Count <= 0)
				{
					Cashier.Common.Toast.Toast.ShowTwo("暂无可取单");
					return;
				}

				// A single parked order is restored directly without showing the chooser.
				if (AllOrder.Count == 1)
				{
					OnGetOrder(AllOrder[0].Id);
					return;
				}

				var list = new List<ShowPosOrderItem>();

				foreach (var item in AllOrder)
				{
					var order = new ShowPosOrderItem();
					order.Id = item.Id;
					order.Date = item.CreateDateTime.ToString();
					order.Person = item.CreateUserName;
					order.TotalCount = item.Numb;
					order.TotalPrice = item.TotalPrice;
					order.OrderItems = new List<OrderItem>();
					// The preview shows at most four lines: with 6 rows itemcount is 4, rows 0 to
					// 2 show name and quantity and the fourth line shows "...".
					var itemcount = item.Data.Select(t => t.IsSelected).Count();
					itemcount = Math.Min(itemcount, 4);
					for (int i = 0; i < itemcount; i++)
					{
						var parkedItem = item.Data[i];
						if (i < 3)
						{
							order.OrderItems.Add(new OrderItem { Name = parkedItem.ProductName, Count = parkedItem.InStockNumber, EllipsisVisibility = Visibility.Collapsed });
						}
						else
						{
							order.OrderItems.Add(new OrderItem { Name = "...", EllipsisVisibility = Visibility.Visible });
						}
					}

					// An order with a single preview line hides its total in the chooser.
					if (order.OrderItems.Count == 1)
					{
						order.TotalVisibility = Visibility.Collapsed;
					}
					list.Add(order);
				}

				var param = new NavigationParameters();
				param.Add("Orders", list);

				// The chooser answers through the static hooks set in OnNavigatedTo.
				_navRegionManager.NavProductRegion(RegionMain.MaskHost, "取单", CommonPageKeys.ProductGetOrderView, "", "", param);
			}
		}


		private void OnDelectOrder(long orderId)
		{
			// PickUpOrder removes the order from storage, which is also how a single order is
			// deleted.
			_productOrderService.PickUpOrder(orderId);
			InitOrder();
		}

		private void OnDelectAllOrder()
		{
			_productOrderService.ClearUpOrder(OrderEnum.StockIn);
			InitOrder();

		}

		private void OnGetOrder(long orderId)
		{
			// Puts the button in park mode since the list is about to get rows.
			OrderName = 0;
			var order = AllOrder.FirstOrDefault(t => t.Id == orderId);
			// Product data is read fresh by spec id, so stock, prices and names are current while
			// quantity, purchase price, date and check state come from the parked copy.
			var products = _productService.QueryProductByIds(order.Data.Select(t => t.SpcId));
			LoadingWindowHelper.ShowLoading("");
			try
			{
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
				{
					foreach (var item in products)
					{
						var parkedItem = order.Data.FirstOrDefault(t => t.SpcId == item.SpecId);
						var row = new BetchInOrOutStockInfo
						{
							Id = item.Id,
							ProductName = item.pName,
							SpcId = item.SpecId,
							CurrentStock = item.invQuantity,
							Price = item.SalePrice,
							AvgPurchasePrice = item.AvgPurchasePrice,
							LastPurchasePrice = item.LastPurchasePrice,
							UnitName = item.puName,
							CoverImageAddress = item.CoverImageAddress,
							BarCode = item.BarCode,
							WeightWay = (int)item.WeightWay,
							IsSelected = parkedItem.IsSelected,
							AllPriceCallBack = AllPrice,
						};
						row.InStockNumber = parkedItem.InStockNumber;
						row.PurPrice = parkedItem.PurPrice;
						row.DateOfManufacture = parkedItem.DateOfManufacture;
						// A date equal to new DateTime(1, 1, 1), the default DateTime value, is
						// treated as no date and stays hidden.
						if (row.DateOfManufacture != null && row.DateOfManufacture > new DateTime(1, 1, 1))
						{
							row.IsShowDate = true;
						}
						// Restored rows are appended after any rows already in the list.
						BetchInOrOutStockInfos.Add(row);
					}
				}))
				.Completed += (sender, e) =>
				{
					// Dispatcher to ui thread
					RefshSelectState();
					CaleType();
					Cashier.Common.Toast.LoadingWindowHelper.CloseLoading();
				};

				// The order is removed from storage and AllOrder reloaded right after the rows are
				// queued, before the dispatcher adds them.
				_productOrderService.PickUpOrder(orderId);
				InitOrder();
			}
			catch (Exception ex)
			{
				Cashier.Common.Toast.LoadingWindowHelper.CloseLoading();
				_logger.Error("入库取单异常：" + ex?.ToString());
			}
		}

		// When the mask in bulk into the warehouse page, iterate through the list to check whether the products in the list need to be entered the warehouse
		public bool NeedHangOrder()
		{
			// The host asks this before masking the page; any row, selected or not, counts as
			// unsaved work.
			return this.BetchInOrOutStockInfos.Count > 0;
		}

		/// <summary>
		/// Batch Stock is hang order
		/// </summary>
		public void HangOrder()
		{
			// Parks the list through OrderMethod, which parks only while OrderName is 0, i.e.
			// while CaleType has seen a non-empty list.
			OrderMethod();
		}

	}
}
