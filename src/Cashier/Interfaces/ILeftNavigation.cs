using Cashier.Common.Model;

namespace Cashier.Interfaces
{
    /// <summary>
    /// Lets other code switch the left menu to a given MenuType.
    /// </summary>
    public interface ILeftNavigation
    {
        /// <summary>
        /// 导航到指定的位置
        /// </summary>
        /// <param name="menuType">指定位置</param>
        void NavatagionTo(MenuType menuType);
    }
}
