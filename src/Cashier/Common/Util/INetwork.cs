using System.Runtime.InteropServices;

namespace Cashier.Common.Util;

/// <summary>
/// Windows Network List Manager network, as returned by INetworkConnection.GetNetwork.
/// </summary>
[ComImport]
[TypeLibType(4160)]
[Guid("DCB00002-570F-4A9B-8D69-199FDBA5723B")]
internal interface INetwork
{
}
