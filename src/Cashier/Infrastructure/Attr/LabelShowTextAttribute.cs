using System;

namespace Cashier.Infrastructure.Attr
{
    /// <summary>
    /// 标签显示属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field, Inherited = true)]
    public class LabelShowTextAttribute : Attribute
    {
        #region Member Variable

        // 显示文字
        string text;

        #endregion // Member Variable

        #region Property
        /// <summary>
        /// 显示文字
        /// </summary>
        public string Text { get { return text; } set { text = value; } }
        #endregion // Property
    }
}
