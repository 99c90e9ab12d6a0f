namespace Cashier.Main.Business.Sync
{
    /// <summary>
    /// 旧版顶尖条码秤的会员设置
    /// </summary>
    public class BarcodeMemberSetting
    {
    }
}
