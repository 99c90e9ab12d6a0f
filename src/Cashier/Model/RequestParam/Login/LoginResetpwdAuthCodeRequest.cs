/*
 * A request carrying the API version, trace number, request type and SMS code information.
 */
namespace Cashier.Model.RequestParam.Login;

public class LoginResetpwdAuthCodeRequest
{
    public string apiVer { get; set; }
    public string traceNo { get; set; }
    public string requestType { get; set; }
    public string smsCodeInfo { get; set; }
}
