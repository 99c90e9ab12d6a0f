namespace Cashier.UIPro.Controls
{
    /// <summary>
    /// 按键类型
    /// </summary>
    public enum KeyType
    {
        Normal,
        LowerLetter,
        UpperLetter,
        Number,
        Symbol,
        ConfirmKey,
        Backspace,
        ToUpper,
        ToLower,
        CnEn,
        NumberSymbol,
        ToFoldUp,
        ToSymbol,
        Return,
        ToAbc,
        ToNumber
    }
}
