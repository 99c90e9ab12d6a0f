/*
 * Bridges asynchronous calls into a native library by pairing each request with caller-supplied
 * delegates under an integer seed id. Each request method takes the next id from a shared counter
 * and stores the caller's delegates in a dictionary under that id, both under one shared lock.
 * Only then does it hand the id and static native-callback delegates to the AbcpNative instance.
 * When native code calls back, OnAbcpProcess, OnAbcpFinish or OnAbcpString look the id up under
 * the same lock and forward the arguments outside it. Process callbacks can repeat for one id,
 * while finish and string callbacks remove the entry, so each fires at most once.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Cashier.Infrastructure.Helper;

namespace Cashier.Infrastructure.Helper;

/// <summary>
/// 通用委托回调函数 分为流程调用和调用结束 参数一致 <br/>
/// </summary>
public class AbcpInvoke
{
    /// <summary>
    /// Ids start at 256 and only grow. Past int.MaxValue the unchecked increment wraps to negative
    /// values, and a reused id overwrites any entry still pending under it.
    /// </summary>
    static int msSeedId = 256;
    /// <summary>
    /// Guards the counter and both dictionaries. Callbacks may arrive on other threads, so every
    /// read or write of them takes this lock.
    /// </summary>
    static object msLockObj = new object();
    /// <summary>
    /// Pending string-result requests, keyed by seed id. An entry lives from AbcpZimIdInitTest
    /// until OnAbcpString consumes it.
    /// </summary>
    static Dictionary<int, CallbackString> msMapAbcpString = new Dictionary<int, CallbackString>();
    /// <summary>
    /// Pending process/finish pairs, keyed by seed id. An entry lives from a request method until
    /// OnAbcpFinish removes it.
    /// </summary>
    static Dictionary<int, ABCPCallback> msMapAbcpCallback = new Dictionary<int, ABCPCallback>();
    static AbcpNative msAbcpNative = new AbcpNative();
    /// <summary>
    /// The same three delegate instances are passed to every native call. Holding them in static
    /// fields keeps them reachable, so the garbage collector cannot reclaim them while native code
    /// may still call back.
    /// </summary>
    static private AbcpNative.CallbackAbcpResponse msOnNativeProcess = new AbcpNative.CallbackAbcpResponse(OnAbcpProcess);
    static private AbcpNative.CallbackAbcpResponse msOnNativeFinish = new AbcpNative.CallbackAbcpResponse(OnAbcpFinish);
    static private AbcpNative.CallbackAbcpString msOnNativeAbcpstring = new AbcpNative.CallbackAbcpString(OnAbcpString);
    /// <summary>
    /// As a struct, a default value has both fields null, so a dispatcher that finds no entry
    /// invokes nothing.
    /// </summary>
    struct ABCPCallback
    {
        public CallbackResponse? process;
        public CallbackResponse? finish;
    };
    public delegate void CallbackString(string result);
    public delegate void CallbackResponse(int code, string subCode, string subMsg, string result);

    /// <summary>
    /// Takes the entry out under the lock and invokes it afterwards. The caller's delegate
    /// therefore runs without holding the lock, and a second callback for the same id finds
    /// nothing.
    /// </summary>
    public static void OnAbcpString(int seedId, string result)
    {
        CallbackString? invokeObj = null;
        lock (msLockObj)
        {
            if (msMapAbcpString.ContainsKey(seedId))
            {
                invokeObj = msMapAbcpString[seedId];
                msMapAbcpString.Remove(seedId);
            }
        }
        if (invokeObj != null)
        {
            invokeObj.Invoke(result);
        }
    }

    public static void AbcpZimIdInitTest(string metainfo, string smileType, string smileFlag, CallbackString callback)
    {
        int seedId = 0;
        lock (msLockObj)
        {
            // Registering before the native call means a callback that arrives before
            // ZimIdInitTest returns still finds its delegate.
            seedId = msSeedId++;
            msMapAbcpString[seedId] = callback;
        }
        msAbcpNative.ZimIdInitTest(seedId, metainfo, smileType, smileFlag, msOnNativeAbcpstring);
    }

    /// <summary>
    /// Progress notifications may come many times per id, so the entry is read but left in place
    /// for later ones; an unknown id leaves process null.
    /// </summary>
    public static void OnAbcpProcess(int seedId, int code
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string subCode
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string subMsg
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string result)
    {
        ABCPCallback call = new();
        call.process = null;
        lock (msLockObj)
        {
            if (msMapAbcpCallback.ContainsKey(seedId))
            {
                call = msMapAbcpCallback[seedId];
            }
        }
        if (call.process != null)
        {
            call.process.Invoke(code, subCode, subMsg, result);
        }
    }

    /// <summary>
    /// Final notification for a request. It removes the entry so later callbacks for this id are
    /// ignored, then invokes finish outside the lock.
    /// </summary>
    public static void OnAbcpFinish(int seedId, int code
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string subCode
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string subMsg
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string result)
    {
        ABCPCallback call = new();
        call.finish = null;
        lock (msLockObj)
        {
            if (msMapAbcpCallback.ContainsKey(seedId))
            {
                call = msMapAbcpCallback[seedId];
                msMapAbcpCallback.Remove(seedId);
            }
        }
        if (call.finish != null)
        {
            call.finish.Invoke(code, subCode, subMsg, result);
        }
    }

    public static void SetAPIPathFile(string file)
    {
        msAbcpNative.InitAPIDylib(file);
    }

    /// <summary>
    /// Registers process and finish under a fresh id, then starts native initialisation.
    /// AbcpGetMetaInfo, AbcpStartService, AbcpStopService, AbcpSubscribeEvent and
    /// AbcpUnsubscribeEvent repeat this pattern with a different native entry point.
    /// </summary>
    public static void AbcpInit(string appId, string appVersion, string json, CallbackResponse process, CallbackResponse finish)
    {
        int seedId = 0;
        ABCPCallback call = new();
        call.process = process;
        call.finish = finish;
        // Taking the id and storing the entry in one locked step means two threads never get the
        // same id or lose each other's entry.
        lock (msLockObj)
        {
            seedId = msSeedId++;
            msMapAbcpCallback[seedId] = call;
        }
        msAbcpNative.BPCallInit(seedId, appId, appVersion, json, msOnNativeProcess, msOnNativeFinish);
    }

    public static void AbcpGetMetaInfo(string appId, string json, CallbackResponse process, CallbackResponse finish)
    {
        int seedId = 0;
        ABCPCallback call = new();
        call.process = process;
        call.finish = finish;
        lock (msLockObj)
        {
            seedId = msSeedId++;
            msMapAbcpCallback[seedId] = call;
        }
        msAbcpNative.BPGetMetaInfo(seedId, appId, json, msOnNativeProcess, msOnNativeFinish);
    }

    public static void AbcpStartService(string appId, string serviceCode, string json, CallbackResponse process, CallbackResponse finish)
    {
        int seedId = 0;
        ABCPCallback call = new();
        call.process = process;
        call.finish = finish;
        lock (msLockObj)
        {
            seedId = msSeedId++;
            msMapAbcpCallback[seedId] = call;
        }
        msAbcpNative.BPStartService(seedId, appId, serviceCode, json, msOnNativeProcess, msOnNativeFinish);
    }

    public static void AbcpStopService(string appId, string serviceCode, string json, CallbackResponse process, CallbackResponse finish)
    {
        int seedId = 0;
        ABCPCallback call = new();
        call.process = process;
        call.finish = finish;
        lock (msLockObj)
        {
            seedId = msSeedId++;
            msMapAbcpCallback[seedId] = call;
        }
        msAbcpNative.BPStopService(seedId, appId, serviceCode, json, msOnNativeProcess, msOnNativeFinish);
    }

    public static void AbcpSubscribeEvent(string appId, string json, CallbackResponse process, CallbackResponse finish)
    {
        int seedId = 0;
        ABCPCallback call = new();
        call.process = process;
        call.finish = finish;
        lock (msLockObj)
        {
            seedId = msSeedId++;
            msMapAbcpCallback[seedId] = call;
        }
        msAbcpNative.BPSubscribeEvent(seedId, appId, json, msOnNativeProcess, msOnNativeFinish);
    }

    public static void AbcpUnsubscribeEvent(string appId, string json, CallbackResponse process, CallbackResponse finish)
    {
        int seedId = 0;
        ABCPCallback call = new();
        call.process = process;
        call.finish = finish;
        lock (msLockObj)
        {
            seedId = msSeedId++;
            msMapAbcpCallback[seedId] = call;
        }
        msAbcpNative.BPUnsubscribeEvent(seedId, appId, json, msOnNativeProcess, msOnNativeFinish);
    }
    //单独nfc回调
    public static void OnNfcFinish(int code, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string subCode
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string subMsg
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string result)
    {
        ABCPCallback call = new();
        call.finish = null;
        if (call.finish != null)
        {
            call.finish.Invoke(code, subCode, subMsg, result);
        }
    }
}
