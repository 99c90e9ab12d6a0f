namespace Infrastructure.Enums
{
    /// <summary>
    /// 广告模块。
    /// </summary>
    public enum AdvertisementModule
    {
        /// <summary>
        /// 未知模块。
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// 收银公告通知。
        /// </summary>
        AdvertisementNotify = 1,

        /// <summary>
        /// 下数据。
        /// </summary>
        DownDataView = 2,

        /// <summary>
        /// 成功交接账户。
        /// </summary>
        ChangeAccountView = 3,

        /// <summary>
        /// 商品分类菜单。
        /// </summary>
        CategoryMenuView = 4,

        /// <summary>
        /// 新服务标记。
        /// </summary>
        ServiceMarkMainView = 5,

        /// <summary>
        /// 购物车空状态。
        /// </summary>
        ShoppingCartView = 6,

        /// <summary>
        /// 支付成功广告。
        /// </summary>
        PaymentSuccessView = 7
    }
}
