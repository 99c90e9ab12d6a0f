/*
 * Reads display metrics through Win32 GDI, and the monitor's physical size from EDID registry
 * data. Each property getter gets a screen DC, queries GetDeviceCaps and releases the DC before
 * returning, so nothing is cached. GetScreenSize enumerates monitors through WMI, maps each
 * PNPDeviceID to its registry key, reads two EDID bytes, and logs and skips monitors lacking data.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using NLog;
using SharpCompress.Compressors.Xz;
using WmiLight;

namespace Cashier.Infrastructure.Helper.Graphic;

public class ScreenWorkArea
{
    [DllImport("user32.dll")]
    static extern IntPtr GetDC(IntPtr ptr);
    [DllImport("gdi32.dll")]
    static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

    /// <summary>
    /// GetDeviceCaps indices. HORZRES/VERTRES give the pixel size this process sees,
    /// DESKTOPHORZRES/DESKTOPVERTRES the desktop's actual pixel size, and LOGPIXELSX/Y the logical
    /// DPI.
    /// </summary>
    private const int HORZRES = 8;
    private const int VERTRES = 10;
    private const int LOGPIXELSX = 88;
    private const int LOGPIXELSY = 90;
    private const int DESKTOPVERTRES = 117;
    private const int DESKTOPHORZRES = 118;
    public static int PixelsPerXLogicalInch;
    public static int PixelsPerYLogicalInch;


    public static Size WorkingArea
    {
        get
        {
            // GetDC with a zero handle returns the DC for the whole screen.
            IntPtr hScreenDc = GetDC(IntPtr.Zero);
            var size = new Size
            {
                Width = GetDeviceCaps(hScreenDc, HORZRES),
                Height = GetDeviceCaps(hScreenDc, VERTRES)
            };
            ReleaseDC(IntPtr.Zero, hScreenDc);
            return size;
        }
    }
    /// <summary>
    /// 获取x分辨率
    /// </summary>
    public static int DpiX
    {
        get
        {
            IntPtr hScreenDc = GetDC(IntPtr.Zero);
            var dpixxx = GetDeviceCaps(hScreenDc, LOGPIXELSX);
            ReleaseDC(IntPtr.Zero, hScreenDc);
            return dpixxx;
        }
    }
    /// <summary>
    /// 获取y分辨率
    /// </summary>
    public static int DpiY
    {
        get
        {
            IntPtr hScreenDc = GetDC(IntPtr.Zero);
            var dpixxx = GetDeviceCaps(hScreenDc, LOGPIXELSY);
            ReleaseDC(IntPtr.Zero, hScreenDc);
            return dpixxx;
        }
    }

    /// <summary>
    /// Uses the given window's DC; IntPtr.Zero gives the screen DC, as in the properties.
    /// </summary>
    public static Size DESKTOP(IntPtr intPtr)
    {
        var hScreenDc = GetDC(intPtr);
        var size = new Size
        {
            Width = GetDeviceCaps(hScreenDc, DESKTOPHORZRES),
            Height = GetDeviceCaps(hScreenDc, DESKTOPVERTRES)
        };
        ReleaseDC(intPtr, hScreenDc);
        return size;
    }


    [DllImport("user32.dll")]
    static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);

    /// <summary>
    /// 获取x屏幕的缩放比
    /// </summary>
    public static float ScaleX
    {
        get
        {
            IntPtr hScreenDc = GetDC(IntPtr.Zero);
            int LogicalScreenHeight = GetDeviceCaps(hScreenDc, DESKTOPHORZRES);//获取屏幕宽度
            int PhysicalScreenHeight = GetDeviceCaps(hScreenDc, HORZRES);
            // Desktop width divided by the width this process sees. For example, 1920 / 1536 =
            // 1.25 when the process is scaled at 125%, and 1.0 when both agree.
            float screenScale = ((float)LogicalScreenHeight / (float)PhysicalScreenHeight);
            ReleaseDC(IntPtr.Zero, hScreenDc);
            return screenScale;
        }
    }
    /// <summary>
    /// 获取Y屏幕分辨率的缩放比
    /// </summary>
    public static float ScaleY
    {
        get
        {
            IntPtr hScreenDc = GetDC(IntPtr.Zero);
            int PhysicalScreenHeight = GetDeviceCaps(hScreenDc, VERTRES);
            // Same ratio vertically, e.g. 1080 / 864 = 1.25.
            float screenScale = ((float)GetDeviceCaps(hScreenDc, DESKTOPVERTRES) / (float)PhysicalScreenHeight);
            ReleaseDC(IntPtr.Zero, hScreenDc);
            return screenScale;
        }
    }
    private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

    public static Tuple<int, int> GetScreenSize()
    {
        try
        {
            // Reassigned for every monitor, so the result comes from the last one processed. A
            // later monitor without an EDID value leaves it null, giving (0, 0).
            byte[] edidData = null;
            using (var conn = new WmiLight.WmiConnection())
            {
                var monitorsWmiC = conn.CreateQuery("SELECT PNPDeviceID FROM Win32_DesktopMonitor");

                foreach (var monitorWmi in monitorsWmiC)
                {
                    string deviceID = monitorWmi.GetPropertyValue<string>("PNPDeviceID");
                    if (string.IsNullOrEmpty(deviceID))
                    {
                        _logger.Info("获取显示器 DeviceID 失败，跳过");

                        continue;
                    }

                    // The WMI PNPDeviceID is used as the key path under HKLM's Enum tree.
                    string registryPath = $@"SYSTEM\CurrentControlSet\Enum\{deviceID}\Device Parameters";

                    using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryPath))
                    {
                        if (key == null)
                        {
                            _logger.Info($"无法找到注册表路径: {registryPath}");
                            continue;
                        }

                        // A non-binary EDID value makes this cast throw, and the catch below turns
                        // that into (0, 0).
                        edidData = (byte[])key.GetValue("EDID");
                        if (edidData == null)
                        {
                            _logger.Info($"无法找到EDID值在注册表路径: {registryPath}");
                            continue;
                        }

                        // Per the EDID layout, bytes 21 and 22 hold the maximum image width and
                        // height in centimetres.
                        _logger.Info("此显示器的宽为{0}，高为{1}", edidData[21], edidData[22]);
                    }
                }
            }

            // (0, 0) means no usable EDID was found; WMI or registry failures also yield (0, 0)
            // after logging.
            return edidData != null ? Tuple.Create((int)edidData[21], (int)edidData[22]) : Tuple.Create(0, 0);
        }
        catch (Exception ex)
        {
            // 获取注册表数据时发生错误，可以在这里处理异常
            _logger.Info($"获取屏幕尺寸时发生错误: {ex.Message}");
            return Tuple.Create(0, 0);
        }
    }
}
