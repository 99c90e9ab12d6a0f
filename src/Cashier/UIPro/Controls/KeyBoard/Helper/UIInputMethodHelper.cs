/*
 * Lists keyboard layouts and input methods, and switches the foreground window to the Chinese
 * (zh-CN) layout. Registry entries under Keyboard Layouts give display names and layout IDs, the
 * installed-layout list from user32 gives handles, and GetFullInputMethodInfo joins the two by
 * layout ID. Reading an installed layout's ID requires activating it, so building the list changes
 * the active layout until the original is restored. SwitchToChinese first checks that a Chinese
 * entry exists, then switches through the WPF input language, a WM_INPUTLANGCHANGEREQUEST message
 * and a simulated key chord.
 */
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;
using Microsoft.Win32;

namespace Cashier.UIPro.Controls.KeyBoard.Helper;

/// <summary>
/// 输入法信息
/// </summary>
public class UIInputMethodInfo
{
    /// <summary>
    /// 输入法名称（显示名）
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 标识ID（注册表里才有）
    /// </summary>
    public string LayoutId { get; set; }

    /// <summary>
    /// 句柄（系统输入法列表才有）
    /// </summary>
    public nint Handle { get; set; }
}

/// <summary>
/// 输入法助手
/// </summary>
public static class UIInputMethodHelper
{
    [DllImport("user32.dll")]
    private static extern int GetKeyboardLayoutList(int nBuff, [Out] nint[] lpList);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern int GetKeyboardLayoutName(StringBuilder pwszKLID);

    [DllImport("user32.dll")]
    private static extern nint ActivateKeyboardLayout(nint hkl, uint Flags);

    [DllImport("user32.dll")]
    private static extern nint GetKeyboardLayout(uint idThread);

    [DllImport("user32.dll")]
    public static extern nint LoadKeyboardLayout(string pwszKLID, uint Flags);

    [DllImport("user32.dll")]
    public static extern bool PostMessage(nint hWnd, uint Msg, nint wParam, nint lParam);

    [DllImport("user32.dll")]
    public static extern nint GetForegroundWindow();

    private const uint KLF_ACTIVATE = 0x00000001;
    private const uint WM_INPUTLANGCHANGEREQUEST = 0x0050;

    /// <summary>
    /// 获取当前系统支持的输入法列表
    /// </summary>
    /// <returns></returns>
    private static List<UIInputMethodInfo> GetInstalledInputMethods()
    {
        var list = new List<UIInputMethodInfo>();
        
        // 获取当前系统支持的输入法数
        int count = GetKeyboardLayoutList(0, null);
        if (count > 0)
        {
            // The earlier call with a zero-size buffer only returns how many layouts are
            // installed, and this call fills an array of that size.
            nint[] handles = new nint[count];
            GetKeyboardLayoutList(count, handles);
            // The active layout is saved because the loop activates every layout in turn, and it
            // is reactivated after the loop.
            var originalLayout = GetKeyboardLayout(0);
            
            // 获取每一个输入法
            foreach (var hkl in handles)
            {
                // GetKeyboardLayoutName reports the ID of the currently active layout, which is
                // why each handle is activated first; the 9-character buffer holds the 8-hex-digit
                // ID plus its terminator.
                var sb = new StringBuilder(9);
                ActivateKeyboardLayout(hkl, 0);
                GetKeyboardLayoutName(sb);// 获取当前输入法标识

                list.Add(new UIInputMethodInfo { Name = GetInputMethodName(hkl), LayoutId = sb.ToString(), Handle = hkl });
            }
            ActivateKeyboardLayout(originalLayout, 0);
        }

        return list;
    }

    /// <summary>
    /// 从句柄里获取输入法名称
    /// </summary>
    /// <param name="hkl"></param>
    /// <returns></returns>
    private static string GetInputMethodName(nint hkl)
    {
        // The name is the culture code of the handle's low 16 bits, e.g. a low word of 0x0804
        // gives zh-CN, and any exception while building the culture yields the fixed fallback
        // string.
        try
        {
            var culture = new CultureInfo(hkl.ToInt32() & 0xFFFF); // 取低16位作为LCID
            return culture.Name; // 如：zh-CN / en-US
        }
        catch
        {
            return "未知输入法";
        }
    }

