using System.Collections.Generic;

namespace Cashier.Common.Model;

/// <summary>
/// 异常单（表 pos_order_abnormal）
/// </summary>
public class PosOrderAbnormal
{
    /// <summary>
    /// 主键，插入前由调用方赋值
    /// </summary>
    public long id { get; set; }

    /// <summary>
    /// 操作明细，不是表字段
    /// </summary>
    public List<PosOrderAbnormalDetail> operateDetailList { get; set; }
}
