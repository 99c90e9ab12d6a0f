/*
 * Builds a scale processor from brand, model and connection parameters. The brand enum's
 * ContainAttribute lists the implementing types. The model's position in the brand's model list
 * picks one of those types, which is created with a communication channel built from the
 * connection parameters. Missing or unmatched input raises ArgumentNullException or
 * ArgumentException.
 */
using HardwareDevice.Common.Attr;
using HardwareDevice.Extens;
using HardwareDevice.Interface;
using HardwareDevice.Paramter.connect;

namespace HardwareDevice.Factory
{
    /// <summary>
    /// 电子秤处理器工厂
    /// </summary>
    public class ScaleProcessorFactory : IScaleProcessorFactory
    {
        public ScaleProcessorFactory(ScaleFactoryParamter paramter)
        {
            _paramter = paramter;
        }

        private ScaleFactoryParamter _paramter;


        /// <summary>
        /// 创建电子秤处理器实例
        /// </summary>
        /// <returns></returns>
        public HardwareDevice.Interface.IScale CreateScaleProcessor()
        {
            if (_paramter == null)
            {
                throw new ArgumentNullException(nameof(_paramter));
            }

            if (_paramter.Paramter == null)
            {
                throw new ArgumentNullException("SerialPortConnect");
            }

            //处理品牌
            var contain = _paramter.ScaleBrand.GetAttributeProperty<Type[]>(typeof(ContainAttribute), nameof(ContainAttribute.Types));
            // A brand without a ContainAttribute type list cannot give any processor, so it fails
            // here.
            if (contain == null || contain.Length == 0)
            {
                throw new ArgumentException($"未找到对应的秤品牌[{_paramter.ScaleBrand}]");
            }

            Type? targetType = null;
            //处理型号
            if (_paramter.ScaleModel != default)
            {
                // The model's index is reused to index Types, so the two lists must be in the same
                // order. E.g. models [A, B] with types [TA, TB]: model B gives index 1, which
                // gives TB.
                int index = Array.IndexOf(_paramter.ScaleBrand.GetContainModels(), _paramter.ScaleModel);
                if (index >= 0)
                {
                    contain = _paramter.ScaleBrand.GetAttributeProperty<Type[]>(typeof(ContainAttribute), nameof(ContainAttribute.Types));
                    targetType = contain[index];
                }
            }

            if (targetType == null)
            {
                throw new ArgumentException($"未找到对应的秤型号[{_paramter.ScaleModel}]");
            }

            Printer.HardwareDevice.Interface.ICommunicationChannel channel = new Printer.HardwareDevice.Factory.ChannelFactory().CreateChannel(_paramter.Paramter);
            // The chosen type needs a constructor that takes the channel. The as cast returns null
            // if the created object is not an IScale.
            return Activator.CreateInstance(targetType, channel) as IScale;
        }
    }
}
