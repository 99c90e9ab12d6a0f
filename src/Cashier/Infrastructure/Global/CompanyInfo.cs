namespace Cashier.Infrastructure.Global
{
    /// <summary>
    /// Being const, these values are compiled into every referencing assembly, which must be
    /// rebuilt after a change.
    /// </summary>
    public static class CompanyInfo
    {
        /// <summary>
        /// 服务商名称
        /// </summary>
        public const string CompanyName = "示例服务商";

        /// <summary>
        /// 服务商网站
        /// </summary>
        public const string CompanyWebsite = "www.provider.example";

        /// <summary>
        /// 服务商电话
        /// </summary>
        public const string CompanyPhone = "400-000-0000";

        /// <summary>
        /// 服务商介绍
        /// </summary>
        public const string CompanyIntro = "示例支付是国内最早从事聚合支付技术研发和应用的高新技术企业之一,\r\n也是国内领先的商户数字化经营运营商，为数十个行业提供数字化支付、数字化经营、数字化营销等解决方案";
    }
}
