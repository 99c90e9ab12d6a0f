using HardwareDevice.BarcodeScale.Contract;
using HardwareDevice.Common.Exceptions;
using HardwareDevice.Enums;
using HardwareDevice.Factory.BarCode;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Scales: the barcode scale chosen by its model gets the driver of that model.</summary>
    public class BarcodeScaleFactoryTests
    {
        [Fact]
        public void EveryModelWithADriverGetsIt()
        {
            Assert.IsType<TuoLiDuo_BarcodeScale>(BarcodeScaleFactory.GetScale(BarCodeScaleModel.TuoLiDuo));
            Assert.IsType<OnePlusOneBarcodeScale>(BarcodeScaleFactory.GetScale(BarCodeScaleModel.OnePlusOne));
            Assert.Throws<HardWareException>(() => BarcodeScaleFactory.GetScale(BarCodeScaleModel.None));
        }
    }
}
