namespace Printer.Template.Enums;

/// <summary>
/// Left is 0, so an unset alignment defaults to left.
/// </summary>
public enum AlignStyle
{
    /// <summary>
    /// 左对齐
    /// </summary>
    Left,
    /// <summary>
    /// 居中对齐
    /// </summary>
    Center,
    /// <summary>
    /// 右对齐
    /// </summary>
    Right
}
