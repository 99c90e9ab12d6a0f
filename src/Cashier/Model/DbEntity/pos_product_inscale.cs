/*
 * A scale product record with an added cover image address.
 */
namespace Cashier.Model.DbEntity
{
    public class pos_product_inscale : pos_product_InBalance
    {
        public string coverImageAddress { get; set; }
    }
}
