/*
 * Turns a response body into raw bytes when the declared return type accepts byte[]; for other
 * return types it yields a boxed false.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using WebApiClientCore;
using WebApiClientCore.Internals;

namespace Order.Core.Infrastructure.WebApiClientCore;
public sealed class ByteArrayConverter : IApiResponseConverter
{
    public async Task<object?> ConvertAsync(ApiResponseContext context)
    {
        var returnType = context.ApiAction.Return.DataType.Type;
            
        
        // This check passes for actions declared as byte[] and also for those declared as object.
        if (returnType.IsAssignableFrom(typeof(byte[])))
        {
            return await context.HttpContext.ResponseMessage.Content.ReadAsByteArrayAsync();
        }

        return false;
    }
}
