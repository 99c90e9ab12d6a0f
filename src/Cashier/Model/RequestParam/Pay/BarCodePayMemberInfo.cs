/*
 * Holds three string values, sence_no, user_info and discount_credential, with no logic.
 */
namespace Cashier.Model.RequestParam.Pay
{
    public class BarCodePayMemberInfo
    {
        public string sence_no { get; set; }
        public string user_info { get; set; }
        public string discount_credential { get; set; }
    }
}
