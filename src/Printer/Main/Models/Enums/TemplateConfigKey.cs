namespace Printer.Main.Models.Enums;

public enum TemplateConfigKey
{
    TemplateName,//模板名
    Size,//标签尺寸
    TemplateStyle,//模板方向  横板  堅板
    FontSize,//字号
    FontWeight,//加粗 细

    /// <summary>
    /// Unknown follows the five keys, so its implicit value is 5.
    /// </summary>
    Unknown
}
