namespace Scales.Main.Model
{
    /// <summary>
    /// 电子秤品牌列表项
    /// </summary>
    public class ScaleBrandListItem
    {
        /// <summary>
        /// 品牌ID
        /// </summary>
        public int BrandId { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string BrandName { get; set; }
    }
}
