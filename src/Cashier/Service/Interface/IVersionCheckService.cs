/*
 * Checks for an update by passing the current version and MAC address, returning UpdateInfoModel.
 */
using Cashier.Infrastructure.Http.Request;
using Cashier.Model.CheckUpdate;

namespace Cashier.Service.Interface
{
    /// <summary>
    /// cashier 检查版本
    /// </summary>
    public interface IVersionCheckService : IService
    {
        Task<UpdateInfoModel> PC_CheckUpdate(string version, string mac);
    }
}
