/*
 * One payment entry held as plain strings; AggregatePayReq carries a list of these in
 * BasePayListInfoList.
 */
namespace Cashier.Model.RequestParam.Pay
{
    public class BasePayInfo
    {

        public string authNo { get; set; }

        public string memberNo { get; set; }

        public string pmSign { get; set; }

        public string score { get; set; }

        public string totalFee { get; set; }

        public string sendSmsFlag { get; set; }
    }
}
