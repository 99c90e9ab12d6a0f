using System.ComponentModel;

namespace Printer.Core.Enums
{
    /// <summary>
    /// Label template type: the TemplateType of ls_template_print that the template lookups and
    /// LabelPrintingChangeEvent take (2 shelf, 3 product, 4 pre-packaged, as LabelTemplateView reads them).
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
