using Cashier.Device.Transport.Model;
using Cashier.Device.Transport.Peripheral;

namespace Cashier.Device.Peripheral;

/// <summary>
/// Open reports success as a bool. IsOpen reflects the current state.
/// </summary>
public interface IOpenable
{
    /// <summary>
    /// 是否已经打开
    /// </summary>
    bool IsOpen { get; }
    /// <summary>
    /// 打开
    /// </summary>
    bool Open(PortParam portParam);

    /// <summary>
    /// 关闭
    /// </summary>
    void Close();
}
