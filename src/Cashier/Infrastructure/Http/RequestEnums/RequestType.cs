/*
 * Request kinds tied to relative API paths through RequestName attributes.
 */
using Cashier.Common.Extens;

namespace Cashier.Infrastructure.Http.RequestEnums
{
    public enum RequestType
    {
        [RequestName("openpos/100/getcurrentsystime")]
        GetCurrentTime
    }
}
