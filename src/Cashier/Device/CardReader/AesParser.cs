namespace Cashier.Device.CardReader;

/// <summary>
/// 十六进制文本转AES密钥和4×4状态（按行填充）
/// </summary>
public class AesParser
{
    /// <summary>
    /// 十六进制密钥转字节，如32位十六进制为16字节
    /// </summary>
    public byte[] ParseKey(string hexKey)
    {
        // Throws FormatException for odd length or non-hex characters. The length is not checked
        // against a key size.
        return Convert.FromHexString(hexKey);
    }

    /// <summary>
    /// 32位十六进制转4×4状态，第i行第j列为第 i*4+j 个字节
    /// </summary>
    public byte[,] ParseHexString(string hex)
    {
        // Needs at least 16 bytes. Extra bytes are ignored, and fewer throw
        // IndexOutOfRangeException.
        var bytes = Convert.FromHexString(hex);
        var state = new byte[4, 4];
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                state[i, j] = bytes[i * 4 + j];
            }
        }
        return state;
    }
}
