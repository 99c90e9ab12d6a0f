/*
 * Builds the discount composition report for the current store: the view navigated to receives its
 * search criteria as a JSON string, and the view model turns them into a request to the payment
 * report service. The response rows are grouped by discount type into nested collections, and
 * their total discount amount is shown. TopModel and DataModel raise PropertyChanged so that bound
 * views refresh when either one is replaced.
 */
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Main.Models;
using Cashier.Service.Interface;
using Prism.Common;
using Prism.Ioc;
using Prism.Regions;
using Shared.Model.Request;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Cashier.Main.Mask;

namespace Cashier.Main.ViewModels.DataView;


/// <summary>
/// 优惠组成报表
/// </summary>
public class DiscountComReportViewModel : INavigationAware, INotifyPropertyChanged
{
    private readonly IContainerProvider _containerProvider;
    private readonly NavManager _navManager;

    private readonly IPaymentReportService _paymentReportService;

    /// <summary>
    /// Holds the search criteria read from the navigation parameter. Query reads its start and end
    /// times.
    /// </summary>
    private DataListCommanTopModel _topModel;
    private DiscountComReportModel _dataModel;

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// 搜索项
    /// </summary>
    public DataListCommanTopModel TopModel
    {
        get => _topModel;
        set
        {
            if (Equals(_topModel , value))
            {
                return;
            }

            _topModel = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(TopModel)));
        }
    }

    /// <summary>
    /// 折扣组成报表
    /// </summary>
    public DiscountComReportModel DataModel
    {
        get => _dataModel;
        set
        {
            if (Equals(_dataModel , value))
            {
                return;
            }

            _dataModel = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(DataModel)));
        }
    }

    /// <summary>
    /// DataModel is created here so that it is never null before the first navigation.
    /// </summary>
    public DiscountComReportViewModel(IContainerProvider containerProvider, NavManager navManager,
        IPaymentReportService paymentReportService)
    {
        _containerProvider = containerProvider;
        _navManager = navManager;
        _paymentReportService = paymentReportService;
        DataModel = new DiscountComReportModel();
    }

    /// <summary>
    /// Sends a one-day-granularity request and fills DataModel. If the call fails or returns no
    /// rows, the item list keeps whatever it already held, and the check at the end decides whether
    /// the empty message appears.
    /// </summary>
    private async Task Query()
    {
        var req = new BusinessReq
        {
            storeId = Global.UserInfo.user_info.storeId,
            tenantId = Global.UserInfo.user_info.tenantId,
            startDateTime = TopModel.StartTime.Substring(0,10),
            endDateTime = TopModel.EndTime.Substring(0,10),
            included ="",
        };
        var resp = await _paymentReportService.GetDiscountStatistics(req);
        if (resp != null && resp.Success)
        {
            if (resp.ActualData != null && resp.ActualData.Any())
            {
                var discountStatisResps = resp.ActualData.ToList();
                
                DataModel.ItemSourceList.Clear();
                // Rows are grouped on the pair of discountType and discountTypeName. For example,
                // two rows of type A and one row of type B give two DiscountList entries, the
                // first with two child items and the second with one.
                DataModel.ItemSourceList =
                    new ObservableCollection<DiscountList>
                    (discountStatisResps.GroupBy(item => new {item.discountType, item.discountTypeName})
                        .Select(g => new DiscountList
                        {
                            DiscountType = g.Key.discountType,
                            DiscountTypeName = g.Key.discountTypeName,
                            DiscountDataList = new ObservableCollection<DiscountCompositionInfo>(
                                g.Select(x => new DiscountCompositionInfo
                                {
                                    ActivityType = x.activityType,
                                    ActivityTypeName = x.activityTypeName,
                                    DiscountAmount = x.discountAmount,
                                    DiscountType = x.discountType,
                                    DiscountTypeName = x.discountTypeName,
                                    Proportion = x.proportion
                                })
                            ),
                        }).ToList()
                    );
                // The total is taken over every response row, not per group. For example, amounts
                // of 3.50 and 1.50 give 5.00 before formatting.
                decimal sumDiscountAmt = discountStatisResps.Sum(s => s.discountAmount);

                DataModel.SumDiscountAmt = sumDiscountAmt.FormatCurrency();
            }
        }

        // This runs after both success and failure, so an empty or failed query still sets the
        // message flag.
        if (DataModel.ItemSourceList != null && DataModel.ItemSourceList.Any())
        {
            DataModel.IsShowNoMessage = false;

        }
        else
        {
            DataModel.IsShowNoMessage = true;
            // The total is reset only when there is nothing to show, so a stale total cannot sit
            // beside an empty list.
            DataModel.SumDiscountAmt = "0";
        }



    }

    /// <summary>
    /// Returning false makes Prism create a fresh instance for each navigation instead of reusing
    /// this one.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return false;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // Discards the report when leaving, so a later return does not briefly show old data.
        DataModel = new DiscountComReportModel();

    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        DataModel = new DiscountComReportModel();
        DataModel.IsShowNoMessage = true;
        // The "jsonstr" parameter carries the serialized search criteria. With no parameter, no
        // query runs and only the empty message is shown.
        var jsonstr = navigationContext.Parameters.GetValue<string>("jsonstr");
        if (!string.IsNullOrEmpty(jsonstr))
        {
            TopModel = Newtonsoft.Json.JsonConvert.DeserializeObject<DataListCommanTopModel>(jsonstr);
            // Query is not awaited, so OnNavigatedTo returns before the request completes.
            Query();
        }

    }

    protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
    {
        // Copying the handler first keeps the null check and the call on the same delegate if a
        // subscriber detaches in between.
        var handler = PropertyChanged;
        if (handler != null)
        {
            handler.Invoke(this, eventArgs);
        }
    }
}
