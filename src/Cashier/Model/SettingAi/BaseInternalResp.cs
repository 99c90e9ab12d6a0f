/*
 * Reply extending AiReqBase with a raw data string and a typed AiCodeObject; nothing here fills
 * DataObject from data.
 */
namespace Cashier.Model.SettingAi;

public class BaseInternalResp : AiReqBase
{
    public string data { get; set; }

    public AiCodeObject DataObject { get; set; }
}

public class AiCodeObject
{
    public int isBind { get; set; }
    public string activationCode { get; set; }
    public string softVersion { get; set; }
    public string residualQuantity { get; set; }
}
