/*
 * Drives a Mifare card reader through the Mwrf32 native calls: Init yields a handle that the
 * reader methods take, Card detects a card and returns its serial number, ReadBlock reads and
 * decrypts one block, and Halt and Exit end the session. InitEmptyCard formats a card sector by
 * sector: it authenticates with the factory key, writes a plain status block and AES-encrypted
 * card-number blocks, then replaces the sector keys. Encryption and decryption both rebuild the
 * key schedule from PASSWD on every call and copy the 4x4 result state out row by row into 16
 * bytes.
 */
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Helper;
using System.Text;

namespace Cashier.Device.CardReader;

public class MifareCardUtils
{
    /// <summary>
    /// Key text parsed by AesParser.ParseKey for every cipher call; Nk is its length divided by 8,
    /// so 32 characters give Nk = 4 and Nr = 10.
    /// </summary>
    public const string PASSWD = "REPLACE_WITH_32_HEX_CHAR_AES_KEY";

    /// <summary>
    /// The code IsSuccess compares against; IsFailed is its negation.
    /// </summary>
    public const int Success = 0;

    public static int Init(short port, int baud)
    {
        return Mwrf32_Init(port, baud);
    }
    /// <summary>
    /// 读卡器状态
    /// </summary>
    /// <param name="handle">rf_init返回值</param>
    /// <returns></returns>
    public static int Status(int handle)
    {
        return Mwrf32_Status(handle);
    }
    /// <summary>
    /// 响 指定时间
    /// </summary>
    /// <param name="handle">rf_init返回值</param>
    /// <param name="msec">响声时间，以ms为单位</param>
    public static void Beep(int handle, int msec)
    {
        Mwrf32_Beep(handle, msec);
    }

    /// <summary>
    /// 读卡
    /// </summary>
    /// <param name="handle">函数rf_init返回值</param>
    /// <returns></returns>
    public static Tuple<bool, long/*snr:卡片序列号*/> Card(int handle)
    {
        return Mwrf32_Card(handle);
    }
    /// <summary>
    /// 验证密码,读指定块数据
    /// </summary>
    /// <param name="handle">rf_init返回值</param>
    /// <param name="sector">扇区</param>
    /// <param name="block">块</param>
    /// <returns></returns>
    public static Tuple<bool, string> ReadBlock(int handle, int sector, int block)
    {
        return Mwrf32_Read(handle, sector, block);
    }
    /// <summary>
    /// 中止
    /// </summary>
    /// <param name="handle">rf_init返回值</param>
    /// <returns></returns>
    public static int Halt(int handle)
    {
        return Mwrf32_Halt(handle);
    }
    /// <summary>
    /// 关闭读卡器
    /// </summary>
    /// <param name="handle">rf_init返回值</param>
    /// <returns></returns>
    public static int Exit(int handle)
    {
        return Mwrf32_Exit(handle);
    }

