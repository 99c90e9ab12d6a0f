/*
 * A request with device details, API version, store and tenant ids, timestamp and trace number.
 * Every field is a string with no default, so unset fields stay null.
 */
namespace Cashier.Model.RequestParam.Login;

public class LogoutRequest
{
    public string deviceVersionName { get; set; }
    public string apiVer { get; set; }
    public string deviceMac { get; set; }
    public string deviceType { get; set; }
    public string deviceVersion { get; set; }
    public string requestIp { get; set; }
    public string storeId { get; set; }
    public string tenantId { get; set; }
    public string timestamp { get; set; }
    public string traceNo { get; set; }

}
