using Cashier.Common.Http;
using ServiceMark.Share.Model.Request;
using ServiceMark.Share.Model.Response;
using System.Threading.Tasks;

namespace ServiceMark.Share.Interfaces
{
    /// <summary>
    /// Server calls behind the add-on store. Typed results expose their payload through ActualData,
    /// converted from Data on first read. FreeOpen and QuerySmsCount return plain ApiResponse, so
    /// their payload stays in Data.
    /// </summary>
    public interface IServiceMarkService
    {
        /// <summary>
        /// 查询服务标记
        /// </summary>
        /// <returns></returns>
        Task<FindSpuResultModel> FindSpuInfo(string productSpuCode);

        /// <summary>
        /// 查询服务规格列表
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<FindSkuListResultModel> FindSkuList(FindSkuListReq model);

        /// <summary>
        /// 生成二维码
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<PayQrCodeResultModel> GetPayQrCode(PayQrReq model);

        /// <summary>
        /// 服务标记支付查询
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        Task<PayQueryResultModel> ServiceMarkPayQuery(string orderNo);

        /// <summary>
        /// 科技服务列表（不添加分页）
        /// </summary>
        /// <returns></returns>
        Task<MarketSpuResultModel> GetSpuList();

        /// <summary>
        /// 免费功能开与关
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ApiResponse> FreeOpen(FreeOpenReq model);

        /// <summary>
        /// 查询商家配置(配置功能类型)
        /// </summary>
        /// <returns></returns>
        Task<MerchantConfigResultModel> QueryMerchantConfig(MerchantConfigQueryReq model);

        /// <summary>
        /// 剩余短信数
        /// </summary>
        /// <returns></returns>
        Task<ApiResponse> QuerySmsCount();
    }
}
