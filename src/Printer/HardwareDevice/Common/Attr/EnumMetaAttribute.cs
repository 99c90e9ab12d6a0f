using System;

namespace Printer.HardwareDevice.Common.Attr
{
    /// <summary>
    /// This is allowed only on fields, one per field. Value is the stored value, which can differ
    /// from the enum field's own number.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class EnumMetaAttribute : Attribute
    {
        /// <summary>
        /// 枚举名称：显示值
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 枚举指：存储值
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// 枚举值顺序
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 枚举值描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 枚举代码
        /// </summary>
        public string Code { get; set; }
        
        /// <summary>
        /// 枚举值标签 比如 ok ng info error
        /// </summary>
        public  string Tag { get; set; }

    }
}
