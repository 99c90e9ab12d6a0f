namespace Cashier.Service.AIR;

/// <summary>
/// Static values: two marker strings, the loopback host address and two port numbers.
/// </summary>
internal class globalConst
{
    public static string PREFIX = "FEEE_";
    public static string SUFFIX = "_EEEF";
    public static string LOCALHOST = "127.0.0.1";
    public static int PORT = 5566;
    public static int AUTOPORT = 5533;
}
