// Stand-in for the add-on store's server, a billing service that is not rebuilt: it sells
// nothing and reports every order unpaid, so no paid function opens.
using Cashier.Common.Http;
using ServiceMark.Share.Interfaces;
using ServiceMark.Share.Model.Request;
using ServiceMark.Share.Model.Response;
using System.Threading.Tasks;

namespace ServiceMark.Main.Commons
{
    /// <summary>
    /// Answers every add-on store request at once, with no network call: each method returns an
    /// already completed task whose response has Success false and the unavailable message, so
    /// callers take their failure path.
    /// </summary>
    public class ServiceMarkService : IServiceMarkService
    {
        private const string Unavailable = "The add-on store is not available";

        /// <summary>
        /// The new() constraint lets one helper build any response type that derives from
        /// ApiResponse; for example, FindSpuInfo gets a FindSpuResultModel with Success false, Msg
        /// set to Unavailable, and every other field at its default.
        /// </summary>
        private static Task<T> Refuse<T>() where T : ApiResponse, new() => Task.FromResult(new T { Success = false, Msg = Unavailable });

        public Task<FindSpuResultModel> FindSpuInfo(string productSpuCode) => Refuse<FindSpuResultModel>();

        public Task<FindSkuListResultModel> FindSkuList(FindSkuListReq model) => Refuse<FindSkuListResultModel>();

        public Task<PayQrCodeResultModel> GetPayQrCode(PayQrReq model) => Refuse<PayQrCodeResultModel>();

        public Task<PayQueryResultModel> ServiceMarkPayQuery(string orderNo) => Refuse<PayQueryResultModel>();

        public Task<MarketSpuResultModel> GetSpuList() => Refuse<MarketSpuResultModel>();

        public Task<ApiResponse> FreeOpen(FreeOpenReq model) => Refuse<ApiResponse>();

        public Task<MerchantConfigResultModel> QueryMerchantConfig(MerchantConfigQueryReq model) => Refuse<MerchantConfigResultModel>();

        public Task<ApiResponse> QuerySmsCount() => Refuse<ApiResponse>();
    }
}
