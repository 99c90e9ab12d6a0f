namespace Product.Model.Response;

/// <summary>
///   收银端库存预警与即将过期
/// </summary>
public class InvAlarmWarningVoResultModel
{
    /// <summary>
    ///   库存预警数量
    /// </summary>
    public int inventoryWarningCount;

    /// <summary>
    ///   即将过期品数量
    /// </summary>
    public int shelfLifeWarningCount;
}
