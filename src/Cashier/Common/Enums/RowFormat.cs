namespace Cashier.Common.Enums;

/// <summary>
/// 小票格式打印行类型
/// </summary>
public enum RowFormat
{
    /// <summary>
    /// 默认未初始化
    /// </summary>
    None = 0,
    /// <summary>
    /// 行
    /// </summary>
    Line,
    /// <summary>
    /// 列
    /// </summary>
    Column,
    /// <summary>
    /// 表格
    /// </summary>
    Grid,
    /// <summary>
    /// 条码
    /// </summary>
    Barcode,
    /// <summary>
    /// 二维码
    /// </summary>
    QRCode,
    /// <summary>
    /// 图片
    /// </summary>
    Bitmap
}
