/*
 * None comes first, so it is the default value 0.
 */
namespace Scales.Main.Enums
{
    /// <summary>
    /// IP地址测试结果
    /// </summary>
    public enum IpAddressTestType
    {
        None,
        Success,
        Fail
    }
}
