/*
 * Declares the mwrf32.dll entry points as stdcall P/Invoke methods, together with the constants
 * passed to them. Every call except a_hex and hex_a takes the device handle that rf_init returned,
 * and several of the driver comments give 0 as success. Byte arrays are blittable, so the
 * marshaller pins them for the call. Data the driver writes into a buffer, as rf_read and
 * rf_get_status do, therefore shows up in the caller's array. CharSet.Auto changes nothing here,
 * since no signature takes a string.
 */
using System.Runtime.InteropServices;

namespace Cashier.Device.CardReader;

public class Mwrf32
{
    /// <summary>
    /// Six 0xFF bytes for rf_load_key. readonly fixes only the reference, so callers must treat
    /// this shared array's contents as read-only.
    /// </summary>
    public static readonly byte[] FactoryKeyA = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

    /// <summary>
    /// Result code the driver comments give for success; MifareCardUtils.Success has the same
    /// value.
    /// </summary>
    public const int Success = 0;

    public const int ModeIdle = 0;     //IDLE，不可读
    public const int ModeAll = 1;      //ALL, 可读

    /// <summary>
    /// Mode values for rf_load_key and rf_authentication; MifareCardUtils passes UseKeyA to both.
    /// </summary>
    public const int UseKeyA = 0;     //验证A密钥
    public const int UseKeyB = 4;


    /// <summary>
    /// Its return value is the handle every other reader call takes; MifareCardUtils passes port
    /// and baud through unchanged.
    /// </summary>
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern int rf_init(Int16 port, Int32 baud);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_exit(Int32 icdev);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_beep(Int32 icdev, Int32 msec);

    /// <summary>
    /// state must be large enough for the status text; both callers in MifareCardUtils pass a
    /// 30-byte buffer.
    /// </summary>
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_get_status(Int32 icdev, byte[] state);

    //密钥装载函数
    //icdev: 设备标识符 ,通过初始化函数获得
    //mode : 无效,固定为0
    //secnr: 扇区号,有效值为0~15
    //keybuff: 密钥缓冲区地址
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_load_key(Int32 icdev, Int32 mode, Int32 secnr, byte[] keybuff);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_load_key_hex(Int32 icdev, Int32 mode, Int32 secnr, byte[] keybuff);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 a_hex(byte[] asc, byte[] hex, Int32 len);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 hex_a(byte[] hex, byte[] asc, Int32 len);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_reset(Int32 icdev, Int32 msec);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_request(Int32 icdev, Int32 mode, out ushort tagtype);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_anticoll(Int32 icdev, Int32 bcnt, out uint snr);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_select(Int32 icdev, uint snr, out byte size);

    //寻卡
    //icdev: 设备标识符 ,通过初始化函数获得
    //mode : 0－IDLE,不可读卡   1－ALL, 可以读卡
    //snr  : 卡编号,返回4字节
    //返回0:成功  其他:失败
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_card(Int32 icdev, Int32 mode, ref Int64 snr);

    /// <summary>
    /// Checks sector secnr against the key rf_load_key loaded for it, using UseKeyA or UseKeyB as
    /// mode. InitEmptyCard throws on any non-zero result.
    /// </summary>
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_authentication(Int32 icdev, Int32 mode, Int32 secnr);
    //验证密钥
    //icdev: 设备标识符 ,通过初始化函数获得
    //mode : 0－验证A密钥   4－验证B密钥
    //secnr: 扇区号,有效值为0~15
    //返回0:成功  其他:失败
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_authentication_2(Int32 icdev, Int32 mode, Int32 keynr, Int32 blocknr);

    //读块数据
    //icdev: 设备标识符 ,通过初始化函数获得
    //blocknr: 块号（0-63）
    //databuff：数据缓冲区地址,读返回16字节,写传入16字节
    //返回0:成功  其他:失败
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_read(Int32 icdev, Int32 blocknr, byte[] databuff);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_read_hex(Int32 icdev, Int32 blocknr, byte[] databuff);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_write_hex(Int32 icdev, Int32 blocknr, byte[] databuff);

    /// <summary>
    /// databuff must hold exactly 16 bytes. WriteBlockVerified calls this only after the sector
    /// passed rf_authentication, and it follows each write with rf_read to compare the block.
    /// </summary>
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_write(Int32 icdev, Int32 blocknr, byte[] databuff);
    //中止卡片操作
    //icdev: 设备标识符 ,通过初始化函数获得
    //返回0:成功  其他:失败
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_halt(Int32 icdev);

    /// <summary>
    /// Takes the sector number, new key A and key B buffers, and the values B0-B3 and Bk;
    /// InitEmptyCard passes 0, 0, 0, 1, 0 and throws if the result is non-zero.
    /// </summary>
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_changeb3(Int32 icdev, Int32 sector, byte[] keya, Int32 B0, Int32 B1, Int32 B2, Int32 B3, Int32 Bk, byte[] keyb);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_pro_rst(Int32 icdev, byte[] _Data);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_pro_trn(Int32 icdev, byte[] problock, byte[] recv);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_ctl_mode(Int32 icdev, byte mode);

    //输入：cOpenFlag[b1]：1 打开背光、0 关闭背光
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_CtlBackLight(Int32 icdev, byte cOpenFlag);

    //pbLine :1 清除第一行、2 清除第二行、3清除全部
    //模块说明：清屏指令
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_LcdClrScrn(Int32 icdev, byte cLine);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_DispMainMenu(Int32 icdev);

    //输入：cLine 指定显示的行（1或2）、type  0 nomal LCD上半部、无此项功能
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_DispLcd(Int32 icdev, byte line, byte type);

    //输入：cLine 指定显示的行（1或2）、cOffset指定显示的字符偏移量（取值范围：00 -- 1f）
    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_DispInfo(Int32 icdev, byte line, byte offset, byte[] data);

    [DllImport("mwrf32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern Int16 rf_disp8(Int32 icdev, Int32 disp_len, byte[] disp_str);
}
