/*
 * Lists connection-test outcomes; None is the default, zero value.
 */
namespace Scales.Share.Enums
{
    /// <summary>
    /// 连接测试状态
    /// </summary>
    public enum ConnectStatus
    {
        None,
        Success,
        Failed,
        ConnectSuccess,
        ConnectFail
    }
}
