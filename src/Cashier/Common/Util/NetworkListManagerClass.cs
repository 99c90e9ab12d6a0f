using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Cashier.Common.Util;

/// <summary>
/// The Windows Network List Manager COM object; creating it starts the COM server.
/// </summary>
[ComImport]
[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(2)]
[Guid("DCB00C01-570F-4A9B-8D69-199FDBA5723B")]
internal class NetworkListManagerClass : INetworkListManager
{
    /// <summary>
    /// Every member is implemented by the runtime, which forwards the call to the COM object
    /// through INetworkListManager. None of them has a managed body.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern object GetNetworks(int flags);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern INetwork GetNetwork(Guid gdNetworkId);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern object GetNetworkConnections();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern INetworkConnection GetNetworkConnection(Guid gdNetworkConnectionId);

    /// <summary>
    /// The property getters are forwarded the same way. Each read queries the COM object, and
    /// nothing is cached on the managed side.
    /// </summary>
    public virtual extern bool IsConnectedToInternet
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        get;
    }

    public virtual extern bool IsConnected
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    public virtual extern NLM_CONNECTIVITY GetConnectivity();
}
