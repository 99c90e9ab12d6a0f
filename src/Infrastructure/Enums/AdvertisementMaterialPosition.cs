namespace Infrastructure.Enums
{
    /// <summary>
    /// 广告素材位置。
    /// </summary>
    public enum AdvertisementMaterialPosition
    {
        /// <summary>
        /// 未知位置。
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// 标题位置。
        /// </summary>
        Title = 1,

        /// <summary>
        /// 正文位置。
        /// </summary>
        Content = 2
    }
}