    /// <summary>
    /// 获取完整的输入法列表（合并注册表和系统输入法）
    /// </summary>
    /// <returns></returns>
    public static List<UIInputMethodInfo> GetFullInputMethodInfo()
    {
        var regList = GetInputMethodsFromRegistry();
        var sysList = GetInstalledInputMethods();

        var finalList = new List<UIInputMethodInfo>();

        // 遍历注册表的输入法来设置句柄（如果不匹配则不赋值）
        foreach (var regMethod in regList)
        {
            // Only registry entries reach the result, so an installed layout with no registry
            // match is dropped. A registry ID matches when a system ID ends with it, and the first
            // such system entry supplies the handle; unmatched entries keep a zero handle.
            var sysMethod = sysList.FirstOrDefault(m => m.LayoutId.EndsWith(regMethod.LayoutId));

            // 匹配则设置句柄
            if (sysMethod != null)
                regMethod.Handle = sysMethod.Handle;

            finalList.Add(regMethod);
        }

        return finalList;
    }

    /// <summary>
    /// 从注册表里读取所有常规键盘的布局信息（包括输入法）
    /// </summary>
    /// <returns></returns>
    private static List<UIInputMethodInfo> GetInputMethodsFromRegistry()
    {
        var list = new List<UIInputMethodInfo>();
        var registryPath = @"SYSTEM\CurrentControlSet\Control\Keyboard Layouts";

        // A missing registry key yields an empty list, and subkeys without a non-empty string
        // "Layout Text" value are skipped.
        using (var key = Registry.LocalMachine.OpenSubKey(registryPath))
        {
            if (key != null)
            {
                foreach (var subKeyName in key.GetSubKeyNames())
                {
                    using (var subKey = key.OpenSubKey(subKeyName))
                    {
                        if (subKey != null)
                        {
                            // 这个 "Layout Text" 是最核心的显示名称
                            var name = subKey.GetValue("Layout Text") as string;
                            var id = subKeyName; // 这个是注册表的键名

                            if (!string.IsNullOrEmpty(name))
                            {
                                // 此时还没有 Handle，因为我们还没拿系统 API 去加载它
                                list.Add(new UIInputMethodInfo
                                {
                                    Name = name,
                                    LayoutId = id,
                                    Handle = IntPtr.Zero
                                });
                            }
                        }
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 是否是中文输入法
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public static bool IsChineseInputMethod(UIInputMethodInfo info)
    {
        // Either test is enough: a layout ID starting with "E0" or a display name containing "中文".
        return info.LayoutId.StartsWith("E0") || info.Name.Contains("中文");
    }

    /// <summary>
    /// 获取第一个中文输入法的布局标识（没有则返回空）
    /// </summary>
    /// <returns></returns>
    public static string SwitchChineseMode()
    {
        // Each call rebuilds the full list, so it reads the registry and activates every installed
        // layout again; the first Chinese entry in registry-list order wins.
        var targetMethod = GetFullInputMethodInfo()
            .Where(im => IsChineseInputMethod(im))
            .ToList();

        if (targetMethod.Count == 0)
        {
            return string.Empty;
        }
        else
        {
            return targetMethod.First().LayoutId;
        }
    }

    /// <summary>
    /// 切换到中文输入法；系统没有中文输入法时不切换并返回false
    /// </summary>
    public static bool SwitchToChinese()
    {
        // SwitchChineseMode serves only as an existence check here, and the switch itself always
        // targets the zh-CN culture, not the returned layout ID.
        if (string.IsNullOrEmpty(SwitchChineseMode()))
            return false;
        SwitchKeyboardLayout();
        return true;
    }

    /// <summary>
    /// 切换到中文输入法
    /// </summary>
    public static void SwitchKeyboardLayout()
    {
        // 切换当前输入语言为中文，并请求前台窗口加载中文键盘布局
        var culture = new CultureInfo("zh-CN");
        InputLanguageManager.Current.CurrentInputLanguage = culture;

        // The zh-CN KeyboardLayoutId, 2052, formats as "00000804"; LoadKeyboardLayout loads and
        // activates that layout, and its handle is posted to the foreground window as the
        // requested input language.
        PostMessage(GetForegroundWindow(), WM_INPUTLANGCHANGEREQUEST, IntPtr.Zero, LoadKeyboardLayout(culture.KeyboardLayoutId.ToString("X8"), KLF_ACTIVATE));

        // win10模拟按Ctrl+Shift组合键切换输入法（这里要注意模拟的物理按键和输入法设置的快捷键不同会导致自动切换的输入法不正确，代码里切换到中文输入法是发送键盘Ctrl+Shift）
        UIKeyBoardHelper.SendKeyCombination(new[] { "SHIFT", "CTRL" });
    }
}
