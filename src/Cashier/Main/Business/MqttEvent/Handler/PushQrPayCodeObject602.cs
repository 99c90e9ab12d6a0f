namespace Cashier.Main.Business.MqttEvent.Handler
{
    /// <summary>
    /// 602 推送付款码
    /// </summary>
    public class PushQrPayCodeObject602
    {
        /// <summary>
        /// 付款码
        /// </summary>
        public string qrCode { get; set; }
    }
}
