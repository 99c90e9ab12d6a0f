/*
 * Factory that produces an IScale instance.
 */
namespace HardwareDevice.Interface
{
    public interface IScaleProcessorFactory
    {
        IScale CreateScaleProcessor();
    }
}
