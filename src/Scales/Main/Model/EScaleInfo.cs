/*
 * Plain settings record holding a scale's brand, model, port name and continuous-weight flag.
 */
using HardwareDevice.Common.Enums;

namespace Scales.Main.Model
{
    public class EScaleInfo
    {
        public EScaleBrand Brand { get; set; }

        public EScaleModel Model { get; set; }

        public string PortName { get; set; }

        public bool IsContinuousWeight { get; set; }
    }
}
