using System.ComponentModel;

namespace Infrastructure.Enums
{
    /// <summary>
    /// 称重类型
    /// </summary>
    public enum ProductWeightWay
    {
        /// <summary>
        /// 普通
        /// </summary>
        [Description("普通")]
        Genaral = 0,

        /// <summary>
        /// 计重
        /// </summary>
        [Description("计重")]
        Weight = 1,

        /// <summary>
        /// 计数
        /// </summary>
        [Description("计数")]
        Count = 2,
        WeightCount,
        克,
        计件
    }
}
