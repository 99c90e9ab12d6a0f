namespace TKeyboard.Main.Enum
{
    /// <summary>
    /// 键盘弹出的位置
    /// </summary>
    public enum KeyboardPosition
    {
        /// <summary>
        /// 底部居中
        /// </summary>
        CenterBottom,
    }
}
