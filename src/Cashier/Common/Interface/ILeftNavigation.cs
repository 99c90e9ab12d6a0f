using Cashier.Common.Model;

namespace Cashier.Common.Interface
{
    /// <summary>
    /// 左侧菜单跳转接口
    /// </summary>
    public interface ILeftNavigation
    {
        /// <summary>
        /// 跳转到左侧菜单
        /// </summary>
        /// <param name="menuType"></param>
        void NavatagionTo(MenuType menuType);

        /// <summary>
        /// Returns the menu currently selected in the left navigation.
        /// </summary>
        MenuType GetSelectMenu();

    }
}
