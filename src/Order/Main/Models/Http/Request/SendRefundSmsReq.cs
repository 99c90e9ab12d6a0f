/*
 * Request body carrying a phone identifier and an integer type code.
 */
namespace Order.Main.Models.Http.Request
{
    public class SendRefundSmsReq
    {
        public string phoneId { get; set; }
        public int type { get; set; }
    }
}
