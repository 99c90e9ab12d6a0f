namespace Cashier.Common.Enums
{
    /// <summary>
    /// 设备激活方式，取值同 Global.ActivationStatus（激活消息的 activationMassage）
    /// </summary>
    public enum ActivationType
    {
        /// <summary>
        /// 激活，无到期时间
        /// </summary>
        Activ1 = 1,
        /// <summary>
        /// 激活，到 DeviceExpireDate 为止
        /// </summary>
        Activ2 = 2
    }
}
