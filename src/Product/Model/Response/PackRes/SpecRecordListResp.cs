using Newtonsoft.Json;

namespace Product.Model.Response.PackRes;

/// <summary>
///     多规格记录
/// </summary>
public class SpecRecordListResp
{
}
