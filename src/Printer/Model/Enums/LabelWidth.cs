/*
 * Nine members numbered 0 to 8 by position, so reordering them changes each member's integer
 * value.
 */
namespace Printer.Model.Enums
{
    /// <summary>
    /// 打印宽度
    /// </summary>
    public enum LabelWidth
    {
        Paper40_30,
        Paper50_30, 
        Paper50_40,
        Paper40_50,
        Paper40_60,
        Paper30_50,
        Paper40_40,
        Paper60_40,
        Paper30_40

    }
}
