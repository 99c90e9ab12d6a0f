namespace Printer.Template.Enums
{
    /// <summary>
    /// 字号值（0普通，1加高加粗，2倍宽倍高加粗）
    /// </summary>
    public static class FontSizeStyle
    {
        public const int Large2 = 2;
    }
}
