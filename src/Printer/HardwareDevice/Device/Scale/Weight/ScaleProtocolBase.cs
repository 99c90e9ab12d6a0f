/*
 * Base for scale protocols over a communication channel. Subclasses parse raw bytes into
 * WeightData and implement zeroing and taring. The interface's GetWeightAsync wraps the
 * synchronous GetWeightAsync, which runs the GetWeightInit hook and then returns the default value
 * unless a subclass overrides it. ConnectAsync and both SendAsync overloads expose the base calls
 * as plain Task for the interface.
 */
using System.Threading.Tasks;
using NLog.Targets;
using Printer.HardwareDevice.Device;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Model;

namespace Printer.HardwareDevice.Device.Scale.Weight
{
    /// <summary>
    /// 电子称协议基类
    /// </summary>
    public abstract class ScaleProtocolBase : HardwareDeviceBase, IWeightScaleProtocol
    {
        protected ScaleProtocolBase(ICommunicationChannel channel) : base(channel)
        {


        }
        /// <summary>
        /// 获取称重数据
        /// </summary>
        public abstract WeightData ResolveWeightData(byte[] weightDataBytes);

        /// <summary>
        /// 在获取称重数据前根据协议规范，做出相应的操作，如发送指令（默认不做操作）
        /// </summary>
        protected virtual void GetWeightInit() { }

        /// <summary>
        /// 获取称重数据
        /// </summary>
        /// <returns></returns>
        protected virtual WeightData GetWeightAsync()
        {
            GetWeightInit();

            // Returns default(WeightData) unless a subclass overrides this method to read real
            // data.
            return default;
        }

        public Task ConnectAsync()
        {
            // The Task<bool> from the base is returned as a plain Task, so the connect result
            // stays on the task object but is not visible through this signature.
            return base.ConnectAsync();
        }

        public Task SendAsync(byte[] data)
        {
            return base.SendAsync(data);
        }

        public Task SendAsync(byte[] data, int len)
        {
            return base.SendAsync(data, len);
        }

        public abstract Task SetZeroAsync();

        public abstract Task TareAsync();

        /// <summary>
        /// Explicit interface implementation: callers through IWeightScaleProtocol get an already
        /// completed task, because the reading itself runs synchronously.
        /// </summary>
        Task<WeightData> IWeightScaleProtocol.GetWeightAsync()
        {
            return Task.FromResult(GetWeightAsync());
        }
    }
}
