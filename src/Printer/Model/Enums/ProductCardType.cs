namespace Printer.Model.Enums
{
    /// <summary>
    /// 商品卡片类型
    /// </summary>
    public enum ProductCardType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,
        /// <summary>
        /// 添加卡片类型
        /// </summary>
        Add,
        /// <summary>
        /// 临时品类
        /// </summary>
        Temporary
    }
}
