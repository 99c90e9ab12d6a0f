using System.ComponentModel;

namespace Printer.Core.Enums
{
    /// <summary>
    /// 标签模板类型: the TemplateType of ls_template_print that the template lookups and
    /// LabelPrintingChangeEvent take (2 货架, 3 商品, 4 预包装, as LabelTemplateView reads them).
    /// </summary>
    public enum EnumModuleTile
    {
        [Description("货架标签")]
        Shelf = 2,
        [Description("商品标签")]
        Product = 3,
        [Description("预包装标签")]
        PrePacket = 4
    }
}
