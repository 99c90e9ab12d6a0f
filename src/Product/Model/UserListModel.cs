/*
 * Plain data holder with a single name string and no change notification.
 */
namespace Product.Model
{
    public class UserListModel
    {
        public string name { get; set; }
    }
}