    /// <summary>
    /// Returns (false, 0) if no card is found at the start. Otherwise it formats all 16 sectors and
    /// returns the result of a second card detection. Any failed authentication, write, read-back
    /// or key change throws ServiceException partway through, after earlier sectors have already
    /// been processed.
    /// </summary>
    public static Tuple<bool, long> InitEmptyCard(int handle, string rawCardNo, string tenantCode, byte[] card_key_a, byte[] card_key_b)
    {
        Tuple<bool, long> cc = Mwrf32_Card(handle);
        if (cc.Item1)
        {
            // Same six 0xFF bytes as Mwrf32.FactoryKeyA; each sector is authenticated with it as
            // key A before any block of that sector is written.
            byte[] temp_key = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

            for (int sector = 0; sector < 16; sector++)
            {
                Mwrf32.rf_load_key(handle, Mwrf32.UseKeyA, sector, temp_key);
                int ret_int = Mwrf32.rf_authentication(handle, Mwrf32.UseKeyA, sector);  //验证出厂默认的密码

                // A non-zero result ends the whole loop with an exception, and sectors from
                // earlier iterations stay as those iterations left them.
                if (ret_int != 0)
                {
                    throw new Cashier.Infrastructure.ExceptionHandling.ServiceException("芯片访问密码验证失败，无法操作");
                }

                // addr covers all four blocks, but rf_write only runs for sector 0 block 1 and
                // sector 1 blocks 0 and 1; block 3 of each sector is never passed to rf_write.
                for (int addr = 0; addr < 4; addr++)
                {
                    if (sector == 0 && addr == 1)
                    {
                        // Block 1 is stored unencrypted: bytes 0-3 are 01 00 00 00 and bytes 4-15
                        // hold the 12-character tenant-and-date code.
                        byte[] card_status = new byte[16];
                        card_status[0] = 0x01;
                        card_status[1] = 0x00;
                        card_status[2] = 0x00;
                        card_status[3] = 0x00;
                        // PadLeft never truncates, so a tenant code longer than 8 characters
                        // yields more than 12 bytes and Array.Copy throws. Example: tenant "123"
                        // becomes "00000123", and four MMdd digits follow, giving 12 digits that
                        // fill bytes 4-15 exactly.
                        tenantCode = tenantCode.PadLeft(8, '0');
                        string doubleDates = DateTime.Now.ToString("MMdd");
                        string doubleCode = tenantCode + doubleDates;//组合新的卡号，0开头需补足八位，0-7位为租户号，8-11位为卡开卡日期（月日）
                        Array.Copy(Encoding.Default.GetBytes(doubleCode), 0, card_status, 4, doubleCode.Length);
                        WriteBlockVerified(handle, sector * 4 + addr, card_status);

                    }

                    // Sector 1 holds the card number as 32 zero-padded bytes, split across blocks
                    // 0 and 1, and each 16-byte half is encrypted separately.
                    if (sector == 1) //第一扇区直接写
                    {
                        // rawCardNo.Length bytes are copied, so a number longer than 32 characters
                        // makes Array.Copy throw. For example, "12345" fills bytes 0-4 and leaves
                        // bytes 5-31 zero, so block 1 encrypts 16 zero bytes.
                        byte[] card_no = Enumerable.Repeat<byte>(0, 32).ToArray();
                        Array.Copy(Encoding.Default.GetBytes(rawCardNo), 0, card_no, 0, rawCardNo.Length);
                        if (addr == 0)
                        {
                            int startIndex = 0;
                            byte[] card_toSend = EncryptOneBlock(card_no, startIndex);
                            WriteBlockVerified(handle, sector * 4 + addr, card_toSend);
                        }

                        if (addr == 1)
                        {
                            // Encrypts bytes 16-31 exactly as EncryptOneBlock(card_no, 16) would.
                            byte[] tenantCode_add16 = Enumerable.Repeat<byte>(0, 16).ToArray();
                            Array.Copy(card_no, 16, tenantCode_add16, 0, 16);

                            AesParser aesParser = new AesParser();
                            var key = aesParser.ParseKey(PASSWD);
                            var Nk = PASSWD.Length / 8;
                            var Nr = Nk + 6;   // Nk = 4 for 128; 6 for 192; 8 for 256 bit
                            var W = Aes.ExpandKey(key, Nk);
                            // Index [Nr] selects the state after the last round, which is then
                            // copied out as enRst[f * 4 + n].
                            var statem0 = Aes.Cipher(aesParser.ParseHexString(ByteArrayToHexString(tenantCode_add16)), W, Nr)[Nr];

                            byte[] enRst = new byte[16];
                            for (int f = 0; f < 4; f++)
                            {
                                for (int n = 0; n < 4; n++)
                                {
                                    enRst[f * 4 + n] = statem0[f, n];
                                }
                            }

                            WriteBlockVerified(handle, sector * 4 + addr, enRst);
                        }
                    }
                }

                // Runs once per sector, after that sector's data writes. It passes the caller's
                // key A and key B with B0-B2 = 0, B3 = 1 and Bk = 0.
                if (Mwrf32.rf_changeb3(handle, sector, card_key_a, 0, 0, 0, 1, 0, card_key_b) != 0)
                {
                    throw new Cashier.Infrastructure.ExceptionHandling.ServiceException("芯片密码修改失败，无法操作");
                }
            }
        }
        else
        {
            return new Tuple<bool, long>(false, 0);
        }

        // Detects the card again so the caller gets its serial number; Item1 is false if the card
        // is no longer found.
        return Mwrf32_Card(handle);
    }

