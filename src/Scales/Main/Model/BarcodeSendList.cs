/*
 * Pairs one barcode scale item with the list of products meant for it.
 */
using HardwareDevice.Model;
using System.Collections.Generic;

namespace Scales.Main.Model
{
    public class BarcodeSendList
    {
        public BarcodeScaleItem ScaleItem { get; set; }

        public List<ScaleBarProductItem> Products { get; set; }
    }
}
