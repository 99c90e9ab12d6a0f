/*
 * A PayTypeModel subtype for group buys that adds no members of its own.
 */
namespace Cashier.Model.Pay
{
    public class GroupBuyPayTypeModel : PayTypeModel
    {
        public GroupBuyPayTypeModel() : base()
        {
            
        }
    }
}
