/*
 * Request bound by RequestName to the system-time path; each new instance gets a fresh dashless
 * GUID as trace_no.
 */
using System;
using Cashier.Common.Extens;
using Cashier.Infrastructure.Http.Request;

namespace Cashier.Model.RequestParam.User
{
    [RequestName("openpos/100/getcurrentsystime")]
    public class GetCurrentTime : RequestBase
    {
        public string trace_no { get; set; } = Guid.NewGuid().ToString("N");
    }

}
