namespace Cashier.Main.Business.Sync
{
    /// <summary>
    /// 旧版顶尖条码秤的促销设置
    /// </summary>
    public class BarcodeProducePromotionSetting
    {
    }
}
