namespace TKeyboard.Main.Enum
{
    /// <summary>
    /// 软键盘布局
    /// </summary>
    public enum KeyboardType
    {
        /// <summary>
        /// 小写字母
        /// </summary>
        LowerLetter,
        /// <summary>
        /// 大写字母
        /// </summary>
        UpperLetter,
        /// <summary>
        /// 数字
        /// </summary>
        Number,
        /// <summary>
        /// 符号
        /// </summary>
        Symbol
    }
}
