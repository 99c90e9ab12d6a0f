namespace Cashier.Common.Model;

/// <summary>
/// 异常单明细（表 pos_abnormal_detail）
/// </summary>
public class PosOrderAbnormalDetail
{
    /// <summary>
    /// 主键，插入前由调用方赋值
    /// </summary>
    public long id { get; set; }
}
