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
            // Converts base.Data on first read and caches the result. A null Data gives null,
            // which is not cached, so later reads retry.
            if ((result = _actualData) == null)
            {
                JToken j = base.Data;
                N7HDResponse actualData = (_actualData = ((j == null) ? null : JsonExtensions.ToDynamicObject<N7HDResponse>(j)));
                result = actualData;
            }

            return result;
        }
        set
        {
            _actualData = value;
        }
    }
}
