namespace ServiceMark.Main.Enums
{
    /// <summary>
    /// 购买服务的开通方式
    /// </summary>
    public enum OperaTypeEnums
    {
        /// <summary>
        /// 扫码支付
        /// </summary>
        Pay,
        /// <summary>
        /// 激活码
        /// </summary>
        ActiveCode
    }
}
