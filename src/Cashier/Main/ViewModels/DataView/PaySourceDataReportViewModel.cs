/*
 * Loads one of two summary lists for a date range into a shared PaySourceDataModel: payment
 * amounts by order source, or member top-up amounts by payment method. OnNavigatedTo reads the
 * report kind and a JSON-serialized date filter from the navigation parameters, then calls
 * QueryDatetil. QueryDatetil resets the model, sets the column titles for the chosen kind and
 * awaits the matching query. Both queries build the same store-and-date request through
 * GetBusinessRequset, append one PaySourceInfo per returned row, add each row into SumAmt and set
 * IsShowNoData from whether any rows arrived.
 */
using Cashier.Common.Enums;
using Cashier.Common.Http;
using Cashier.Common.Toast;
using Cashier.Main.Models;
using Cashier.Service.Interface;
using Infrastructure.Interfaces;
using Prism.Regions;
using Shared.Language.Strings;
using Shared.Model.Request;
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared.Model.Response;

namespace Cashier.Main.ViewModels.DataView
{
    public class PaySourceDataReportViewModel : INavigationAware
    {
        private readonly ILsLogger _lsLogger;
        private readonly IPaymentReportService _paymentReportService;

        /// <summary>
        /// Report kind taken from navigation; QueryDatetil uses it to choose both the titles and
        /// which service call to make.
        /// </summary>
        private DataViewEnumType viewEnumType;

        /// <summary>
        /// Date filter deserialized from the navigation JSON. Its StartTime and EndTime feed every
        /// request, so it has to be set before QueryDatetil runs.
        /// </summary>
        public DataListCommanTopModel TopModel { get; set; }

        //支付数据
        public PaySourceDataModel DataModel { get; set; }

        public PaySourceDataReportViewModel(IPaymentReportService paymentReportService, ILsLogger lsLogger)
        {
            _paymentReportService = paymentReportService;
            _lsLogger = lsLogger;
            DataModel = new PaySourceDataModel();
        }

        /// <summary>
        /// Async void, so navigation can call it without awaiting. The try, catch and finally close
        /// the loading overlay even when a query throws, and a failure is only logged. For a report
        /// kind other than the two handled, the list and total are reset and no query is made.
        /// </summary>
        public async void QueryDatetil()
        {
            try
            {
                LoadingWindowHelper.ShowLoading("");
                // Both queries only append, so clearing first keeps rows from an earlier query out
                // of the new list.
                DataModel.PayInfoList.Clear();
                DataModel.SumAmt = 0m;
                if (viewEnumType == DataViewEnumType.PaySourceDataReport)
                {
                    DataModel.SumAmtName = $"{Strings.Amount_Received}：";
                    DataModel.SourceTitle = Strings.Source;
                    DataModel.AmtTitle = Strings.PayAmount;
                    await QueryPayList();
                }
                else if (viewEnumType == DataViewEnumType.VipRechargeGroupReport)
                {
                    DataModel.SumAmtName = $"{Strings.hyczskje}：";
                    DataModel.SourceTitle = Strings.Top_upMethod;
                    DataModel.AmtTitle = Strings.MemberRegracheAmt;
                    await QueryVipRecharge();
                }
            }
            catch (Exception e)
            {
                _lsLogger.Error("查询接口数据失败,错误原因：" + e.StackTrace);
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        #region 支付来源

        /// <summary>
        /// The total adds PaidAmt, not PaymentAmount: two rows with paid amounts 10 and 5.5 give
        /// SumAmt 15.5. A null, unsuccessful or empty response adds nothing, so the list stays
        /// empty as QueryDatetil left it and IsShowNoData becomes true.
        /// </summary>
        private async Task QueryPayList()
        {
            var resuqest = GetBusinessRequset();
            // Only this report passes the Included flag from the date filter.
            resuqest.included=TopModel.Included;
            var res = await _paymentReportService.QueryPaymentOrderSource(resuqest);
            if (res != null && res.Success && res.ActualData != null )
            {
                if (res.ActualData.Any())
                {
                    foreach (var item in res.ActualData)
                    {
                        PaySourceInfo paySouceInfo = new PaySourceInfo();
                        paySouceInfo.OrderSource = item.orderSource;
                        paySouceInfo.OrderSourceName = item.orderSourceName;
                        paySouceInfo.PaymentAmount = item.paymentAmount;
                        paySouceInfo.Proportion = item.proportion;
                        paySouceInfo.PaidAmt = item.paidAmt;//支付金额
                        DataModel.PayInfoList.Add(paySouceInfo);
                        DataModel.SumAmt += paySouceInfo.PaidAmt;
                    }
                }
            }
            if (DataModel.PayInfoList != null && DataModel.PayInfoList.Count!=0)
            {
                DataModel.IsShowNoData = false;
            }
            else
            {
                DataModel.IsShowNoData = true;
            }
        }


        #endregion

        /// <summary>
        /// 会员充值
        /// </summary>
        /// <returns></returns>
        private async Task QueryVipRecharge()
        {
            // Here the total adds PaymentAmount, which holds the row's totalFee, so a row with
            // totalFee 30 raises SumAmt by 30.
            var resuqest = GetBusinessRequset();
            var res = await _paymentReportService.GetMemberAmtStatistics(resuqest);
            if (res != null && res.Success && res.ActualData != null && res.ActualData.Any())
            {
                foreach (MemberStataic item in res.ActualData)
                {
                    PaySourceInfo data = new PaySourceInfo();
                    data.OrderSource = item.payType;
                    data.OrderSourceName = item.payTypeName;
                    data.PaymentAmount = item.totalFee;//金额
                    data.Proportion = item.proportion; //占比
                    DataModel.PayInfoList.Add(data);
                    DataModel.SumAmt += data.PaymentAmount;
                }
            }
            if (DataModel.PayInfoList != null && DataModel.PayInfoList.Count != 0)
            {
                DataModel.IsShowNoData = false;
            }
            else
            {
                DataModel.IsShowNoData = true;
            }
        }

        /// <summary>
        /// Both time strings are cut to their first ten characters, the yyyy-MM-dd part of a
        /// yyyy-MM-dd HH:mm:ss value. A string shorter than ten characters makes Substring throw,
        /// and QueryDatetil catches and logs that.
        /// </summary>
        private BusinessReq GetBusinessRequset()
        {
            return new BusinessReq
            {
                storeId = Common.Global.Global.UserInfo.user_info.storeId,
                tenantId = Common.Global.Global.UserInfo.user_info.tenantId,
                startDateTime = TopModel.StartTime.Substring(0, 10),
                endDateTime = TopModel.EndTime.Substring(0, 10)
            };
        }

        /// <summary>
        /// Returning false makes Prism create a new instance for each navigation instead of reusing
        /// this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            viewEnumType = navigationContext.Parameters.GetValue<DataViewEnumType>("dataViewEnumType");

            // An empty or missing jsonstr leaves TopModel unchanged, but QueryDatetil still runs.
            // If TopModel is null, building the request throws and the exception is logged there.
            var jsonstr = navigationContext.Parameters.GetValue<string>("jsonstr");
            if (!string.IsNullOrEmpty(jsonstr))
            {
                TopModel = JsonConvert.DeserializeObject<DataListCommanTopModel>(jsonstr);
            }
            QueryDatetil();
        }
    }
}
