using System;

namespace Cashier.Common.Enums
{
    /// <summary>
    /// 枚举元数据，字段中定义的属性值，是为了快捷获取
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class EnumMetaAttribute : Attribute
    {
        /// <summary>
        /// 枚举名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 枚举值
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// 枚举排序
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// 枚举描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 枚举编码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Value is set by hand and is separate from the field's own numeric value; nothing here
        /// keeps the two equal.
        /// </summary>
        public string Tag { get; set; }


    }
}
