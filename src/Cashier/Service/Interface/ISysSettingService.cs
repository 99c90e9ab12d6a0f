/*
 * Reads system settings: a synchronous imprest flag and the store configuration fetched
 * asynchronously.
 */
using Cashier.Common.Global;
using Cashier.Infrastructure.Http.Request;

namespace Cashier.Service.Interface
{
    public interface ISysSettingService
    {
        bool GetAmountOfImprest();


        Task<SaasResponseBase<ServerSetting>> GetStoreConfig();
    }
}
