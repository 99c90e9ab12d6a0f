using Cashier.Infrastructure.Http.Request;
using Shared.Model.Request;
using Shared.Model.Response;

namespace Cashier.Service.Interface
{
    /// <summary>
    /// 支付报表服务
    /// </summary>
    public interface IPaymentReportService
    {
        /// <summary>
        /// 获取指定收银员小结数据
        /// </summary>
        Task<DataSummaryStaticResultModel> GetDataSummary(BusinessReq model);

        /// <summary>
        /// 获取财务应收归集表-优惠统计数据
        /// </summary>
        Task<DiscountStatisResultModel> GetDiscountStatistics(BusinessReq model);

        /// <summary>
        /// 获取财务应收归集表-净销售统计数据
        /// </summary>
        Task<NetSalesAmtResultModel> GetNetSalesAmtStatistics(BusinessReq model);

        /// <summary>
        /// 获取财务应收归集表-订单来源统计数据
        /// </summary>
        Task<OrderSourceStaticResultModel> GetOrderSourceStatistics(BusinessReq model);

        /// <summary>
        /// 获取财务应收归集表-订单代金券统计数据
        /// </summary>
        Task<PmSignStaticResultModel> GetPmSignStatistics(BusinessReq model);

        /// <summary>
        /// 收银员销售统计(分页)
        /// </summary>
        Task<CountSlideListCashierSaleResultModel> QueryCashierSaleList(CashierSaleReq model);
        #region 财务应收归集表

        /// <summary>
        /// 支付金额统计
        /// </summary>
        Task<PayAmountStaticResultModel> GetAmountStatistics(BusinessReq model);

        /// <summary>
        /// 会员信息统计
        /// </summary>
        Task<MemberStataicResultModel> GetMemberAmtStatistics(BusinessReq model);

        /// <summary>
        /// 支付方式统计
        /// </summary>
        Task<PayTypeStaticResultModel> QueryPayTypeStatic(BusinessReq model);

        /// <summary>
        /// 支付订单来源统计
        /// </summary>
        Task<PaymentOrderSourceResultModel> QueryPaymentOrderSource(BusinessReq model);


        /// <summary>
        /// 报表数据统计
        /// </summary>
        Task<PayStatisticsResultModel> GetPayStatistics(BusinessReq model);
        #endregion

    }
}
