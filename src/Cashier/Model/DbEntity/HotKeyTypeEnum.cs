namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 快捷键业务类型（pos_hotkey_new.businessType）。1 前台收银、2 业务功能的行由设置页按数字区分
    /// </summary>
    public enum HotKeyTypeEnum
    {
        /// <summary>
        /// 自定义支付方式：funcName 存支付方式的 PmSign
        /// </summary>
        自定义支付方式 = 199
    }
}
