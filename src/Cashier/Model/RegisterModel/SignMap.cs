/*
 * Declares an empty class with no fields or methods, so instances carry no data.
 */
namespace Cashier.Model.RegisterModel
{
    public class SignMap
    {
    }
}
