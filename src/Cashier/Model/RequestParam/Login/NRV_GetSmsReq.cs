/*
 * Holds a request with a single numeric id, and merchant binding fields with long ids.
 */
namespace Cashier.Model.RequestParam.Login;

public class GetSmsReq
{
    public long id { get; set; }
}

public class BindingMerchant
{
    public long LcpayMerchantNo { get; set;}
    public long Id { get; set; }
    public string AuthCode { get; set;}
    public long TenantId { get; set;}
    public long StoreId { get; set;}
}
