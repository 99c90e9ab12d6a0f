using Newtonsoft.Json;

namespace Product.Model.Response.PackRes;

/// <summary>
///     装箱记录
/// </summary>
public class PackageRecordListResp
{
}
