namespace Product.Core.Interfaces.Stock;

/// <summary>
/// 挂单接口
/// </summary>
public interface IHangOrder
{
    /// <summary>
    /// 是否需要挂单 
    /// </summary>
    /// <returns></returns>
    bool NeedHangOrder();

    /// <summary>
    /// 挂单操作
    /// </summary>
    void HangOrder();
}
