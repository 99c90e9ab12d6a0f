/*
 * Drives a Prism/WPF screen that lists after-sale (refund request) orders, shows the selected
 * one's detail and opens the approve, reject and image dialogs. On navigation, InitData resets all
 * paging, filter and display state, then QueryOrder loads the first page of the "WAIT" filter.
 * QueryOrder fetches a page of records and the per-status counts, maps each record into an
 * AfterSaleOrderModel with a small timeline and thumbnail list, and on a first page selects the
 * first order and loads it through QueryOrderDetailAsync. Paging is keyed on the last loaded Id,
 * not on a page index. The Par filter and the _pageNum and _lastPageSize flags are shared by the
 * filter buttons, load-more and the RefreshAfterOrderEvent handler.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Http;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Windows;
using Infrastructure.Interfaces;
using Order.Core;
using Order.Core.Event;
using Order.Core.Interfaces;
using Order.Core.Models.TakeOrder.Request;
using Order.Core.Models.TakeOrder.Response;
using Order.Infrastructure;
using Order.Main.Business;
using Order.Main.Enums;
using Order.Main.Models.TakeOrder;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Product.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Order.Main.ViewModels.TakeOrder
{
  public class AfterSaleOrderViewModel : OrderBindableBase, INavigationAware
  {
    /// <summary>
    /// Number of records requested per query, sent as size; InitData sets it back to 10.
    /// </summary>
    private int _pageSize = 10;

    /// <summary>
    /// Only zero versus non-zero matters: zero means a first page, so startId is 0, the list is
    /// replaced and the first order is auto-selected. Every path that starts over sets it back to
    /// 0.
    /// </summary>
    private int _pageNum = 0;

    /// <summary>
    /// Guard owned by LoadMoreOrderMethod; it is set and cleared only there.
    /// </summary>
    private bool _Query = false;

    /// <summary>
    /// Becomes true when the server reports isLastPage == 1 and then blocks load-more until a reset
    /// to the first page clears it.
    /// </summary>
    private bool _lastPageSize = false;

    /// <summary>
    /// InitData sets this to Pending on every navigation.
    /// </summary>
    private AfterSaleMode templateMode;

    /// <summary>
    /// The three counts are overwritten from GetAfterSaleCount on each query where both the list
    /// and the count calls succeed, whatever page or filter was requested.
    /// </summary>
    private int pendingOrderCount = 0;
    private int refundedOrderCount = 0;
    private int rejectedOrderCount = 0;

    private Thickness viewMargin;
    private AfterSaleOrderRejectRefundViewModel rejectRefundVM;

    private AfterSaleOrderApproveRefundViewModel approveRefundVM;
    public AfterSaleMode TemplateMode
    {
      get => templateMode;
      set
      {
        if (templateMode != value)
        {
          templateMode = value;
          OnPropertyChanged(nameof(TemplateMode));
        }
      }
    }

    public int PendingOrderCount
    {
      get => pendingOrderCount;
      set
      {
        if (pendingOrderCount != value)
        {
          pendingOrderCount = value;
          OnPropertyChanged(nameof(PendingOrderCount));
        }
      }
    }

    public int RefundedOrderCount
    {
      get => refundedOrderCount;
      set
      {
        if (refundedOrderCount != value)
        {
          refundedOrderCount = value;
          OnPropertyChanged(nameof(RefundedOrderCount));
        }
      }
    }

    public int RejectedOrderCount
    {
      get => rejectedOrderCount;
      set
      {
        if (rejectedOrderCount != value)
        {
          rejectedOrderCount = value;
          OnPropertyChanged(nameof(RejectedOrderCount));
        }
      }
    }

    public Thickness ViewMargin
    {
      get => viewMargin;
      set
      {
        if (viewMargin != value)
        {
          viewMargin = value;
          OnPropertyChanged(nameof(ViewMargin));
        }
      }
    }
    public AfterSaleOrderRejectRefundViewModel RejectRefundVM
    {
      get => rejectRefundVM; set
      {
        if (Equals(rejectRefundVM, value))
        {
          return;
        }
        rejectRefundVM = value; OnPropertyChanged(nameof(RejectRefundVM));
      }
    }
    public AfterSaleOrderApproveRefundViewModel ApproveRefundVM
    {
      get => approveRefundVM; set
      {
        if (Equals(approveRefundVM, value))
        {
          return;
        }
        approveRefundVM = value; OnPropertyChanged(nameof(ApproveRefundVM));
      }
    }

    private ObservableCollection<AfterSaleOrderModel> _orders;
    public ObservableCollection<AfterSaleOrderModel> Orders
    {
      get => _orders;
      set
      {
        if (_orders != value)
        {
          _orders = value;
          OnPropertyChanged(nameof(Orders));
        }
      }
    }

    /// <summary>
    /// Starts as an empty model rather than null and is replaced only after a detail request
    /// succeeds, so until then the detail bindings and CopyOrderNoMethod see this empty instance.
    /// </summary>
    private AfterSaleOrderModel _selectedOrder = new AfterSaleOrderModel();
    public AfterSaleOrderModel SelectedOrder
    {
      get => _selectedOrder;
      set
      {
        if (_selectedOrder != value)
        {
          _selectedOrder = value;
          OnPropertyChanged(nameof(SelectedOrder));
        }
      }
    }
    /// <summary>
    /// SecondaryCloseCommand sets this back to None.
    /// </summary>
    private ViewRefundType viewRefundType;
    public ViewRefundType ViewRefundType
    {
      get => viewRefundType;
      set
      {
        if (viewRefundType != value)
        {
          viewRefundType = value;
          OnPropertyChanged(nameof(ViewRefundType));
        }
      }
    }



    /// <summary>
    /// True shows the empty-list state; it starts true and goes false once a query returns a
    /// non-null list.
    /// </summary>
    private bool isShowOrderNull = true;
    public bool IsShowOrderNull
    {
      get => isShowOrderNull;
      set
      {
        if (isShowOrderNull != value)
        {
          isShowOrderNull = value;
          OnPropertyChanged(nameof(IsShowOrderNull));
        }
      }
    }

    /// <summary>
    /// Set to false when a detail request starts and back to true when that request fails or
    /// throws, or when the list turns out empty.
    /// </summary>
    private bool isShowOrderDetailNull = true;
    public bool IsShowOrderDetailNull
    {
      get => isShowOrderDetailNull;
      set
      {
        if (isShowOrderDetailNull != value)
        {
          isShowOrderDetailNull = value;
          OnPropertyChanged(nameof(IsShowOrderDetailNull));
          OnPropertyChanged(nameof(isShowOrderDetailNull));
        }
      }
    }


    private ICommand copyOrderNoCmd;
    public ICommand CopyOrderNoCmd
    {
      get => copyOrderNoCmd; set
      {
        if (Equals(copyOrderNoCmd, value))
        {
          return;
        }
        copyOrderNoCmd = value;
        OnPropertyChanged(nameof(CopyOrderNoCmd));
      }
    }


    private ICommand openPaidAmtCmd;
    public ICommand OpenPaidAmtCmd
    {
      get => openPaidAmtCmd; set
      {
        if (Equals(openPaidAmtCmd, value))
        {
          return;
        }
        openPaidAmtCmd = value;
        OnPropertyChanged(nameof(OpenPaidAmtCmd));
      }
    }


    private ICommand loadMoreOrderCommand;
    public ICommand LoadMoreOrderCommand
    {
      get => loadMoreOrderCommand; set
      {
        if (Equals(loadMoreOrderCommand, value))
        {
          return;
        }
        loadMoreOrderCommand = value;
        OnPropertyChanged(nameof(LoadMoreOrderCommand));
      }
    }


    private ICommand buttonCommand;
    public ICommand ButtonCommand
    {
      get => buttonCommand; set
      {
        if (Equals(buttonCommand, value))
        {
          return;
        }
        buttonCommand = value;
        OnPropertyChanged(nameof(ButtonCommand));
      }
    }


    private ICommand selectOrderCommand;
    public ICommand SelectOrderCommand
    {
      get => selectOrderCommand; set
      {
        if (Equals(selectOrderCommand, value))
        {
          return;
        }
        selectOrderCommand = value;
        OnPropertyChanged(nameof(SelectOrderCommand));
      }
    }

    /// <summary>
    /// These three get-only commands are assigned once in the constructor.
    /// </summary>
    public ICommand RejectRefundCommand { get; }
    public ICommand ApproveRefundCommand { get; }

    public ICommand CopyOrderNumberCommand { get; }



    private ICommand thumbnailCommand;
    public ICommand ThumbnailCommand
    {
      get => thumbnailCommand; set
      {
        if (Equals(thumbnailCommand, value))
        {
          return;
        }
        thumbnailCommand = value;
        OnPropertyChanged(nameof(ThumbnailCommand));
      }
    }


    private ICommand secondaryCloseCommand;
    public ICommand SecondaryCloseCommand
    {
      get => secondaryCloseCommand; set
      {
        if (Equals(secondaryCloseCommand, value))
        {
          return;
        }
        secondaryCloseCommand = value;
        OnPropertyChanged(nameof(SecondaryCloseCommand));
      }
    }

    /// <summary>
    /// Current queryStatus filter: "WAIT" from InitData, replaced by ButtonMethod, and reused by
    /// load-more and by the refresh event.
    /// </summary>
    string Par;

    private readonly IEventAggregator _ea;

    private readonly IRegionManager _regionManager;
    private readonly ITakeOrderService _takeOrderService;

    ILsLogger _logger;
    private readonly INavRegionManager _navRegionManager;
    /// <summary>
    /// Wires every command to its handler and subscribes to the refresh event; loading starts only
    /// in OnNavigatedTo.
    /// </summary>
    public AfterSaleOrderViewModel(IEventAggregator ea, IRegionManager regionManager, ITakeOrderService takeOrderService, ILsLogger lsLogger
        , INavRegionManager navRegionManager)
    {
      _ea = ea;
      _regionManager = regionManager;
      _takeOrderService = takeOrderService;
      _logger = lsLogger;
      _navRegionManager = navRegionManager;

      RejectRefundCommand = new DelegateCommand<object>(RejectRefund);
      ApproveRefundCommand = new DelegateCommand<object>(ApproveRefund);
      CopyOrderNumberCommand = new DelegateCommand<object>(CopyOrderNumber);
      ButtonCommand = new DelegateCommand<string>(ButtonMethod);
      SelectOrderCommand = new DelegateCommand<object>(SelectOrderMethod);
      LoadMoreOrderCommand = new DelegateCommand(LoadMoreOrderMethod);
      OpenPaidAmtCmd = new DelegateCommand<object>(OpenPaidAmtMethod);
      CopyOrderNoCmd = new DelegateCommand<object>(CopyOrderNoMethod);
      ThumbnailCommand = new DelegateCommand<object>(ThumbnailMethod);
      SecondaryCloseCommand = new DelegateCommand<object>(o =>
      {
        ViewRefundType = ViewRefundType.None;
      });


      // Reloads the first page of the current filter. Orders is not cleared here; QueryOrder
      // replaces it because _pageNum is 0. UIThread delivery keeps the ObservableCollection
      // updates on the WPF dispatcher thread.
      _ea.GetEvent<RefreshAfterOrderEvent>().Subscribe(async () =>
      {
        _pageNum = 0;
        _lastPageSize = false;
        await QueryOrder(Par, false);
      }, ThreadOption.UIThread);
    }

    private void OnCancel()
    {
      viewRefundType = ViewRefundType.None;
    }


    /// <summary>
    /// Runs on each navigation to this view and starts from a clean state; the query is not
    /// awaited, so navigation returns while loading continues.
    /// </summary>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
      InitData();

      QueryOrder("WAIT", true);
    }

    /// <summary>
    /// Replaces Orders with a new collection instead of clearing it. It also resets the counts,
    /// paging flags and empty states, and sets Par to the same "WAIT" filter that OnNavigatedTo
    /// queries.
    /// </summary>
    private void InitData()
    {
      TemplateMode = AfterSaleMode.Pending;

      PendingOrderCount = 0;
      RefundedOrderCount = 0;
      RejectedOrderCount = 0;
      Par = "WAIT";
      Orders = new ObservableCollection<AfterSaleOrderModel>();
      _pageNum = 0;
      _pageSize = 10;
      _Query = false;
      _lastPageSize = false;
      IsShowOrderNull = true;
      IsShowOrderDetailNull = true;
    }

    private void Complete()
    {


    }

    /// <summary>
    /// Shows the loading overlay, then awaits the list request and the count request one after the
    /// other. Data is applied only when both succeed; otherwise the current list stays as it is. An
    /// exception shows both empty states, is logged and appears as an error toast. The finally
    /// block closes the overlay on every path.
    /// </summary>
    async Task QueryOrder(string type, bool isshow = true)
    {
      try
      {
        LoadingWindowHelper.ShowLoading("数据加载中...");
        ObservableCollection<AfterSaleOrderModel> tempOrders = new ObservableCollection<AfterSaleOrderModel>();
        AfterSaleListReq dataVo = new AfterSaleListReq();
        dataVo.queryStatus = type;
        // Keyset paging: a later page sends the Id of the last loaded order. For example, if the
        // last row has Id 120, the request carries startId 120 and size 10. An empty Orders list,
        // or a last Id that is not positive, falls back to 0.
        if (_pageNum != 0)
        {
          dataVo.startId = Orders.LastOrDefault()?.Id > 0 ? Orders.LastOrDefault().Id : 0;
        }
        else
        {
          dataVo.startId = 0;
        }
        dataVo.size = _pageSize;
        AfterSaleListResp afterSaleListResp = await _takeOrderService.GetAfterSaleList(dataVo);
        var afterSaleListCountResp = await _takeOrderService.GetAfterSaleCount();
        if (afterSaleListResp.Success && afterSaleListCountResp.Success)
        {
          PendingOrderCount = afterSaleListCountResp.ActualData.waitTotal;
          RefundedOrderCount = afterSaleListCountResp.ActualData.refundTotal;
          RejectedOrderCount = afterSaleListCountResp.ActualData.refuseTotal;
          // A null list does not change Orders. On a first page it shows both empty states; on a
          // later page the rows already loaded stay visible.
          if (afterSaleListResp.ActualData == null || afterSaleListResp.ActualData.slideList == null)
          {
            if (_pageNum == 0)
            {
              IsShowOrderNull = true;
              IsShowOrderDetailNull = true;
            }
            LoadingWindowHelper.CloseLoading();
            return;
          }
          // Cleared here and set again below if the mapping leaves Orders empty.
          IsShowOrderNull = false;
          if (afterSaleListResp.ActualData != null)
          {
            afterSaleListResp.ActualData.slideList.ForEach(x =>
            {
              AfterSaleOrderModel model = new AfterSaleOrderModel();
              model.Id = x.id;
              model.OrderNo = x.orderNo;
              model.OrderChannel = x.orderChannel;
              model.OrderNumber = x.takeNo;
              // A non-numeric orderStatus leaves Status at its default.
              if (int.TryParse(x.orderStatus, out int result))
              {
                model.Status = result;
              }
              model.ReservationType = x.reservationType;
              model.AfterRefundStatus = x.refundStatus;

              // Status text is set only for orderStatus "3" and chosen by foodType: "1" and "2"
              // share one text, "4" has its own, and "3" shares a text with any other value.
              if (x.orderStatus == "3")
              {
                switch (x.foodType)
                {
                  case "1": model.StatusTxt = "待备货"; break;
                  case "2": model.StatusTxt = "待备货"; break;
                  case "3": model.StatusTxt = "待配送"; break;
                  case "4": model.StatusTxt = "待自提"; break;
                  default: model.StatusTxt = "待配送"; break;
                }
              }
              var refundTxt = string.Empty;
              // refundStatus 2 gives the full-refund wording and any other value the partial
              // wording; it is used only in the applicant node's text.
              if (x.refundStatus == 2)
              {
                refundTxt = "全额退款";
              }
              else
              {
                refundTxt = "部分退款";
              }

              // Only a result with exactly two entries is used, and only its first entry's Text.
              var time = OrderFieldHandle.GetTakeoutTimeInfoDesc(x.reservationType, x.estimateArrivalTime, x.foodType == "4");
              if (time != null && time.Count == 2)
              {
                model.DeliveryInfo = time[0].Text;
              }

              model.RefundAmt = x.refundAmt;
              ObservableCollection<AfterSalesNode> afterSalesNodes = new ObservableCollection<AfterSalesNode>();
              // The timeline gets a processing node (Node 2) first only when afterSalesStatus
              // parses to a non-zero value. The applicant node (Node 1) is always added after it,
              // so the list is either [2, 1] or [1]. A status outside the switch keeps the store
              // description and gets no status text.
              if (int.TryParse(x.afterSalesStatus, out int afterSalesStatus) && afterSalesStatus != 0)
              {
                AfterSalesNode processingNode = new AfterSalesNode();
                processingNode.AfterSalesStatus = afterSalesStatus;
                processingNode.Time = x.userApplyTime;
                processingNode.Description = x.storeProcessingDescription;
                processingNode.RefundAmt = x.refundAmt;
                processingNode.Operator = x.storeProcessingUserName;
                processingNode.Node = 2;
                switch (afterSalesStatus)
                {
                  case (int)RefundStatusType.USERAPPLY:
                    processingNode.AfterSalesStatusTxt = "顾客申请" + processingNode.AfterRefundStatusTxt;
                    processingNode.Description = x.userApplyDescription;
                    break;
                  case (int)RefundStatusType.STOREAGGRESS:
                    processingNode.AfterSalesStatusTxt = "商家同意退款";
                    processingNode.Description = x.storeProcessingDescription;
                    break;
                  case (int)RefundStatusType.STOREREFUSE:
                    processingNode.AfterSalesStatusTxt = "商家拒绝退款";
                    processingNode.Description = x.storeProcessingDescription;
                    break;
                  case (int)RefundStatusType.PLATFORMAGGRESS:
                    processingNode.AfterSalesStatusTxt = "平台同意退款";
                    processingNode.Description = x.storeProcessingDescription;
                    break;
                  case (int)RefundStatusType.PLATFORMREFUSE:
                    processingNode.AfterSalesStatusTxt = "平台拒绝退款";
                    processingNode.Description = x.storeProcessingDescription;
                    break;
                  case (int)RefundStatusType.USERCANCEL:
                    processingNode.AfterSalesStatusTxt = "用户取消退款";
                    processingNode.Description = x.userApplyDescription;
                    break;
                  case (int)RefundStatusType.ARBITRATION:
                    processingNode.AfterSalesStatusTxt = "用户仲裁退款";
                    processingNode.Description = x.userApplyDescription;
                    break;
                }
                afterSalesNodes.Add(processingNode);
              }

              AfterSalesNode node = new AfterSalesNode();
              // If TryParse failed, afterSalesStatus is 0 here, because TryParse sets its out
              // value to 0 on failure.
              node.AfterSalesStatus = afterSalesStatus;
              node.Description = x.userApplyDescription;
              // An applyRole outside these three cases leaves the status text unset and keeps the
              // user's description.
              switch (x.applyRole)
              {
                case (int)AfterSaleTakeOrderApplyRoleType.STORE:
                  node.AfterSalesStatusTxt = "商家" + refundTxt;
                  node.Description = x.storeProcessingDescription;
                  break;
                case (int)AfterSaleTakeOrderApplyRoleType.USER:
                  node.AfterSalesStatusTxt = "顾客申请" + refundTxt;
                  node.Description = x.userApplyDescription;
                  break;
                case (int)AfterSaleTakeOrderApplyRoleType.PLATFORM:
                  node.AfterSalesStatusTxt = "平台" + refundTxt;
                  node.Description = x.storeProcessingDescription;
                  break;
              }
              node.Time = x.userApplyTime;
              node.RefundAmt = x.refundAmt;
              node.Operator = x.storeProcessingUserName;
              node.RefundType = x.refundType;
              node.Node = 1;
              afterSalesNodes.Add(node);

              model.AfterSalesNodes = afterSalesNodes;

              // Picture names are comma separated and empty entries are dropped; for example
              // "a.jpg,,b.jpg" gives [a.jpg, b.jpg]. A null pictures value leaves Thumbnails
              // unset.
              if (x.pictures != null && x.pictures.Split(',', StringSplitOptions.None).Length > 0)
              {
                var thumbnails = x.pictures.Split(',', StringSplitOptions.None);
                List<string> thumbail = new List<string>();
                foreach (var item in thumbnails)
                {
                  if (!string.IsNullOrEmpty(item))
                  {
                    thumbail.Add(item);
                  }
                }
                model.Thumbnails = thumbail;
              }
              tempOrders.Add(model);
            });
            // Clearing happens only after every record has been mapped, so a first-page reload
            // keeps the old rows until the new ones are ready.
            if (_pageNum == 0)
            {
              Orders?.Clear();
            }
            Orders.AddRange(tempOrders);

            // Any other isLastPage value leaves the flag unchanged, so once it is set it stays set
            // until a reset.
            if (afterSaleListResp.ActualData.isLastPage == 1)
            {
              _lastPageSize = true;
            }
            // Only a first page moves the selection: every row is deselected, then the first row
            // is selected and its detail loaded. Appended pages keep the current selection.
            if (Orders.Count > 0)
            {
              if (_pageNum == 0)
              {
                foreach (var item in Orders)
                {
                  item.IsSelected = false;
                }
                var order = Orders.First();
                order.IsSelected = true;
                await QueryOrderDetailAsync(order, isshow);
              }
            }
            if (Orders.Count <= 0)
            {
              IsShowOrderNull = true;
              IsShowOrderDetailNull = true;
            }
          }
        }
        else
        {
          LoadingWindowHelper.CloseLoading();
        }
      }
      catch (Exception e)
      {
        IsShowOrderNull = true;
        IsShowOrderDetailNull = true;
        _logger.Error(e, GetType().Name);

        Cashier.Common.Toast.Toast.Show(e.Message, MessageBoxImage.Error);
      }
      finally
      {
        LoadingWindowHelper.CloseLoading();
      }
    }

    /// <summary>
    /// Builds an AfterSaleOrderDetail from the detail response and assigns it to order.Detail and
    /// SelectedOrder only at the very end. If the response is unsuccessful or an exception is
    /// thrown, SelectedOrder keeps its previous value and the detail panel shows its empty state.
    /// </summary>
    async Task QueryOrderDetailAsync(AfterSaleOrderModel order, bool isshow = true)
    {
      try
      {
        LoadingWindowHelper.ShowLoading("数据加载中...");
        IsShowOrderDetailNull = false;
        var ret = await _takeOrderService.GetAfterOrderDetailAsync(order.Id.ToString(), order.OrderNo);

        var orderDetail = ret;
        if (!orderDetail.Success)
        {
          IsShowOrderDetailNull = true;
          LoadingWindowHelper.CloseLoading();
          return;
        }

        AfterSaleOrderDetail aftersaleorderdetail = new AfterSaleOrderDetail();
        aftersaleorderdetail.OrderNo = order.OrderNo;
        aftersaleorderdetail.OutTradeNo = orderDetail.ActualData.outTradeNo;

        ObservableCollection<AfterSaleOrderDish> tempRefundDishes = new ObservableCollection<AfterSaleOrderDish>();
        ObservableCollection<AfterSaleOrderDish> tempDishes = new ObservableCollection<AfterSaleOrderDish>();

        // The time label is built only for orders waiting for delivery or preordered with a
        // delivery or pickup food type. Reservation orders show minutes, and others show a clock
        // time.
        if (order.Status == (int)TakeoutOrderStatusEnum.WAIT_DELIVERY ||
            order.Status == (int)TakeoutOrderStatusEnum.PREORDER)
        {
          if (orderDetail.ActualData.foodType == (int)FoodType.Delivery ||
              orderDetail.ActualData.foodType == (int)FoodType.Pickup)
          {
            var diffTime = global::System.StringExtensions.CalculateTimeDifference(orderDetail.ActualData.orderTime.ToDateTime());
            var diffTakeTime = global::System.StringExtensions.CalculateTimeDifference(orderDetail.ActualData.estimateArrivalTime.ToDateTime());
            if (orderDetail.ActualData.reservationType == (int)YorNEnum.YES)
            {
              // When the arrival difference is over one minute, the overdue prefix and the
              // absolute whole minutes are shown; otherwise the minutes since the order are shown.
              // For example, a difference of 12.7 minutes is cut to (int) 12 and displayed as
              // "12".
              if (diffTakeTime.TotalMinutes > 1)
              {
                // Without an estimated arrival time, the overdue branch leaves every label field
                // unset.
                if (!string.IsNullOrEmpty(orderDetail.ActualData.estimateArrivalTime))
                {
                  aftersaleorderdetail.PrefixTxt = "已超时";
                  aftersaleorderdetail.SuffixTxt = "分钟";
                  aftersaleorderdetail.CalcTime = Math.Abs(((int)diffTakeTime.TotalMinutes)).ToString();
                  aftersaleorderdetail.CalcTimeBg = CustomBrushes.Color666;
                  aftersaleorderdetail.CalcTimeFor = CustomBrushes.ColorF33B04;
                }
              }
              else
              {
                aftersaleorderdetail.PrefixTxt = "已下单";
                aftersaleorderdetail.SuffixTxt = "分钟";
                aftersaleorderdetail.CalcTime = Math.Abs(((int)diffTime.TotalMinutes)).ToString();
                aftersaleorderdetail.CalcTimeBg = CustomBrushes.Color666;
                aftersaleorderdetail.CalcTimeFor = ResourceUtil.GetMainBrush() as SolidColorBrush;
              }
            }
            else
            {
              if (diffTakeTime.TotalMinutes > 1)
              {
                // The escaped colon prints a literal ':', for example 14:05. The other branch adds
                // the date, as in 03-07 14:05, and uses the main brush instead of the warning
                // colour.
                aftersaleorderdetail.CalcTime = orderDetail.ActualData.estimateArrivalTime.ToDateTime().ToString("HH\\:mm");
                aftersaleorderdetail.CalcTimeBg = CustomBrushes.Color333;
                aftersaleorderdetail.CalcTimeFor = CustomBrushes.ColorF33B04;
                aftersaleorderdetail.SuffixTxt = orderDetail.ActualData.foodType == (int)FoodType.Delivery ? "前送达" : "前自提";
              }
              else
              {
                aftersaleorderdetail.CalcTime = orderDetail.ActualData.estimateArrivalTime.ToDateTime().ToString("MM-dd HH:mm");
                aftersaleorderdetail.CalcTimeBg = CustomBrushes.Color333;
                aftersaleorderdetail.CalcTimeFor = ResourceUtil.GetMainBrush() as SolidColorBrush;
                aftersaleorderdetail.SuffixTxt = orderDetail.ActualData.foodType == (int)FoodType.Delivery ? "前送达" : "前自提";
              }
            }
          }
        }
        if (orderDetail.ActualData.foodType == (int)FoodType.Pickup)
        {
          aftersaleorderdetail.IsShowUseInfo = true;
        }

        // Delivery info is shown only for delivery orders that have a recipient phone and do not
        // use platform delivery.
        if (orderDetail.ActualData.foodType == (int)FoodType.Delivery &&
            !string.IsNullOrEmpty(orderDetail.ActualData.recipientPhone) && orderDetail.ActualData.deliveryType != (int)global::Order.Core.Enums.DeliveryType.平台配送)
        {
          aftersaleorderdetail.IsShowDeliveryInfo = true;
        }

        aftersaleorderdetail.EstimateArrivalTime = orderDetail.ActualData.estimateArrivalTime;
        orderDetail.ActualData.refundProductInfoList?.ForEach(x =>
        {
          tempRefundDishes.Add(new AfterSaleOrderDish { Name = x.productName, Quantity = x.quantity, Amt = x.prodSalesAmt });
        });
        aftersaleorderdetail.RefundDishes = tempRefundDishes;

        // Quantities are summed and then cut to an int; for example 1.5 + 2 gives 3.
        aftersaleorderdetail.RefundDisheCount = (int)aftersaleorderdetail.RefundDishes.Sum(x => x.Quantity);

        orderDetail.ActualData.productInfoList?.ForEach(x =>
        {
          AfterSaleOrderDish dish = new AfterSaleOrderDish();
          dish.Name = x.productName;
          dish.Quantity = x.quantity;
          dish.Amt = x.prodSalesAmt;
          tempDishes.Add(dish);
        });




        // Counted before the delivery-fee row is added, so the fee row never adds to the count:
        // dishes with quantities 2 and 1 give 3, with or without a fee.
        aftersaleorderdetail.DisheCount = (int)(tempDishes?.Sum(x => x.Quantity) ?? 0);
        if (orderDetail.ActualData.deliveryAmt > 0)
        {
          AfterSaleOrderDish dish = new AfterSaleOrderDish();
          dish.Name = "配送费";
          dish.Quantity = 1;
          dish.Amt = orderDetail.ActualData.deliveryAmt;
          tempDishes.Add(dish);
        }

        aftersaleorderdetail.Dishes = tempDishes;

        aftersaleorderdetail.ConsigneeInfo = orderDetail.ActualData.recipientName + orderDetail.ActualData.recipientPhoneDesensitization;
        aftersaleorderdetail.RecipientInfo = orderDetail.ActualData.recipientName + orderDetail.ActualData.recipientPhone;
        aftersaleorderdetail.RecipientAddress = orderDetail.ActualData.recipientAddress;
        aftersaleorderdetail.OrderAmt = orderDetail.ActualData.paidAmt;
        aftersaleorderdetail.StoreDisAmt = orderDetail.ActualData.discAmt;
        // Both values are paid minus refunded; for example 50 paid with 20 refunded gives 30.
        aftersaleorderdetail.Amt = orderDetail.ActualData.paidAmt - orderDetail.ActualData.refundPaidAmt;
        aftersaleorderdetail.PaidAmt = orderDetail.ActualData.paidAmt - orderDetail.ActualData.refundPaidAmt;
        if (orderDetail.ActualData.foodType == (int)FoodType.Delivery || orderDetail.ActualData.foodType == (int)FoodType.Pickup)
        {
          aftersaleorderdetail.Operator = orderDetail.ActualData.cashierName;
        }


        aftersaleorderdetail.OrderTime = orderDetail.ActualData.orderTime;
        aftersaleorderdetail.RefundAmt = orderDetail.ActualData.refundPaidAmt;
        ObservableCollection<AfterSaleOrderPay> tempAfterSaleOrderPays = new ObservableCollection<AfterSaleOrderPay>();


        // Each pay flow becomes one row carrying the order's refund reason. PayWay is overwritten
        // on each pass, so it ends as the last flow's name. RefundFlowTxt shows the absolute
        // amount, so -12.5 is displayed as the name followed by "-¥12.5".
        orderDetail.ActualData.payFlowInfoList?.ForEach(x =>
        {
          aftersaleorderdetail.PayWay = x.pmSignName;

          AfterSaleOrderPay pay = new AfterSaleOrderPay();
          pay.OrderTime = x.payTime;
          pay.RefundReason = orderDetail.ActualData.refundReason;
          pay.RefundPaidAmt = x.paymentAmt.ToString();
          pay.PayFlowNo = x.payFlowNo;
          pay.RefundFlowTxt = $"{x.pmSignName}-¥{Math.Abs(Convert.ToDecimal(x.paymentAmt))}";

          tempAfterSaleOrderPays.Add(pay);
        });
        aftersaleorderdetail.AfterSaleOrderPays = tempAfterSaleOrderPays;

        order.Detail = aftersaleorderdetail;
        SelectedOrder = order;
      }
      catch (Exception e)
      {
        LoadingWindowHelper.CloseLoading();
        IsShowOrderDetailNull = true;
        _logger.Error(e, GetType().Name);
        // An exception is logged and shown as a toast without an icon; the detail panel falls back
        // to its empty state.
        Cashier.Common.Toast.Toast.Show(e.Message ?? "", MessageBoxImage.None);
      }
      finally
      {
        LoadingWindowHelper.CloseLoading();
      }
    }
    private async void LoadMoreOrderMethod()
    {
      // The page counter only needs to become non-zero. The next page is located by the last
      // loaded Id, and further load-more requests are ignored until this query returns.
      if (_lastPageSize || _Query)
      {
        return;
      }
      _pageNum++;
      _Query = true;
      try
      {
        await QueryOrder(Par);
      }
      finally
      {
        // Cleared in finally so that a failed query does not leave load-more blocked.
        _Query = false;
      }
    }
    private void OpenPaidAmtMethod(object obj)
    {
    }
    /// <summary>
    /// Before any detail has loaded, this copies the OrderNo of the empty initial model.
    /// </summary>
    private void CopyOrderNoMethod(object obj)
    {
      if (SelectedOrder != null)
      {
        ClipboardHelper.Copy(SelectedOrder.OrderNo, true);
        Toast.Show("复制成功", MessageBoxImage.None);
      }
    }
    /// <summary>
    /// Blank or whitespace values are ignored. Otherwise the filter is switched, paging is reset,
    /// and the first page is reloaded without awaiting it.
    /// </summary>
    private void ButtonMethod(string str)
    {
      if (!string.IsNullOrWhiteSpace(str))
      {
        Par = str;
        _pageNum = 0;
        _lastPageSize = false;
        QueryOrder(Par, true);
      }
    }
    /// <summary>
    /// Deselects all rows over a snapshot copy of Orders, selects the clicked one and starts its
    /// detail request without awaiting it.
    /// </summary>
    private void SelectOrderMethod(object obj)
    {
      if (obj is AfterSaleOrderModel item)
      {
        Orders.ToList().ForEach(x =>
        {
          x.IsSelected = false;
        });
        item.IsSelected = true;
        QueryOrderDetailAsync(item, true);
      }
    }

    /// <summary>
    /// Returns silently without the refuse permission. Opens the reject dialog in the MaskHost
    /// region, passing the record Id as "orderno" and the order number as "scrorderno".
    /// </summary>
    private void RejectRefund(object obj)
    {
      if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.orderRefuseAfterSale))
      {
        return;
      }
      if (obj is AfterSaleOrderModel afterSaleOrder)
      {
        NavigationParameters parameters = new NavigationParameters();
        parameters.Add("orderno", afterSaleOrder.Id);
        parameters.Add("scrorderno", afterSaleOrder.OrderNo);
        _navRegionManager.NavProductRegion("MaskHost", "", "AfterSaleOrderRejectRefundView", Params: parameters);
      }
    }

    /// <summary>
    /// Needs the agree permission and passes the same keys as RejectRefund, plus the refund status
    /// and the amount. The "0.##" format drops trailing zeros, so 12.50 becomes "12.5" and 12
    /// becomes "12".
    /// </summary>
    private void ApproveRefund(object obj)
    {
      if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.orderAgreeAfterSale))
      {
        return;
      }
      if (obj is AfterSaleOrderModel afterSaleOrder)
      {
        NavigationParameters parameters = new NavigationParameters();
        parameters.Add("orderno", afterSaleOrder.Id);
        parameters.Add("scrorderno", afterSaleOrder.OrderNo);
        parameters.Add("refundstatus", afterSaleOrder.AfterRefundStatus);
        parameters.Add("amt", afterSaleOrder.RefundAmt.ToString("0.##"));
        _navRegionManager.NavProductRegion("MaskHost", "", "AfterSaleOrderApproveRefundView", Params: parameters);

      }
    }

    /// <summary>
    /// Acts only on a string parameter and confirms with a blocking MessageBox.
    /// </summary>
    private void CopyOrderNumber(object parameter)
    {
      if (parameter is string orderNumber)
      {
        ClipboardHelper.Copy(orderNumber, true);
        MessageBox.Show("订单号已复制到剪贴板");
      }
    }
    /// <summary>
    /// The image name is combined with the configured image base path; if the name is itself a
    /// rooted path, Path.Combine returns that name unchanged.
    /// </summary>
    private void ThumbnailMethod(object obj)
    {
      var mainContentRegion = _regionManager.Regions["MaskHost"];
      NavigationParameters parameters = new NavigationParameters();
      var url = Path.Combine(OemParameters.Instance.ImageOSSPath, obj.ToString());
      parameters.Add("url", url);
      _navRegionManager.NavProductRegion("MaskHost", "", "ThumbnailView", Params: parameters);
    }
    /// <summary>
    /// Returning true makes Prism reuse this instance, which is why OnNavigatedTo resets all state
    /// on each visit.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
      return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }
  }
}
