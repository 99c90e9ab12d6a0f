/*
 * Element kinds with explicit values: Text 0, BarCode 1, Image 2 and Custom 3.
 */
namespace Cashier.Model
{
    public enum ElementType
    {
        Text = 0,
        BarCode = 1,
        Image = 2,
        Custom = 3
    }
}
