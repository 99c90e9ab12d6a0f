/*
 * Adds GetAICode, an async call returning a string code, to IService's PostAsync.
 */
using Cashier.Infrastructure.Http.Request;
using Cashier.Model;

namespace Cashier.Service.Interface
{
    /// <summary>
    /// cashier 获取AI编号
    /// </summary>
    public interface IAIService : IService
    {
        Task<string> GetAICode();
    }
}
