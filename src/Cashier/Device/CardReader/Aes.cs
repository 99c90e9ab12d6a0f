namespace Cashier.Device.CardReader;

/// <summary>
/// AES（FIPS-197）分组运算。Cipher/InvCipher 返回每一轮后的状态，下标 Nr 为最终结果
/// </summary>
public static class Aes
{
    /// <summary>
    /// InvSbox is derived from Sbox, and static fields initialize in textual order, so this line
    /// must stay first.
    /// </summary>
    private static readonly byte[] Sbox = BuildSbox();
    private static readonly byte[] InvSbox = BuildInvSbox();

    /// <summary>
    /// 密钥扩展，返回 4*(Nr+1) 个字（每字4字节）
    /// </summary>
    public static byte[,] ExpandKey(byte[] key, int Nk)
    {
        // Nk is the key length in 32-bit words. Nk of 4, 6 or 8 gives 10, 12 or 14 rounds. key
        // must hold at least 4*Nk bytes.
        int Nr = Nk + 6;
        var w = new byte[4 * (Nr + 1), 4];
        for (int i = 0; i < Nk; i++)
            for (int j = 0; j < 4; j++)
                w[i, j] = key[4 * i + j];
        byte rcon = 1;
        var temp = new byte[4];
        for (int i = Nk; i < 4 * (Nr + 1); i++)
        {
            for (int j = 0; j < 4; j++) temp[j] = w[i - 1, j];
            // Every Nk-th word is rotated left one byte, substituted, and has rcon XORed into its
            // first byte. rcon doubles in GF(2^8): 1, 2, 4, ..., 0x80, then 0x1B.
            if (i % Nk == 0)
            {
                var t = temp[0];
                temp[0] = (byte)(Sbox[temp[1]] ^ rcon);
                temp[1] = Sbox[temp[2]];
                temp[2] = Sbox[temp[3]];
                temp[3] = Sbox[t];
                rcon = Xtime(rcon);
            }
            else if (Nk > 6 && i % Nk == 4)
            {
                for (int j = 0; j < 4; j++) temp[j] = Sbox[temp[j]];
            }
            for (int j = 0; j < 4; j++) w[i, j] = (byte)(w[i - Nk, j] ^ temp[j]);
        }
        return w;
    }

    /// <summary>
    /// input is a 4x4 state indexed [row, column] and is never modified. w must come from ExpandKey
    /// for the same Nr.
    /// </summary>
    public static byte[][,] Cipher(byte[,] input, byte[,] w, int Nr)
    {
        var states = new byte[Nr + 1][,];
        states[0] = (byte[,])input.Clone();
        var s = (byte[,])input.Clone();
        AddRoundKey(s, w, 0);
        for (int round = 1; round <= Nr; round++)
        {
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    s[r, c] = Sbox[s[r, c]];
            ShiftRows(s, false);
            // The final round skips MixColumns, as the standard requires.
            if (round < Nr) MixColumns(s, false);
            AddRoundKey(s, w, round);
            states[round] = (byte[,])s.Clone();
        }
        return states;
    }

    public static byte[][,] InvCipher(byte[,] input, byte[,] w, int Nr)
    {
        var states = new byte[Nr + 1][,];
        states[0] = (byte[,])input.Clone();
        var s = (byte[,])input.Clone();
        AddRoundKey(s, w, Nr);
        // Round keys are applied from Nr down to 0, while step counts up, so states[Nr] holds the
        // plaintext.
        for (int round = Nr - 1, step = 1; round >= 0; round--, step++)
        {
            ShiftRows(s, true);
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    s[r, c] = InvSbox[s[r, c]];
            AddRoundKey(s, w, round);
            // Here the inverse MixColumns follows AddRoundKey, undoing the forward order. Round
            // key 0 is therefore never mixed.
            if (round > 0) MixColumns(s, true);
            states[step] = (byte[,])s.Clone();
        }
        return states;
    }

