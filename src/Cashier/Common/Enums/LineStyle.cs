namespace Cashier.Common.Enums;

/// <summary>
/// Values are explicit, so reordering members never changes a stored value.
/// </summary>
public enum LineStyle
{
    None = 0,
    MiddleLine = 1, //中划线
    DoubleLine = 2,  //双划线
    StarLine = 3, //星号线
    WellLine = 4,  //井号线
    PlusLine = 5, //加号线
    UnderLine = 6, //下划线
    ThreeLine,
}
