/*
 * Flag values selecting connected, disconnected, or both (All = 3) network connections.
 */
namespace Cashier.Common.Util;

[Flags]
public enum NetworkConnectivityLevels
{
    Connected = 1,

    Disconnected = 2,

    All = Disconnected | Connected
}
