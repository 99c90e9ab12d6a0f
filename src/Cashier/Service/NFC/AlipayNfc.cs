/*
 * Request body for the NFC cashier; @params is C#'s escape for the keyword, so the property is
 * named params.
 */
namespace Cashier.Service.NFC
{
    /// <summary>
    /// 阿里NFC收银台服务请求；params为AlipayNfc_Amount的json
    /// </summary>
    public class AlipayNfc
    {
        public string @params { get; set; }

        public string page { get; set; }

        public string bpaasExecutor { get; set; }

        public int __bpaas_ipc_timeout__ { get; set; }

        public string operateType { get; set; }
    }
}
