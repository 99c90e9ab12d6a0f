namespace Cashier.Model.Enums;
/// <summary>
/// 读卡器品牌
/// </summary>
public enum CardReadBrandEnum
{
    /// <summary>
    /// None is 0, the value when no reader brand is set.
    /// </summary>
    None,

    明华_U010,

    索利克_302HU
}
