/*
 * A data holder for two strings with no behaviour or validation; both stay null until they are
 * assigned.
 */
namespace Cashier.Infrastructure.Model.Login
{
    public class LoginResetpwdAuthCodeData
    {
        public string smsCodeInfo { get; set; }
        public string token { get; set; }
    }
}
