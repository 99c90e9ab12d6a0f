/*
 * Three widths numbered from 1, so Width80mm is 2 and Width76mm is 3.
 */
namespace Printer.Model.Enums
{
    /// <summary>
    /// 打印宽度
    /// </summary>
    public enum PaperWidth
    {
        Width58mm=1,
        Width80mm,
        Width76mm,
    }
}
