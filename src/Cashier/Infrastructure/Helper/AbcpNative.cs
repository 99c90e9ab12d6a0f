/*
 * Loads a native API library after preloading every .dll in a dependency folder chosen by process
 * bitness, then forwards each call to a named export of that library. InitAPIDylib must run first:
 * it stores the module handle in mDylibAPI, which every call method reads. Each call method checks
 * that handle, resolves its export with GetProcAddress, wraps it in a Cdecl delegate with
 * GetDelegateForFunctionPointer, and hands the caller's callbacks to native code. All methods
 * return void, so results reach the caller only through those callbacks, and strings pass both
 * ways through UTF8Marshaler.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Cashier.Infrastructure.Helper;

namespace Cashier.Infrastructure.Helper;

/// <summary>
/// Each call looks up its export by name. Failures on the managed side are passed to finish with
/// code 3, "E69001" and an empty result, and are not thrown.
/// </summary>
public class AbcpNative
{
    /// <summary>
    /// With the default ANSI character set the file name is marshalled as an ANSI string, and a
    /// zero handle means the load failed, which both loading steps below check.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
    private static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)] string lpLibFileName);

    /// <summary>
    /// Export names are looked up by exact string; a zero result means the export is absent, and
    /// each call method turns that into an error finish.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
    private static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)] string lpProcName);

    [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
    private static extern bool FreeLibrary(IntPtr hModule);

    /// <summary>
    /// Pointer size picks the folder: 4 bytes gives x86 and 8 bytes gives x64. Any other size
    /// leaves the path empty, so the preload step is skipped.
    /// </summary>
    private string PathFolderSysDepends()
    {
        string pathFiles = "";
        //判断进程是 64位还是32位
        if (Marshal.SizeOf(typeof(IntPtr)) == 4)  //32位
        {
            // Windows path functions accept the forward slashes. The folder is absolute, so
            // EnumerateFiles below yields absolute file paths.
            pathFiles = "C:/opt/sysOSLibs/x86/";
        }
        else if ((Marshal.SizeOf(typeof(IntPtr)) == 8))  //64位
        {
            pathFiles = "C:/opt/sysOSLibs/x64/";
        }
        return pathFiles;
    }
    /// <summary>
    /// Zero until a load succeeds; it is the only value the call methods test to decide whether the
    /// library is available.
    /// </summary>
    private IntPtr mDylibAPI = IntPtr.Zero;
    /// <summary>
    /// Used only in the error text of the call methods, so a later failure message names the last
    /// file requested.
    /// </summary>
    private string mDylibFile = "";

    /// <summary>
    /// The process-wide current directory is changed while this runs, so other threads see the
    /// dependency folder as current until it is restored.
    /// </summary>
    public void InitAPIDylib(string dylib)
    {
        // Stored before any check, so even a missing file is named in the later "load failed"
        // messages.
        mDylibFile = dylib;  // 设置需要加载的api so/dll路径

        string pathFiles = PathFolderSysDepends();
        // Saved before the directory change so the caller's working directory can be put back
        // after both loading steps.
        string sysDepends = System.IO.Directory.GetCurrentDirectory();
        // Setting the current directory lets LoadLibrary find dependencies of dependencies in that
        // folder, because the current directory is on the standard DLL search path.
        if (System.IO.Directory.Exists(pathFiles))
        {
            System.IO.Directory.SetCurrentDirectory(pathFiles);
            // Files are loaded in enumeration order. A non-.dll file, or a failed load, is only
            // logged and the loop goes on. These module handles are never freed.
            foreach (var file in System.IO.Directory.EnumerateFiles(pathFiles))
            {
                // The extension comparison is ordinal and case-sensitive: "a.dll" is loaded, but
                // "A.DLL" is reported as not a dylib and skipped.
                if (System.IO.Path.GetExtension(file) != ".dll")
                {
                    System.Console.WriteLine("### NOT dylib file! [{0}]", file);
                }
                else
                {
                    // A module loaded here stays in the process. When the API library later needs
                    // a dependency with the same module name, Windows reuses this copy instead of
                    // searching for it.
                    if (LoadLibrary(file) == IntPtr.Zero)
                    {
                        System.Console.WriteLine("### LoadLibrary failed! [{0}]", file);
                    }
                }
            }
        }

        // If the file is missing, mDylibAPI keeps its previous value (zero on the first call), and
        // the calls then report load failure.
        if (System.IO.File.Exists(dylib))
        {
            // A relative dylib is resolved against the dependency folder if that folder was made
            // current above, not against the caller's directory. A failed load stores zero here
            // without any console message, so the calls then report "load failed".
            mDylibAPI = LoadLibrary(dylib);
        }
        else
        {
            // Only a console line is written; the caller learns of the failure through the first
            // call's finish callback.
            System.Console.WriteLine("### ERROR: NO API lib file to load! [{0}]", dylib);
        }

        //恢复进入时的文件路径
        System.IO.Directory.SetCurrentDirectory(sysDepends);
    }

    /// <summary>
    /// Cdecl has to match the native callback convention. All three strings cross the boundary as
    /// zero-terminated UTF-8.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void CallbackAbcpResponse(int seedId, int code
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string subCode
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string subMsg
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string result);

    /// <summary>
    /// Used only by ZimIdInitTest. It carries the seed id and one UTF-8 result string, with no code
    /// or message fields.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void CallbackAbcpString(int seedId, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string result);
    /////////////////api.h//////////////
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void type_abcp_get_meta_info(int seendId
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string appId
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string json
        , AbcpNative.CallbackAbcpResponse process
        , AbcpNative.CallbackAbcpResponse finish);

    /// <summary>
    /// Arguments cross to native code by position, so the parameter order of each of these private
    /// delegate types must match its export exactly. The two callbacks are passed as native
    /// function pointers.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void type_abcp_init(int seendId
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string appId
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string appVersion
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string json
        , AbcpNative.CallbackAbcpResponse process
        , AbcpNative.CallbackAbcpResponse finish);

    /// <summary>
    /// Start and stop have the same parameter list but bind to different exports.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void type_abcp_start_service(int seendId
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string appId
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string serviceCode
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string json
        , AbcpNative.CallbackAbcpResponse process
        , AbcpNative.CallbackAbcpResponse finish);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void type_abcp_stop_service(int seendId
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string appId
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string serviceCode
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string json
        , AbcpNative.CallbackAbcpResponse process
        , AbcpNative.CallbackAbcpResponse finish);

    /// <summary>
    /// Unlike the other exports, this one takes a single string callback in place of the
    /// process/finish pair.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void type_abcp_zimid_init_for_test(int seendId
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string zimmetainfo
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string smileType
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string smileFlag
        , CallbackAbcpString callback);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void type_bp_api_set_isv_lan(int type);

    /// <summary>
    /// A single generic export dispatches by the callMethod string. Subscribe and unsubscribe pass
    /// "SubscribeEvent" and "UnsubscribeEvent".
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void type_abcp_call(int seendId
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string appId
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string callMethod
        , [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Cashier.Infrastructure.Helper.UTF8Marshaler")] string json
        , AbcpNative.CallbackAbcpResponse process
        , AbcpNative.CallbackAbcpResponse finish);
    /// <summary>
    /// Checks run in order: library loaded, then export found, then call. Each failure ends with
    /// exactly one finish from here.
    /// </summary>
    public void BPGetMetaInfo(int seendId, string appId, string json, CallbackAbcpResponse process, CallbackAbcpResponse finish)
    {
        // A zero handle means InitAPIDylib was never called or did not load a library.
        if (mDylibAPI == IntPtr.Zero)
        {
            // The log text goes into the subMsg slot, and the result slot is an empty string.
            string log = "[api] load failed! libFile=" + mDylibFile;
            // In these early exits finish runs synchronously on the caller's thread before the
            // method returns, and process is never called. For example, seed 7 with no library
            // gives finish(7, 3, "E69001", "[api] load failed! libFile=…", "").
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        // The export is resolved again on every call rather than cached, so a later InitAPIDylib
        // that changes mDylibAPI takes effect on the next call.
        IntPtr procAddr = GetProcAddress(mDylibAPI, "abcp_get_meta_info");
        if (procAddr == IntPtr.Zero)
        {
            string log = "[api] abcp_get_meta_info NOT exist! libFile=" + mDylibFile;
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        // Only SystemException is caught. That covers delegate creation and marshalling errors,
        // which become a code-3 finish.
        try
        {
            // The calling convention comes from the UnmanagedFunctionPointer attribute on the
            // delegate type, which here is Cdecl.
            type_abcp_get_meta_info fun = (type_abcp_get_meta_info)Marshal.GetDelegateForFunctionPointer(procAddr, typeof(type_abcp_get_meta_info));
            // A null appId or json reaches native code as a null pointer, because UTF8Marshaler
            // maps null to IntPtr.Zero.
            fun(seendId, appId, json, process, finish);
        }
        catch (System.SystemException exp)
        {
            // exp.ToString() includes the stack trace, so the subMsg passed to finish can be long.
            string log = "[api] abcp_get_meta_info run exception!" + exp.ToString();
            // The same text is also written to the console with the "func" tag before finish is
            // called.
            System.Console.Out.WriteLine("[{0}:{1}] ", "func", log);
            finish(seendId, 3, "E69001", log, "");
        }
    }

    /// <summary>
    /// Follows the same three checks as BPGetMetaInfo, with appVersion passed between appId and
    /// json.
    /// </summary>
    public void BPCallInit(int seendId, string appId, string appVersion, string json, CallbackAbcpResponse process, CallbackAbcpResponse finish)
    {
        if (mDylibAPI == IntPtr.Zero)
        {
            string log = "[api] load failed! libFile=" + mDylibFile;
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        IntPtr procAddr = GetProcAddress(mDylibAPI, "abcp_init");
        if (procAddr == IntPtr.Zero)
        {
            string log = "[api] abcp_init NOT exist! libFile=" + mDylibFile;
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        try
        {
            // The delegate type must be type_abcp_init so that appVersion lands in the second
            // string position.
            type_abcp_init fun = (type_abcp_init)Marshal.GetDelegateForFunctionPointer(procAddr, typeof(type_abcp_init));
            fun(seendId, appId, appVersion, json, process, finish);
        }
        catch (System.SystemException exp)
        {
            string log = "[api] abcp_init run exception!" + exp.ToString();
            System.Console.Out.WriteLine("[{0}:{1}] ", "func", log);
            finish(seendId, 3, "E69001", log, "");
        }
    }

    /// <summary>
    /// Uses the same check-resolve-invoke steps, adding serviceCode to choose which service the
    /// native side starts.
    /// </summary>
    public void BPStartService(int seendId, string appId, string serviceCode, string json, CallbackAbcpResponse process, CallbackAbcpResponse finish)
    {
        if (mDylibAPI == IntPtr.Zero)
        {
            string log = "[api] load failed! libFile=" + mDylibFile;
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        IntPtr procAddr = GetProcAddress(mDylibAPI, "abcp_start_service");
        if (procAddr == IntPtr.Zero)
        {
            string log = "[api] abcp_start_service NOT exist! libFile=" + mDylibFile;
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        try
        {
            type_abcp_start_service fun = (type_abcp_start_service)Marshal.GetDelegateForFunctionPointer(procAddr, typeof(type_abcp_start_service));
            fun(seendId, appId, serviceCode, json, process, finish);
        }
        catch (System.SystemException exp)
        {
            string log = "[api] abcp_start_service run exception!" + exp.ToString();
            System.Console.Out.WriteLine("[{0}:{1}] ", "func", log);
            finish(seendId, 3, "E69001", log, "");
        }
    }

    /// <summary>
    /// Mirrors BPStartService but binds to abcp_stop_service; serviceCode and json are passed
    /// through unchanged.
    /// </summary>
    public void BPStopService(int seendId, string appId, string serviceCode, string json, CallbackAbcpResponse process, CallbackAbcpResponse finish)
    {
        if (mDylibAPI == IntPtr.Zero)
        {
            string log = "[api] load failed! libFile=" + mDylibFile;
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        IntPtr procAddr = GetProcAddress(mDylibAPI, "abcp_stop_service");
        if (procAddr == IntPtr.Zero)
        {
            string log = "[api] abcp_stop_service NOT exist! libFile=" + mDylibFile;
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        try
        {
            type_abcp_stop_service fun = (type_abcp_stop_service)Marshal.GetDelegateForFunctionPointer(procAddr, typeof(type_abcp_stop_service));
            fun(seendId, appId, serviceCode, json, process, finish);
        }
        catch (System.SystemException exp)
        {
            string log = "[api] abcp_stop_service run exception!" + exp.ToString();
            System.Console.Out.WriteLine("[{0}:{1}] ", "func", log);
            finish(seendId, 3, "E69001", log, "");
        }
    }

    /// <summary>
    /// Unlike the BP* calls, every failure here yields "{}" with no error code, so the caller sees
    /// the same result as an empty reply.
    /// </summary>
    public void ZimIdInitTest(int seendId, string zimmetainfo, string smileType, string smileFlag, CallbackAbcpString callback)
    {
        // The two early exits write nothing to the console; only the exception path below logs.
        if (mDylibAPI == IntPtr.Zero)
        {
            // "{}" is an empty JSON object, and it is the only reply on every failure path of this
            // method.
            callback(seendId, "{}");
            return;
        }

        IntPtr procAddr = GetProcAddress(mDylibAPI, "abcp_zimid_init_for_test");
        if (procAddr == IntPtr.Zero)
        {
            callback(seendId, "{}");
            return;
        }

        try
        {
            type_abcp_zimid_init_for_test fun = (type_abcp_zimid_init_for_test)Marshal.GetDelegateForFunctionPointer(procAddr, typeof(type_abcp_zimid_init_for_test));
            // The caller's callback goes to native code unchanged, so normal replies arrive
            // through it with whatever string the library produces.
            fun(seendId, zimmetainfo, smileType, smileFlag, callback);
        }
        catch (System.SystemException exp)
        {
            string log = "[api] abcp_zimid_init_for_test run exception!" + exp.ToString();
            System.Console.Out.WriteLine("[{0}:{1}] ", "func", log);
            callback(seendId, "{}");
        }
    }

    /// <summary>
    /// Same checks as the other BP* methods, but the target is the generic abcp_call export, with a
    /// fixed method name.
    /// </summary>
    public void BPSubscribeEvent(int seendId, string appId, string json, CallbackAbcpResponse process, CallbackAbcpResponse finish)
    {
        if (mDylibAPI == IntPtr.Zero)
        {
            string log = "[api] load failed! libFile=" + mDylibFile;
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        // Subscribe and unsubscribe share the abcp_call export and differ only in the method name.
        IntPtr procAddr = GetProcAddress(mDylibAPI, "abcp_call");
        if (procAddr == IntPtr.Zero)
        {
            string log = "[api] abcp_call NOT exist! libFile=" + mDylibFile;
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        try
        {
            type_abcp_call fun = (type_abcp_call)Marshal.GetDelegateForFunctionPointer(procAddr, typeof(type_abcp_call));
            // The literal "SubscribeEvent" travels as UTF-8 in the callMethod slot and has to
            // match the name the native dispatcher expects.
            fun(seendId, appId, "SubscribeEvent", json, process, finish);
        }
        catch (System.SystemException exp)
        {
            // The log names the managed method, so failures of the two abcp_call users can be told
            // apart.
            string log = "[api] abcp_call(BPSubscribeEvent) run exception!" + exp.ToString();
            System.Console.Out.WriteLine("[{0}:{1}] ", "func", log);
            finish(seendId, 3, "E69001", log, "");
        }
    }

    /// <summary>
    /// Identical to BPSubscribeEvent except for the method name and the log tag.
    /// </summary>
    public void BPUnsubscribeEvent(int seendId, string appId, string json, CallbackAbcpResponse process, CallbackAbcpResponse finish)
    {
        if (mDylibAPI == IntPtr.Zero)
        {
            string log = "[api] load failed! libFile=" + mDylibFile;
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        IntPtr procAddr = GetProcAddress(mDylibAPI, "abcp_call");
        if (procAddr == IntPtr.Zero)
        {
            string log = "[api] abcp_call NOT exist! libFile=" + mDylibFile;
            finish(seendId, 3, "E69001", log, "");
            return;
        }

        try
        {
            type_abcp_call fun = (type_abcp_call)Marshal.GetDelegateForFunctionPointer(procAddr, typeof(type_abcp_call));
            // "UnsubscribeEvent" selects the removal path in the same native dispatcher; appId and
            // json are passed as given.
            fun(seendId, appId, "UnsubscribeEvent", json, process, finish);
        }
        catch (System.SystemException exp)
        {
            string log = "[api] abcp_call(BPUnsubscribeEvent) run exception!" + exp.ToString();
            System.Console.Out.WriteLine("[{0}:{1}] ", "func", log);
            finish(seendId, 3, "E69001", log, "");
        }
    }
}
