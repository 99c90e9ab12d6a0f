namespace Printer.Model.Enums;

/// <summary>
/// 添加打印机界面枚举
/// </summary>
public enum AddPrinterPage
{
    /// <summary>
    /// 无
    /// </summary>
    None,
    /// <summary>
    /// 搜索界面
    /// </summary>
    Searching,
    /// <summary>
    /// 手动添加界面
    /// </summary>
    Hand,
}
