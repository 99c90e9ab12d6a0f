/*
 * Adds a typed data payload to the common ApiResponse fields, so one reply class serves any
 * returned type.
 */
using Cashier.Service.ServerApi.Model;

namespace Cashier.Service.ServerService
{
    public class HttpReturnData<T>: ApiResponse
    {
        public T data { get; set; }
    }
}
