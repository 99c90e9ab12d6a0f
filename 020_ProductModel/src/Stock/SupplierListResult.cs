using Newtonsoft.Json;
using Product.Model.Response;

namespace Product.Model.Stock;

/// <summary>
///     供应商列表结果
/// </summary>
public class SupplierListResult : ProductResBase
{
    [JsonIgnore]
    public List<InvSupplierVo> SupplierList { get; set; }
}
