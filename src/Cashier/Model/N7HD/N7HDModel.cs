/*
 * Wraps an API response and converts its JSON Data token into an N7HDResponse on first read, then
 * caches it. A null token yields null and is checked again on each later read. The setter replaces
 * the cache, and setting null forces a fresh conversion.
 */
using Cashier.Common.Http;
using Newtonsoft.Json.Linq;

namespace Cashier.Model.N7HD;

public class N7HDModel : ApiResponse
{
    private N7HDResponse _actualData;

    public N7HDResponse ActualData
    {
        get
        {
            N7HDResponse result;
            if ((result = _actualData) == null)
            {
                JToken dataToken = base.Data;
                result = (_actualData = ((dataToken == null) ? null : JsonExtensions.ToDynamicObject<N7HDResponse>(dataToken)));
            }

            return result;
        }
        set
        {
            _actualData = value;
        }
    }
}
