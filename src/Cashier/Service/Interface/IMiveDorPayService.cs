using Cashier.Infrastructure.Http.Request;
using Cashier.Model.RequestParam.Pay;
using Cashier.Model.ResponseParam;

namespace Cashier.Service.Interface
{
    /// <summary>
    /// 扫呗支付接口
    /// </summary>
    public interface IMiveDorPayService : IService
    {
        /// <summary>
        /// Returns a raw string, unlike the school and authentication calls, which return typed
        /// SaasProductResponseBase results.
        /// </summary>
        Task<string> BarcodePaAsync(RequestPay request);

        /// <summary>
        /// QueryAsync and Close take the same RequestQueryPay, so one query object can serve both
        /// calls.
        /// </summary>
        Task<string> QueryAsync(RequestQueryPay request);

        Task<string> Close(RequestQueryPay request);

        /// <summary>
        /// 学校定制查询
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        Task<SaasProductResponseBase<SchoolPayResponseQuery>> SchoolQueryAsync(SchoolPayQueryParam param);

        /// <summary>
        /// 学校定制开启
        /// </summary>
        /// <returns></returns>
        Task OpenSchoolPay();
        /// <summary>
        /// 获取支付方式列表个数
        /// </summary>
        /// <returns></returns>
        Task<PayMasterResultModel> GetPayMasterList();
        /// <summary>
        /// 上传更新支付方式排序
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        Task<PaySortResponse> UploadPaySortList(PaySortRequest list);

        /// <summary>
        /// 刷脸是否可以支付
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<SaasProductResponseBase<MobilePayAuthResult>> QueryAuthentication(MobilePayAuthReq model);
    }
}
