using System.ComponentModel;

namespace Printer.Core.Enums
{
    /// <summary>
    /// Print type handed to PrintLabel. The OLD values are the built-in label types of the legacy
    /// print (0 shelf, 1 product, 2 pre-packaged); the others are template types of an in-use template
    /// (2 shelf, 3 product, 4 pre-packaged), the same mapping ExistsIsUsingrintTemplate makes.
    /// </summary>
    public enum EnumPrintRegin
    {
        [Description("货架标签(旧)")]
        OLDSHELFLABELONE = 0,
        [Description("商品标签(旧)")]
        OLDSHELFLABEL = 1,
        [Description("预包装标签(旧)")]
        OLDPREPACKTAG = 2,
        [Description("货架标签")]
        SHELFLABELONE = 2,
        [Description("商品标签")]
        SHELFLABEL = 3,
        [Description("预包装标签")]
        PREPACKTAG = 4
    }
}
