/*
 * Holds an expiration time, function code, name and POS number as strings.
 */
namespace Cashier.Common.Model;

public class MessageServiceMarkData
{
    public string expirationTime { get; set; }

    public string functionCode { get; set; }

    public string pName { get; set; }

    public string posNo { get; set; }
}
