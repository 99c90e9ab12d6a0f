using System.Collections.Generic;

namespace Product.Model.Response;

/// <summary>
/// 供应商列表查询结果
/// </summary>
public class SupplierListResult : ProductResBase
{
    /// <summary>
    /// 供应商列表
    /// </summary>
    public List<InvSupplierVo> SupplierList { get; set; } = new List<InvSupplierVo>();
}
