/*
 * An extension form of string.IsNullOrEmpty, so it can be called on a null string reference.
 */
namespace Cashier.UIPro.Utils
{
    public static class ObjectConvetHelper
    {
        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }
    }
}