    /// <summary>
    /// Writes one block, reads it back and compares; throws if the write fails or the block read
    /// back differs.
    /// </summary>
    private static void WriteBlockVerified(int handle, int blockNr, byte[] data)
    {
        if (Mwrf32.rf_write(handle, blockNr, data) != 0)
        {
            throw new Cashier.Infrastructure.ExceptionHandling.ServiceException("芯片写入失败，无法操作");
        }

        byte[] readBack = new byte[16];
        // A read failure short-circuits before the compare. data must be exactly 16 bytes, because
        // SequenceEqual also compares lengths and every caller passes a 16-byte block.
        if (Mwrf32.rf_read(handle, blockNr, readBack) != 0 || !readBack.SequenceEqual(data))
        {
            throw new Cashier.Infrastructure.ExceptionHandling.ServiceException("芯片写入校验失败，无法操作");
        }
    }

    /// <summary>
    /// Throws if fewer than 16 bytes remain after startIndex. The block round-trips through
    /// ByteArrayToHexString and AesParser.ParseHexString before Aes.Cipher, and the key schedule is
    /// rebuilt from PASSWD on each call.
    /// </summary>
    public static byte[] EncryptOneBlock(byte[] data, int startIndex)
    {
        var tenantCode_add16 = Enumerable.Repeat<byte>(0, 16).ToArray();
        Array.Copy(data, startIndex, tenantCode_add16, 0, 16);

        AesParser aesParser = new AesParser();
        var key = aesParser.ParseKey(PASSWD);
        var Nk = PASSWD.Length / 8;
        var Nr = Nk + 6;   // Nk = 4 for 128; 6 for 192; 8 for 256 bit
        var W = Aes.ExpandKey(key, Nk);
        var statem0 = Aes.Cipher(aesParser.ParseHexString(ByteArrayToHexString(tenantCode_add16)), W, Nr)[Nr];

        byte[] enRst = new byte[16];
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                enRst[i * 4 + j] = statem0[i, j];
            }
        }
        return enRst;
    }
    /// <summary>
    /// 初始化读卡器
    /// </summary>
    /// <param name="port"></param>
    /// <param name="baud"></param>
    /// <returns>返回代表读卡器的句柄,-1为失败</returns>
    private static int Mwrf32_Init(short port, int baud)
    {
        return Mwrf32.rf_init(port, baud);
    }
    /// <summary>
    /// 读卡器状态
    /// </summary>
    /// <param name="handle">rf_init返回值</param>
    /// <returns></returns>
    private static int Mwrf32_Status(int handle)
    {
        //读取读卡器的程序版本号和日期
        byte[] state = new byte[30];
        // Only the driver's return code is passed back; the 30 status bytes are discarded, and
        // GetVersion is the method that decodes them.
        return Mwrf32.rf_get_status(handle, state);
    }
    /// <summary>
    /// 获取读卡器程序版本号
    /// </summary>
    /// <param name="handle"></param>
    /// <returns></returns>
    public static string GetVersion(int handle)
    {
        byte[] state = new byte[30];
        // The return code is ignored, and all 30 bytes are decoded, so unused trailing zero bytes
        // come back as '\0' characters.
        Mwrf32.rf_get_status(handle, state);

        return Encoding.Default.GetString(state);
    }
    /// <summary>
    /// 响 指定时间
    /// </summary>
    /// <param name="handle">rf_init返回值</param>
    /// <param name="msec">响声时间，以ms为单位</param>
    private static void Mwrf32_Beep(int handle, int msec)
    {
        Mwrf32.rf_beep(handle, msec);
    }
    /// <summary>
    /// 读卡
    /// </summary>
    /// <param name="handle">函数rf_init返回值</param>
    /// <returns></returns>
    private static Tuple<bool, long/*snr:卡片序列号*/> Mwrf32_Card(int handle)
    {
        long snr = 0;
        // Mode 0 is Mwrf32.ModeIdle. On failure Item2 carries whatever snr holds after the call,
        // so callers check Item1 first.
        if (Mwrf32.rf_card(handle, 0, ref snr) == 0)
        {
            return new Tuple<bool, long>(true, snr);
        }
        else
        {
            return new Tuple<bool, long>(false, snr);
        }
    }
    /// <summary>
    /// 验证密码,读指定块数据
    /// </summary>
    /// <param name="handle">rf_init返回值</param>
    /// <param name="sector">扇区</param>
    /// <param name="block">块</param>
    /// <returns></returns>
    private static Tuple<bool, string> Mwrf32_Read(int handle, int sector, int block)
    {
        byte[] read_data = new byte[16];
        // Four blocks per sector, so sector 1 block 1 is address 5. No key is loaded or
        // authenticated in this method.
        int address = sector * 4 + block;
        if (Mwrf32.rf_read(handle, address, read_data) == 0)
        {
            //Mifare块解密
            AesParser aesParser = new AesParser();
            var key = aesParser.ParseKey(MifareCardUtils.PASSWD);
            var Nk = PASSWD.Length / 8;
            var Nr = Nk + 6;   // Nk = 4 for 128; 6 for 192; 8 for 256 bit
            var W = Aes.ExpandKey(key, Nk);
            // Uses Aes.InvCipher with the same key setup as EncryptOneBlock, and [Nr] again picks
            // the final state.
            var statem0 = Aes.InvCipher(aesParser.ParseHexString(ByteArrayToHexString(read_data)), W, Nr)[Nr];

            byte[] enRst = new byte[16];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    enRst[i * 4 + j] = statem0[i, j];
                }
            }

            // ASCIIEncoding turns bytes above 0x7F into '?', and zero padding stays in the string
            // as '\0' characters.
            return new Tuple<bool, string>(true/*方法执行结果*/, (new string(new ASCIIEncoding().GetChars(enRst))));
        }
        else
        {
            // When Item1 is false, Item2 is an error message rather than block data.
            return new Tuple<bool, string>(false/*方法执行结果*/, "读取卡数据失败!");
        }
    }
    /// <summary>
    /// 中止
    /// </summary>
    /// <param name="handle">rf_init返回值</param>
    /// <returns></returns>
    private static int Mwrf32_Halt(int handle)
    {
        return Mwrf32.rf_halt(handle);
    }
    /// <summary>
    /// 关闭读卡器
    /// </summary>
    /// <param name="handle">rf_init返回值</param>
    /// <returns></returns>
    private static int Mwrf32_Exit(int handle)
    {
        return Mwrf32.rf_exit(handle);
    }

    #region private function
    /// <summary>
    /// Two uppercase hex digits per byte, so {0x0A, 0xFF} gives "0AFF"; the capacity of three
    /// characters per byte is only a size hint.
    /// </summary>
    private static string ByteArrayToHexString(byte[] data)
    {
        StringBuilder sb = new StringBuilder(data.Length * 3);
        foreach (byte b in data)
            //Convert the number to base16 and pad with 0 to length of 2.                  
            sb.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
        return sb.ToString().ToUpper();
    }

    private static byte[] HexStringToByteArray(string s)
    {
        // Spaces are stripped first, so "0A FF" gives {0x0A, 0xFF}; an odd digit count makes the
        // last Substring throw.
        s = s.Replace(" ", "");
        byte[] buffer = new byte[s.Length / 2];
        for (int i = 0; i < s.Length; i += 2)
            buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
        return buffer;
    }
    #endregion

    /// <summary>
    /// 判断是否成功
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public static bool IsSuccess(short code) => code == Success;
    /// <summary>
    /// 判断执行结果是否失败
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public static bool IsFailed(short code) => !IsSuccess(code);
}
