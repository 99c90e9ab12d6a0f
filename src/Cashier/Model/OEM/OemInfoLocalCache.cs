/*
 * Holds an OemInfo response together with a merchant number and ETag.
 */
namespace Cashier.Model.OEM
{
    public class OemInfoLocalCache
    {
        public string MerchantNo { get; set; }
        public string ETag { get; set; }
        public OemInfo Info { get; set; }
    }
}
