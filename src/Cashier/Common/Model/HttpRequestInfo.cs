/*
 * Records a domain, a start time, a total in milliseconds and an error flag.
 */
using System;

namespace Cashier.Common.Model
{
    public class HttpRequestInfo
    {
        public string Domain { get; set; }

        public DateTime StartTime { get; set; }

        public long TotalMs { get; set; }

        public bool AccessErr { get; set; }
    }
}
