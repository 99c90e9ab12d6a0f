/*
 * Weighing scale types with explicit values from 0 to 10; no member has the value 3.
 */
namespace Printer.HardwareDevice.Common.Enums
{
    public enum WeightScaleType
    {
        Telrevel = 0,
        ACS = 1,
        OS2X = 2,
        RongTa = 4,
        QiHua = 5,
        BRS = 6,
        ZKYT = 7,
        TLDR = 8,
        TLDV = 9,
        FRST = 10
    }
}
