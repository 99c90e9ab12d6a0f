using System;

namespace Infrastructure.Attr
{
    /// <summary>
    /// Applied once per enum field and read through reflection. Value is not unique: 100 and 999
    /// each tag several members, so a lookup by Value alone can match more than one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class ThirdOrderEventInfoAttribute : Attribute
    {
        /// <summary>
        /// 事件值
        /// </summary>
        public int Value { get; }

        /// <summary>
        /// 中文标题
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// 数量是否动态
        /// </summary>
        /// <remarks>
        /// 0 固定
        /// 1 动态
        /// </remarks>
        public int Count { get; }

        /// <summary>
        /// 子类型
        /// </summary>
        public string SubType { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="value">事件值</param>
        /// <param name="title">中文标题</param>
        /// <param name="count">数量是否动态</param>
        /// <param name="subType">子类型</param>
        public ThirdOrderEventInfoAttribute(int value, string title, int count, string subType)
        {
            Value = value;
            Title = title;
            Count = count;
            SubType = subType;
        }
    }
}
