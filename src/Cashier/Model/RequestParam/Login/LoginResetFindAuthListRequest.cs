/*
 * A request carrying only the API version, trace number and request type.
 */
namespace Cashier.Model.RequestParam.Login;


public class LoginResetFindAuthListRequest
{
    public string apiVer { get; set; }
    public string traceNo { get; set; }
    public string requestType { get; set; }
}
