namespace Cashier.Common.Enums;

/// <summary>
/// Each value equals the millimetre width in its name, for example 48 for Line_48_80.
/// </summary>
public enum PagerType
{
    /// <summary>
    /// 32 毫米热敏纸，每行58字符
    /// </summary>
    Line_32_58 = 32,
    /// <summary>
    /// 40 毫米热敏纸，每行 76字符
    /// </summary>
    Line_40_76 = 40,
    /// <summary>
    ///  48 毫米热敏纸，每行80字符
    /// </summary>
    Line_48_80 = 48,
}
