/*
 * Plain data holder for a merchant's user id, tenant code and store code.
 */
namespace Cashier.Infrastructure.Global
{
    public class MerchantInfoModel
    {
        public long userId { get; set; }
        public string tenantCode { get; set; }
        public string storeCode { get; set; }
    }
}
