/*
 * Contract for a barcode scale driver. A driver reports its model, checks its native libraries and
 * prepares state. It builds PLU and hot key files from product lists and performs the upload
 * asynchronously, reporting progress to an IBarcodeProcess.
 */
using HardwareDevice.Enums;
using HardwareDevice.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HardwareDevice.Interface
{
    public interface IBarcodeScale
    {
        BarCodeScaleModel ScaleModel { get; }

        void Init(BarcodeScaleItem scaleItem, BarcodeScaleRule barcodeConfig);

        bool CheckDll();

        Task<bool> GeneratePLUFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleItem barcodeScaleItem, BarcodeScaleRule Rules);

        Task<bool> GenerateHotKeyFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleRule barcodeConfig);

        Task<bool> DoUpload(BarcodeScaleItem scaleItem, List<ScaleBarProductItem> scaleProducts, BarcodeScaleRule barcodeScaleRule, IBarcodeProcess barcodeProcess);
    }
}
