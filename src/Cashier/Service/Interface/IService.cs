/*
 * PostAsync sends an object and returns a ResponseBase-derived result T.
 */
using Cashier.Infrastructure.Http.Request;

namespace Cashier.Service.Interface
{
    public interface IService
    {
        Task<T> PostAsync<T>(object obj) where T : ResponseBase, new();
    }
}
