using Cashier.Common.Util;

namespace Product.Data
{
    /// <summary>
    /// 商品图片地址
    /// </summary>
    public static class ProductResourceUtil
    {
        /// <summary>
        /// OSS图片地址映射，非图片地址使用默认商品图
        /// </summary>
        public static string BuildOssmapImageUrl(string url)
        {
            return ResourceUtil.BuildOssmapImageUrl(url);
        }
    }
}
