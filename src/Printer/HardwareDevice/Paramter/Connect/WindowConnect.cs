using System.Drawing.Printing;

namespace Printer.HardwareDevice.Paramter.Connect;

/// <summary>
/// Spooler print settings. PaperSize stays null unless set, and Landscape starts false, meaning
/// portrait.
/// </summary>
public class WindowConnect : ConnectionConfiguration
{
    /// <summary>
    ///     纸张大小
    /// </summary>
    public PaperSize PaperSize { set; get; }

    /// <summary>
    ///     纸张方向
    /// </summary>
    public bool Landscape { set; get; }

    /// <summary>
    ///     文档名称
    /// </summary>
    public string DocumentName { set; get; }

    /// <summary>
    ///     打印的文件名
    /// </summary>
    public string PrintFileName { set; get; }

    /// <summary>
    /// 是否A4纸打印
    /// </summary>
    public bool IsA4Paper { set; get; }

    /// <summary>
    /// 是否DEBUG打印
    /// </summary>
    public bool DebugPrintToFile { set; get; }
}
