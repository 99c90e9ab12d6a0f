/*
 * Drives the detail screen for one inventory-check record. Publishing an id on
 * QueryInCheckRecordsDetailEvent calls Init, which resets paging and starts
 * GetInventoryCheckDetail. That method shows a loading window, fetches 20 lines at a time from
 * IProductStockService and adds them to DataModel.CheckList. InvCheckDetailListNextPage fetches
 * the next page after the last loaded line Id. PrintInCheck copies the header and the lines loaded
 * so far into an InvCheckListResp and publishes it as a StockCheckPrintEvent; this class does no
 * printing itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Cashier.Common.Toast;

using Infrastructure.Interfaces;

using Mapster;

using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;

using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Data.Helper;
using Product.Model;
using Product.Model.Request;
using Product.Model.Stock;
using Product.Stock.Model;

using Shared.Language.Helper;
using Shared.Language.Strings;

namespace Product.Stock.ViewModels
{
	public class InvCheckDetailViewModel : ProductBaseViewModel, INavigationAware
	{
		#region 字段和属性
		private readonly IContainerProvider _containerProvider;
		private readonly IEventAggregator _eventAggregator;
		private readonly IProductStockService _productStockService;
		private readonly ILsLogger _logger;
		private bool _init = false;
		/// <summary>
		/// Set while a request is in flight, so repeated calls to GetInventoryCheckDetail return at
		/// once.
		/// </summary>
		private bool _detailQuery = false;
		private InvCheckDetailModel _DataModel;
		/// <summary>
		/// Bindings read DataModel and PrintInCheckCommand through this property.
		/// </summary>
		public InvCheckDetailModel DataModel
		{
			get { return _DataModel; }
			set
			{
				// Assigning the same model, or one that Equals it, raises no notifications.
				if (Equals(_DataModel, value)) return;
				_DataModel = value;
				// The command getter returns a new instance on each read, so views bound to it
				// refresh when the model is replaced.
				RaisePropertyChanged(nameof(PrintInCheckCommand));
				RaisePropertyChanged();
			}
		}
		public DelegateCommand PrintInCheckCommand => new DelegateCommand(PrintInCheck);
		private int _pageNum = 1;
		private int _pageSize = 20;
		#endregion
		public InvCheckDetailViewModel(IContainerProvider containerProvider,
			IEventAggregator eventAggregator, IProductStockService productStockService,
			ILsLogger logger)
		{
			_containerProvider = containerProvider;
			_eventAggregator = eventAggregator;
			_productStockService = productStockService;
			_logger = logger;
			//订阅查询盘点记录详情消息
			_eventAggregator.GetEvent<QueryInCheckRecordsDetailEvent>().Subscribe(Init);
			DataModel = new InvCheckDetailModel();
		}

		#region 查询盘点记录详情

		/// <summary>
		/// 查询盘点记录详情
		/// </summary>
		private void Init(string id)
		{
			_init = true;
			_pageNum = 1;
			// Clearing the flag lets a new record load even if an earlier request has not
			// finished.
			_detailQuery = false;
			if (!string.IsNullOrEmpty(id))
			{
				GetInventoryCheckDetail(id);
			}
			else
			{
				// An empty id hides the list; the header fields keep their previous values.
				DataModel.IsShowDetailInfoListData = false;
			}
			_init = false;
		}

		/// <summary>
		/// 查询盘点记录详情
		/// </summary>
		/// <returns></returns>
		public async void GetInventoryCheckDetail(string id)
		{

			if (_detailQuery || string.IsNullOrEmpty(id)) return;

			try
			{
				_detailQuery = true;
				// The loading window is closed after the await on both the normal path and the
				// exception path.
				LoadingWindowHelper.ShowLoading("数据加载中...");
				var req = new InvDetailReq();
				req.id = id;
				req.pageSize = _pageSize;
				if (_pageNum <= 1)
				{
					DataModel.CheckList.Clear();
				}
				else
				{
					if (DataModel.CheckList != null && DataModel.CheckList.Any())
					{
						// The last loaded line's Id becomes lastId, so the server returns the
						// lines after it.
						req.lastId = DataModel.CheckList.LastOrDefault().Id.ToString();
					}
				}
				var result = await _productStockService.GetInventoryCheckDetail(req);
				_detailQuery = false;
				LoadingWindowHelper.CloseLoading();
				if (result != null && result.Success)
				{
					DataModel.Id = result.Id;
					DataModel.CheckNo = result.CheckNo;
					DataModel.CheckTypeConvert = LocalizationHelper.GetString(result.CheckTypeConvert);
					DataModel.CreateUser = result.CreateUser;
					DataModel.OperateTime = result.OperateTime;
					DataModel.Reason = result.Reason;
					// The totals use the default decimal format, while the line values below are
					// limited to two decimals.
					DataModel.Total = result.Total.ToDecimal().ToString();
					DataModel.TotalPrice = result.TotalPrice.ToDecimal().ToString();
					// The list is shown only when the page has lines; an empty page leaves the
					// visibility as it was.
					if (result.CheckList != null && result.CheckList.Any())
					{
						foreach (var items in result.CheckList)
						{
							var item = new InvCheckProductDetailInfo();
							item.Id = items.Id;
							item.ProductName = items.ProductName;
							item.ProductBarCode = items.ProductBarCode;
							item.CoverImageAddress = items.CoverImageAddress;
							item.UnitName = items.UnitName;
							// Up to two decimals are shown, e.g. 3.456 becomes "3.46" and 2.00
							// becomes "2".
							item.AvgPurchasePrice = items.AvgPurchasePrice.ToDecimal().ToString("0.##");
							item.AvgPurchasePriceAfter = items.AvgPurchasePriceAfter.ToDecimal().ToString("0.##");
							item.CheckAfterQuantity = items.CheckAfterQuantity.ToDecimal().ToString("0.##");
							item.CheckQuantity = items.CheckQuantity.ToDecimal().ToString("0.##");
							item.CheckUpAmount = items.CheckUpAmount.ToDecimal().ToString("0.##");
							item.CheckUpNum = items.CheckUpNum.ToDecimal().ToString("0.##");
							DataModel.CheckList.Add(item);
						}
						DataModel.IsShowDetailInfoListData = true;
					}
				}
				else
				{
					DataModel.IsShowDetailInfoListData = false;
					Cashier.Common.Toast.Toast.ShowTwo(string.IsNullOrEmpty(result?.Message) ? "盘点列表查询超时" : result?.Message, System.Windows.MessageBoxImage.None);
				}
			}
			catch (Exception ex)
			{
				LoadingWindowHelper.CloseLoading();
				_detailQuery = false;
				_logger.Error($"查询盘点记录详情异常,{ex}");
				Cashier.Common.Toast.Toast.ShowTwo("盘点列表查询超时", System.Windows.MessageBoxImage.None);
			}
		}

		/// <summary>
		/// 加载盘点记录详情列表下一页
		/// </summary>
		public void InvCheckDetailListNextPage()
		{
			// Calls made during Init are ignored; otherwise the next page is loaded for the Id
			// from the last response.
			if (_init) return;
			_pageNum++;
			GetInventoryCheckDetail(DataModel.Id.ToString());
		}

		/// <summary>
		/// 打印盘点单
		/// </summary>
		public void PrintInCheck()
		{
			InvCheckListResp printData = new InvCheckListResp();
			printData.CheckNo = DataModel.CheckNo;
			printData.CheckTypeConvert = LocalizationHelper.GetString(DataModel.CheckTypeConvert);
			printData.CreateUser = DataModel.CreateUser;
			printData.OperateTime = DataModel.OperateTime;
			printData.Reason = DataModel.Reason;
			printData.Total = DataModel.Total;
			printData.TotalPrice = DataModel.TotalPrice;
			// Mapster maps each loaded line to an InvCheckListVo, so the printout contains only
			// the pages loaded so far.
			printData.CheckList = DataModel.CheckList.Adapt<List<InvCheckListVo>>();
			_eventAggregator.GetEvent<StockCheckPrintEvent>().Publish(printData);
		}
		#endregion

		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			// Returning true lets Prism reuse this instance when navigating to this view.
			return true;
		}

		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
		}

		public void OnNavigatedTo(NavigationContext navigationContext)
		{
		}
	}
}
