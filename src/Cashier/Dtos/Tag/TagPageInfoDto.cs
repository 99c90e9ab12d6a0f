namespace Cashier.Dtos.Tag
{
    /// <summary>
    /// One tag entry in a page, with its checked state, name and number.
    /// </summary>
    public class TagPageInfoDto
    {
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked { get; set; }
        /// <summary>
        /// 贴纸名字
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 贴纸编号
        /// </summary>
        public int TagNo { get; set; }
    }
}
