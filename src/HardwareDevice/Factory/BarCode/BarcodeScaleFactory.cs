/*
 * Turns a barcode scale model into a new instance of the scale class that handles it, so a caller
 * can run that model through the shared upload steps of the base class.
 */
using HardwareDevice.BarcodeScale.Contract;
using HardwareDevice.Common.Exceptions;
using HardwareDevice.Enums;

namespace HardwareDevice.Factory.BarCode;

public class BarcodeScaleFactory
{
    /// <summary>
    /// Each call builds a new object, and the base class holds its upload lock per instance, so
    /// uploads made through objects from separate calls are not serialised against each other.
    /// </summary>
    public static BarcodeScaleBase GetScale(BarCodeScaleModel type)
    {
        BarcodeScaleBase barcodeScale;
        switch (type)
        {
            case BarCodeScaleModel.DaHua_TM:
                barcodeScale = new DaHua_TM_BarcodeScale();
                break;
            case BarCodeScaleModel.Aclas_LS615:
                barcodeScale = new Aclas_LS6X_BarcodeScale();
                break;
            // LS615 and IS615 share the same implementation.
            case BarCodeScaleModel.Aclas_IS615:
                barcodeScale = new Aclas_LS6X_BarcodeScale();
                break;
            case BarCodeScaleModel.BLS_C615:
                barcodeScale = new BLSC_615_BarcodeScale();
                break;
            case BarCodeScaleModel.RongDa:
                barcodeScale = new RongDaBarcodeScale();
                break;
            case BarCodeScaleModel.TuoLiDuo:
                barcodeScale = new TuoLiDuo_BarcodeScale();
                break;
            case BarCodeScaleModel.OnePlusOne:
                barcodeScale = new OnePlusOneBarcodeScale();
                break;
            // Unlisted models throw instead of returning null.
            default:
                throw new HardWareException("无效条码秤品牌");
        }
        // This is reached only from a listed case, so barcodeScale is always assigned here.
        return barcodeScale;
    }
}
