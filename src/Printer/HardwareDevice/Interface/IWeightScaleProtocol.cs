/*
 * Weighing scale protocol with async zero, tare and weight reading.
 */
using Printer.HardwareDevice.Model;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Interface
{
    public interface IWeightScaleProtocol
    {
        Task SetZeroAsync();

        Task TareAsync();

        Task<WeightData> GetWeightAsync();
    }
}
