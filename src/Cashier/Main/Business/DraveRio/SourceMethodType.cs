namespace Cashier.Main.Business.DraveRio
{
    /// <summary>
    /// 小兰入口来源（导航参数 entry_source）。左侧栏/菜单传 0，主界面悬浮按钮传 1，购物车传 2
    /// </summary>
    public enum SourceMethodType
    {
        /// <summary>
        /// 头部（切换账号页）
        /// </summary>
        Head = 3
    }
}
