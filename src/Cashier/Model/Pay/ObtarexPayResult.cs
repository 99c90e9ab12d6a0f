/*
 * Carries the outcome of one payment attempt: business type, success and timeout flags, error
 * text, a ushort scanner index (0 to 65535), terminal parameters, a new-version flag and an
 * education payment type.
 */
using Cashier.Common.Enums;
using Cashier.Model.Enums;
namespace Cashier.Model.Pay
{
    public class ObtarexPayResult
    {
        public EnumHmBusinessType BusinessType { get; set; }
        public bool Success { get; set; }
        public bool PayTimeOut { get; set; }
        public string ErrInfo { get; set; }
        /// <summary>
        /// 扫码枪序号
        /// </summary>
        public ushort Index { get; set; }
        public ObtarexTerminalParaResult TerminalInfo { get; set; }

        /// <summary>
        /// 是否是新终端版本
        /// </summary>
        public bool IsDevNewVer { get; set; }
        /// <summary>
        /// 教育平台支付方式
        /// </summary>
        public EduPayType EduPayType { get; set; }
    }
}
