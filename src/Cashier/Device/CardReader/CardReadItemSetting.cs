/*
 * Settings model that pairs a card reader's brand name with the name of the port it is reached
 * through, on top of BaseModel.
 */
using Cashier.Infrastructure.Model;

namespace Cashier.Device.CardReader
{
    public class CardReadItemSetting : BaseModel
    {
        /// <summary>
        /// 设备名称
        /// </summary>
        public string BrandName
        {
            get;
            set;
        }
        /// <summary>
        /// 端口名称
        /// </summary>
        public string PortName
        {
            get;
            set;
        }
    }
}
