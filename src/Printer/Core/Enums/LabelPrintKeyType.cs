/*
 * Lists the label fields a template can refer to, from store and product data through prices and
 * dates, ending with Unknown.
 */
namespace Printer.Core.Enums
{
    public enum LabelPrintKeyType
    {
        storeName,
        pname,
        PBarCode,
        barCode,
        ownCoding,
        unit,
        spec,
        categoryName,
        brandName,
        supplierCode,
        supplierName,
        place,
        purchaseSpec,
        price,
        vipPrice,
        specialPrice,
        specialTime,
        launchDate,
        produceDate,
        lifeDate,
        packageDate,
        amt,
        actual,
        /// <summary>
        /// Members have no explicit values, so storeName is 0 and Unknown is 23; inserting a member
        /// earlier shifts every later value.
        /// </summary>
        Unknown
    }
}
