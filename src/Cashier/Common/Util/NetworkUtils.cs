/*
 * Declares COM interop views of the Windows Network List Manager: a per-connection interface
 * reporting internet reachability, NLM_CONNECTIVITY flags and identifying GUIDs, and an event sink
 * interface whose ConnectivityChanged receives the new connectivity flags.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Cashier.Common.Util;

/// <summary>
/// Members must stay in this declaration order, since COM binds them by slot position.
/// </summary>
[ComImport]
[TypeLibType(4160)]
[Guid("DCB00005-570F-4A9b-8D69-199FDBA5723B")]
internal interface INetworkConnection
{
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    INetwork GetNetwork();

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


    [MethodImpl(MethodImplOptions.InternalCall)]
    Guid GetConnectionId();


    [MethodImpl(MethodImplOptions.InternalCall)]
    Guid GetAdapterId();
}

[ComImport]
[Guid("DCB00001-570F-4A9B-8D69-199FDBA5723B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface INetworkListManagerEvents
{
    void ConnectivityChanged(NLM_CONNECTIVITY newConnectivity);
}
