/*
 * Groups the merchant number, terminal number and school code strings.
 */
namespace Cashier.Model.Pay
{
    public class ObtarexTerminalParaResult
    {
        public string MerchantNo { get; set; }
        public string TerminalNo { get; set; }
        public string SchoolCode { get; set; }

    }
}
