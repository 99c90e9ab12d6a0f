using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Cashier.Common.Util;

/// <summary>
/// Windows Network List Manager. COM calls go by vtable slot, so member order must match the
/// native interface.
/// </summary>
[ComImport]
[TypeLibType(4160)]
[Guid("DCB00000-570F-4A9B-8D69-199FDBA5723B")]
internal interface INetworkListManager
{
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    object GetNetworks(int flags);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    INetwork GetNetwork(Guid gdNetworkId);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    object GetNetworkConnections();

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    INetworkConnection GetNetworkConnection(Guid gdNetworkConnectionId);

    bool IsConnectedToInternet
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    bool IsConnected
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    NLM_CONNECTIVITY GetConnectivity();
}
