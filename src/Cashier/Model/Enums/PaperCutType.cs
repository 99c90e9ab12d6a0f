using Cashier.Common.Enums;

namespace Cashier.Model.Enums
{
    /// <summary>
    /// 小票切纸类型
    /// </summary>
    public enum PaperCutType
    {
        /// <summary>
        /// 不切纸
        /// </summary>
        [EnumMeta(Name = "不切", Order = 0)]
        None,
        /// <summary>
        /// 切纸2/3
        /// </summary>
        [EnumMeta(Name = "半切", Order = 1)]
        Partial ,
        /// <summary>
        /// 切纸
        /// </summary>
        [EnumMeta(Name = "全切", Order = 2)]
        Full
    }
}