    private static void AddRoundKey(byte[,] s, byte[,] w, int round)
    {
        for (int r = 0; r < 4; r++)
            for (int c = 0; c < 4; c++)
                s[r, c] ^= w[round * 4 + c, r];
    }

    private static void ShiftRows(byte[,] s, bool inverse)
    {
        var row = new byte[4];
        for (int r = 1; r < 4; r++)
        {
            // Row r rotates left by r places; the inverse rotates right by r. Row 0 never moves.
            for (int c = 0; c < 4; c++) row[c] = s[r, inverse ? (c - r + 4) % 4 : (c + r) % 4];
            for (int c = 0; c < 4; c++) s[r, c] = row[c];
        }
    }

    private static void MixColumns(byte[,] s, bool inverse)
    {
        for (int c = 0; c < 4; c++)
        {
            byte a0 = s[0, c], a1 = s[1, c], a2 = s[2, c], a3 = s[3, c];
            if (inverse)
            {
                s[0, c] = (byte)(Mul(a0, 14) ^ Mul(a1, 11) ^ Mul(a2, 13) ^ Mul(a3, 9));
                s[1, c] = (byte)(Mul(a0, 9) ^ Mul(a1, 14) ^ Mul(a2, 11) ^ Mul(a3, 13));
                s[2, c] = (byte)(Mul(a0, 13) ^ Mul(a1, 9) ^ Mul(a2, 14) ^ Mul(a3, 11));
                s[3, c] = (byte)(Mul(a0, 11) ^ Mul(a1, 13) ^ Mul(a2, 9) ^ Mul(a3, 14));
            }
            else
            {
                s[0, c] = (byte)(Mul(a0, 2) ^ Mul(a1, 3) ^ a2 ^ a3);
                s[1, c] = (byte)(a0 ^ Mul(a1, 2) ^ Mul(a2, 3) ^ a3);
                s[2, c] = (byte)(a0 ^ a1 ^ Mul(a2, 2) ^ Mul(a3, 3));
                s[3, c] = (byte)(Mul(a0, 3) ^ a1 ^ a2 ^ Mul(a3, 2));
            }
        }
    }

    /// <summary>
    /// Multiplies by x in GF(2^8), and 0x1B folds back the bit shifted out. Example: 0x80 becomes
    /// 0x1B.
    /// </summary>
    private static byte Xtime(byte b) => (byte)((b << 1) ^ ((b & 0x80) != 0 ? 0x1B : 0));

    private static byte Mul(byte a, int b)
    {
        byte result = 0;
        // Shift-and-add multiply. Here b is always a small constant, at most 14.
        for (; b > 0; b >>= 1, a = Xtime(a))
            if ((b & 1) != 0) result ^= a;
        return result;
    }

    private static byte[] BuildSbox()
    {
        var sbox = new byte[256];
        byte p = 1, q = 1;
        do
        {
            // Each pass multiplies p by 3 and divides q by 3, so q stays the inverse of p. The
            // loop visits all 255 non-zero values once.
            p = (byte)(p ^ (p << 1) ^ ((p & 0x80) != 0 ? 0x1B : 0));
            q ^= (byte)(q << 1);
            q ^= (byte)(q << 2);
            q ^= (byte)(q << 4);
            if ((q & 0x80) != 0) q ^= 0x09;
            int x = q ^ Rotl(q, 1) ^ Rotl(q, 2) ^ Rotl(q, 3) ^ Rotl(q, 4);
            sbox[p] = (byte)(x ^ 0x63);
        } while (p != 1);
        // Zero has no inverse and is set on its own.
        sbox[0] = 0x63;
        return sbox;
    }

    private static byte[] BuildInvSbox()
    {
        var inv = new byte[256];
        for (int i = 0; i < 256; i++) inv[Sbox[i]] = (byte)i;
        return inv;
    }

    /// <summary>
    /// The byte cast drops bits shifted past the eighth.
    /// </summary>
    private static int Rotl(byte x, int shift) => (byte)((x << shift) | (x >> (8 - shift)));
}
