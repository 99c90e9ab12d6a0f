/*
 * Five members numbered 1 to 5, so a zero value matches none of them.
 */
namespace Printer.Model.Enums
{
    /// <summary>
    /// 连接方式
    /// </summary>
    public enum ConnetType
    {
        U=1,
        Com=2,
        LPT=3,
        Built=4,
        Generic=5

    }
}
