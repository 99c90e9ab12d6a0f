/*
 * Barcode scale models with explicit values that are not contiguous; most are multiples of ten,
 * and Aclas_IS615 is 11. OnePlusOne is 50 even though it is declared after BLS_C615 at 60.
 */
using System.ComponentModel;

namespace HardwareDevice.Enums
{
    public enum BarCodeScaleModel
    {
        [Description("None")]
        None = 0,
        [Description("顶尖LS615")]
        Aclas_LS615 = 10,
        [Description("顶尖IS-615")]
        Aclas_IS615 = 11,
        [Description("大华TM-F")]
        DaHua_TM = 20,
        [Description("托利多")]
        TuoLiDuo = 30,
        [Description("容大")]
        RongDa = 40,
        [Description("佰伦斯C615")]
        BLS_C615 = 60,
        [Description("壹佳一")]
        OnePlusOne = 50
    }
}
