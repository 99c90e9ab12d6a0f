namespace Infrastructure.Enums
{
    /// <summary>
    /// Toast图标类型
    /// </summary>
    public enum IconTypeEnum
    {
        /// <summary>
        /// 不显示
        /// </summary>
        None = 0,

        /// <summary>
        /// 勾
        /// </summary>
        CheckMark = 2,

        /// <summary>
        /// 蓝底白框叹号
        /// </summary>
        InfoExclamationMark = 3,

        /// <summary>
        /// 橙底白框叹号
        /// </summary>
        WarnExclamationMark = 4,

        /// <summary>
        /// 红屏白叉号
        /// </summary>
        ErrorMark = 5
    }
}
