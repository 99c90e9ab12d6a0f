/*
 * Adds paging figures (page number, page size, total and page count) to an HttpReturnData whose
 * payload is a List of T.
 */
using System.Collections.Generic;
using Cashier.Service.ServerService;

namespace Cashier.Model
{
    public class ApiPagedResponse<T> : HttpReturnData<List<T>>
    {
        public int pageNum { get; set; }
        public int pageSize { get; set; }
        public int total { get; set; }
        public int pages { get; set; }
    }
}
