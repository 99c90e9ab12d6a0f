/*
 * A request carrying the API version, trace number, request type and phone number strings.
 */
namespace Cashier.Model.RequestParam.Login;

public class LoginSendSmsCodeRequest
{

    public string apiVer { get; set; }
    public string traceNo { get; set; }
    public string requestType { get; set; }
    public string phone { get; set; }
}
