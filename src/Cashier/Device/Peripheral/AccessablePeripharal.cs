using Cashier.Device.Transport;
using Cashier.Device.Transport.Peripheral;
using Cashier.Device.Transport.Extensions;
using Cashier.Device.Transport.Model;

namespace Cashier.Device.Peripheral
{
    /// <summary>
    /// 可访问通讯口的外设
    /// </summary>
    public abstract class AccessablePeripharal
    {
        /// <summary>
        /// 通讯介质类型
        /// </summary>
        public IDataTransport? Transport
        {
            get;
            set;
        }

        /// <summary>
        /// ObtarexPay opens its transport under the same device kind it reports here.
        /// </summary>
        public abstract PeripheralType PeripheralType { get; }
    }
}
