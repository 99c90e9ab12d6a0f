/*
 * Drives the detail screen for one stock-in or stock-out record. It reacts to two events:
 * DetailViewChangeTextEvent switches the screen between in-stock and out-stock wording, and
 * QueryInStockRecordsDetailEvent sends a record summary to Init. Init resets paging, takes the
 * totals from that summary and starts GetInStockDetail, which fills DataModel.ReceiptList from
 * IProductStockService in pages of 500 lines. InStockDetailListNextPage loads further pages after
 * the last loaded line. The fields _init, _detailQuery, _detailSeq and _pageNum are shared across
 * these calls, so that overlapping loads and loads for a stale record are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cashier.Common.Global;

using Infrastructure.Interfaces;

using Mapster;

using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;

using Printer.Core.Interface;
using Printer.Core.Models;

using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Data.Helper;
using Product.Infrastructure.Enums;
using Product.Model.Request;
using Product.Model.Stock;
using Product.Stock.Model;

using Shared.Language.Helper;
using Shared.Language.Strings;

namespace Product.Stock.ViewModels
{
	public class InStockDetailViewModel : INavigationAware
	{
		#region 字段和属性
		private readonly IContainerProvider _containerProvider;
		private readonly IEventAggregator _eventAggregator;
		private readonly INavRegionManager _navRegionManager;
		private readonly IProductStockService _productStockService;
		private readonly IPrinterModulsService _printerModulsService;
		private readonly ILsLogger _logger;
		/// <summary>
		/// True only while the synchronous part of Init runs, so InStockDetailListNextPage ignores
		/// calls made during it.
		/// </summary>
		private bool _init = false;
		/// <summary>
		/// Set while a request is in flight so GetInStockDetail ignores new calls; Init clears it
		/// so a new record can load even if an older request is still pending.
		/// </summary>
		private bool _detailQuery = false;
		/// <summary>
		/// Raised by each Init; every request keeps the value it started with, to spot responses
		/// for an earlier record.
		/// </summary>
		private int _detailSeq = 0;
		public InStockDetailModel DataModel { get; set; }
		/// <summary>
		/// The getter builds a new DelegateCommand on every read.
		/// </summary>
		public DelegateCommand PrintInStockCommand => new DelegateCommand(PrintInStock);
		public DelegateCommand<string> ChangeToInCheckCommand => new DelegateCommand<string>(ChangeToInCheck);
		private int _pageNum = 1;
		private int _pageSize = 500;
		#endregion
		public InStockDetailViewModel(IContainerProvider containerProvider,
			IEventAggregator eventAggregator, INavRegionManager navRegionManager, IProductStockService productStockService,
			ILsLogger logger, IPrinterModulsService printerModulsService)
		{
			_printerModulsService = printerModulsService;
			_containerProvider = containerProvider;
			_eventAggregator = eventAggregator;
			_navRegionManager = navRegionManager;
			_productStockService = productStockService;
			_logger = logger;
			//订阅查询入库记录详情消息
			_eventAggregator.GetEvent<DetailViewChangeTextEvent>().Subscribe(OnChangeText);
			// Init runs each time a record summary is published.
			_eventAggregator.GetEvent<QueryInStockRecordsDetailEvent>().Subscribe(Init);
			DataModel = new InStockDetailModel();
		}


		/// <summary>
		/// Any type other than OutStock counts as in-stock; IsInStock later chooses the print mode
		/// in PrintInStock.
		/// </summary>
		private void OnChangeText(BusinessTypeEnum currentType)
		{
			if (currentType == BusinessTypeEnum.OutStock)
			{
				DataModel.OperType = Strings.出库;
				DataModel.IsInStock = false;
			}
			else
			{
				DataModel.OperType = Strings.入库;
				DataModel.IsInStock = true;
			}
		}

		#region 查询入库记录详情

		/// <summary>
		/// 查询入库记录详情
		/// </summary>
		private void Init(InOutStockTotalInfo info)
		{
			_init = true;
			_pageNum = 1;
			_detailQuery = false;
			// Raising the counter marks any response still pending for the previous record as
			// stale.
			_detailSeq++;
			if (info != null && !string.IsNullOrEmpty(info.Id))
			{
				// GetInStockDetail is async void, so it runs up to its first await (clearing the
				// list, since _pageNum is 1) and then returns; the totals below come from the
				// summary, not from the detail response.
				GetInStockDetail(info.Id);
				DataModel.ProductCategoryNum = info.ProductCategoryNum;
				// Formats with up to two decimals, e.g. 12.50 becomes "12.5" and 3.456 becomes
				// "3.46".
				DataModel.Total =info.Total.ToDecimal().ToString("0.##");
				DataModel.TotalPrice = info.TotalPrice;
			}
			else
			{
				DataModel.IsShowDetailInfoListData = false;
				DataModel.ProductCategoryNum = "0";
				DataModel.Total = "0";
				DataModel.TotalPrice = "0";
			}
			_init = false;
		}

		/// <summary>
		/// 查询入库记录详情
		/// </summary>
		/// <returns></returns>
		public async void GetInStockDetail(string id)
		{

			// A page request made while another load is running is ignored.
			if (_detailQuery || string.IsNullOrEmpty(id)) return;

			try
			{
				_detailQuery = true;
				var seq = _detailSeq;
				// The list is cleared before the first page, so a new record replaces all lines.
				if (_pageNum <= 1)
					DataModel.ReceiptList.Clear();
				var req = new InvDetailReq();
				req.id = id;
				req.pageSize = _pageSize;
				// Later pages send the Id of the last loaded line as lastId, so the server
				// continues after it instead of returning the first page again.
				if (_pageNum > 1 && DataModel.ReceiptList.Any())
					req.lastId = DataModel.ReceiptList.LastOrDefault().Id;
				var result = await _productStockService.GetInventoryReceiptDetail(req);
				// Init ran for another record meanwhile (and may have started a newer request), so
				// this response belongs to the old record and is dropped.
				if (seq != _detailSeq) return;
				// The flag is cleared only for the current record; for a stale response, Init has
				// already reset it.
				_detailQuery = false;
				if (result != null && result.Success)
				{
					// Keeping the record Id lets InStockDetailListNextPage request the next page
					// for the same record.
					DataModel.Id = result.Id.ToString();
					DataModel.ReceiptNo = result.ReceiptNo;
					DataModel.BusinessNo = result.BusinessNo;
					DataModel.BusinessType = result.BusinessType;
					DataModel.BusinessNoText = string.Empty;
					// Any business type other than "7" or "3" leaves BusinessNoText empty.
					if (!string.IsNullOrEmpty(result.BusinessNo) && !string.IsNullOrEmpty(result.BusinessType))
					{
						//盘点单类型 7-来自盘点 3-来自库存预警
						if (result.BusinessType == "7")
						{
							DataModel.BusinessNoText = Strings.InvCheckDetail3;
						}
						else if (result.BusinessType == "3")
						{
							DataModel.BusinessNoText = Strings.InvCheckDetail11;
						}
					}
					DataModel.BusinessTypeConvert = LocalizationHelper.GetString(result.BusinessTypeConvert);
					DataModel.CreateUser = result.CreateUser;
					DataModel.CreateTime = result.CreateTime;
					DataModel.Remark = result.Remark;
					DataModel.OperateType = result.OperateType;
					// The area for the check link or remark appears when either one has text.
					if(!string.IsNullOrEmpty(DataModel.BusinessNoText) || !string.IsNullOrEmpty(result.Remark))
					{
						DataModel.IsShowInCheckOrResion = true;
					}
					else
					{
						DataModel.IsShowInCheckOrResion = false;
					}
					// The set keeps each supplier once, e.g. A, B, A joins to "A、B". It starts with the
					// suppliers of the lines already loaded, so a later page adds to them.
					HashSet<string> items = new HashSet<string>(DataModel.ReceiptList.Select(r => r.SupplierName).Where(n => n != "--"));
					if (result.ReceiptList != null && result.ReceiptList.Any())
					{
						foreach (var item in result.ReceiptList)
						{
							var data = new InvReceiptDetailInfo();
							data.Id = item.Id;
							data.ProductName = item.ProductName;
							data.ProductBarCode = item.ProductBarCode;
							data.CoverImageAddress = item.CoverImageAddress;
							data.UnitName = item.UnitName;
							data.ActualInvNum = item.ActualInvNum.ToDecimal().ToString("0.##");
							data.BatchNo = item.BatchNo;
							// A BatchNo that is missing or shorter than 5 characters is shown as it is.
							// "ABCDEFGHIJ" shows as "ABC***FGHIJ".
							data.BatchNoText = (item.BatchNo == null || item.BatchNo.Length < 5) ? item.BatchNo : item.BatchNo.Substring(0, 3) + "***" + item.BatchNo.Substring(item.BatchNo.Length - 5);
							if (!string.IsNullOrEmpty(item.ProductProductionTime))
							{
								// If parsing fails, dt stays DateTime.MinValue and is shown as
								// "0001-01-01".
								DateTime.TryParse(item.ProductProductionTime, out DateTime dt);
								data.ProductProductionTime = dt.ToString("yyyy-MM-dd");
							}
							else
							{
								data.ProductProductionTime = "--";
							}
							data.ProductPurchasePrice = item.ProductPurchasePrice.ToDecimal();
							data.ProductTotalPrice = item.ProductTotalPrice.ToDecimal();
							// A missing supplier is shown as "--" and is not added to the supplier
							// set.
							data.SupplierName = !string.IsNullOrEmpty(item.SupplierName) ? item.SupplierName : "--";
							if (!string.IsNullOrEmpty(item.SupplierName))
							{
								items.Add(item.SupplierName);
							}
							DataModel.ReceiptList.Add(data);
						}
						// These are set only when the page has lines, so an empty page leaves the
						// list visibility and supplier text as they were.
						DataModel.IsShowDetailInfoListData = true;
						DataModel.SupplierNameItems = string.Join("、", items);
						DataModel.SupplierName = DataModel.SupplierNameItems;
					}
				}
				else
				{
					DataModel.IsShowDetailInfoListData = false;
					// The server message is shown if there is one; otherwise a fixed fallback text
					// is shown.
					Cashier.Common.Toast.Toast.ShowTwo(string.IsNullOrEmpty(result?.Message) ? "盘点列表查询超时" : result?.Message, System.Windows.MessageBoxImage.None);
				}
			}
			catch (Exception ex)
			{
				// Clearing the flag lets a later call try again.
				_detailQuery = false;
				_logger.Error($"查询{DataModel.OperType}记录详情异常,{ex}");
				// The full exception is logged, and a message is shown to the user.
				Cashier.Common.Toast.Toast.ShowTwo("盘点列表查询超时", System.Windows.MessageBoxImage.None);
			}
		}

		/// <summary>
		/// 加载入库记录详情列表下一页
		/// </summary>
		public void InStockDetailListNextPage()
		{
			// Otherwise the page number is raised and the record Id from the last response is
			// reused.
			if (_init) return;
			_pageNum++;
			GetInStockDetail(DataModel.Id.ToString());
		}
		#endregion

		private void PrintInStock()
		{
			try
			{
				// Mapster copies the properties of DataModel that have matching names into a new
				// StockPrint.
				StockPrint stockPrint = DataModel.Adapt<StockPrint>();
				stockPrint.TypeName = IntToTypeString.GetTypeByString(DataModel.BusinessType);
				// Purchase prices are hidden unless the PurchasePriceInquiry permission is exactly
				// "1".
				stockPrint.HidPurchasePrice = Global.CurBusinessPermission.PurchasePriceInquiry != "1";
				// The second argument is true for out-stock records.
				_printerModulsService.PrintInOrOutStock(stockPrint, !DataModel.IsInStock);
			}
			catch (Exception ex)
			{
				_logger.Error($"打印{DataModel.OperType}单异常,{ex}");
				// The full exception goes to the log; the caller gets a new Exception that carries
				// only its message.
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 跳转到盘点记录页面详情
		/// </summary>
		/// <param name="BusinessNo"></param>
		private void ChangeToInCheck(string BusinessNo)
		{
			if (string.IsNullOrEmpty(BusinessNo)) { return; }
			NavigationParameters param = new NavigationParameters();
			param.Add("checkNo", BusinessNo);
			// Opens InvCheckRecordView in the MaskHost region and passes the business number as
			// "checkNo".
			_navRegionManager.NavProductRegion("MaskHost", "盘点记录", "InvCheckRecordView", "", "", param);
		}
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			// Returning false means Prism will not reuse this instance when navigating to this
			// view.
			return false;
		}

		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
		}

		public void OnNavigatedTo(NavigationContext navigationContext)
		{
		}
	}
}
