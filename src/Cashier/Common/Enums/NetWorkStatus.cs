/*
 * Network states numbered by position, from None at 0 to NetworkWeak at 4.
 */
namespace Cashier.Common.Enums;

public enum NetWorkStatus
{
    None,
    Disconnected,
    LocalConnected,
    NetworkConnected,
    NetworkWeak
}
