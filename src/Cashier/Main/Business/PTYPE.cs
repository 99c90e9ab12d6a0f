namespace Cashier.Main.Business;

/// <summary>
/// 促销计算中商品行的类型标签（按名称传给促销引擎）
/// </summary>
public enum PTYPE
{
    细码价,
    服务,
    称重,
    计件,
    计重,
}
