/*
 * Paging request with no attributes, so JSON keys equal the lowercase member names.
 */
namespace Order.Main.Models.Http.Request
{
    public class QueryRefundPhoneReq
    {
        public string lastId { get; set; }
        public int pageSize { get; set; }
    }
}
