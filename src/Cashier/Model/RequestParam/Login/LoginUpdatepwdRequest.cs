/*
 * A request carrying the API version, trace number, request type and the old and new password
 * strings.
 */
namespace Cashier.Model.RequestParam.Login;


public class LoginUpdatepwdRequest
{
    public string apiVer { get; set; }
    public string traceNo { get; set; }
    public string requestType { get; set; }
    public string oldPassword { get; set; }
    public string newPassword { get; set; }
}
