namespace Scales.Main.Enums
{
    /// <summary>
    /// 下发商品页面的来源
    /// </summary>
    public enum ReqSourceType
    {
        Main,
        SelectProduct
    }
}
