/*
 * encrypt and decrypt are the same XOR, so each one undoes the other: 5 ^ 3 = 6 and 6 ^ 3 = 5.
 */
namespace Cashier.Infrastructure.Security
{
    /// <summary>
    /// 整数异或加解密：同一个key加密后再解密得到原值
    /// </summary>
    public static class XorEncryptor
    {
        public static int encrypt(int value, int key)
        {
            return value ^ key;
        }

        public static int decrypt(int value, int key)
        {
            return value ^ key;
        }
    }
}
