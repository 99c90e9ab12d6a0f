using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     删除装箱记录请求
/// </summary>
public class DeleteContractReq
{
    /// <summary>
    ///     装箱记录id
    /// </summary>
    [JsonProperty("contractList")]
    public List<string> ContractList { get; set; }
}
