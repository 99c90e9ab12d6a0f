using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     删除装箱记录请求
/// </summary>
public class DeleteContractReq
{
}
