/*
 * Describes printer brands with a small base class. It holds the brand enum value, a display name
 * and the name of the print method. Each brand is a subclass that fills all three fields in its
 * constructor.
 */
namespace Cashier.Common.Enums
{
    public class PrinterBrandBase
    {
        /// <summary>
        /// The property name is lowercase, so object initialisers and reflection must use "brand".
        /// </summary>
        public PrinterBrand brand { get; set; }
        /// <summary>
        /// 打印机品牌
        /// </summary>
        public string BrandName { get; set; }
        /// <summary>
        /// 打印方法名称
        /// </summary>
        public string PrintMethodName { get; set; }
    }

    public class OnePlusOne : PrinterBrandBase
    {
        public OnePlusOne()
        {
            // All three values are set here, so a new OnePlusOne is fully populated without
            // further setup.
            this.brand = PrinterBrand.OnePlusOne;
            this.BrandName = "壹佳一";
            this.PrintMethodName = "OnePlusOnePrinter";
        }
    }
}
