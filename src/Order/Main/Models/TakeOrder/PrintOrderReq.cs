/*
 * Plain data holder with no checks of its own. orderNo identifies the order, and ReportType is
 * stored as given.
 */
namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// 小票打印请求：orderDetails 是打印内容的 JSON，printNum 是打印份数
    /// </summary>
    public class PrintOrderReq
    {
        public string ReportType { get; set; }
        public string orderNo { get; set; }
        public string orderDetails { get; set; }
        public int printNum { get; set; }
    }
}
