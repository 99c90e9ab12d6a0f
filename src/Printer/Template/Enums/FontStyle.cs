namespace Printer.Template.Enums
{
    /// <summary>
    /// NomalFont is 0, the default; Bold is 4, after the three width and height variants.
    /// </summary>
    public enum FontStyle
    {
        /// <summary>
        /// 正常
        /// </summary>
        NomalFont,
        /// <summary>
        /// 宽字节
        /// </summary>
        WidthBold,
        /// <summary>
        /// 高字节
        /// </summary>
        HeightBold,
        /// <summary>
        /// 宽高字节
        /// </summary>
        W_H_Bold,
        /// <summary>
        /// 加粗
        /// </summary>
        Bold

    }
}
