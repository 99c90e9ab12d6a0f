/*
 * Drives the left menu bar from outside the view: each call resolves MainLeftBarViewModel from the
 * Prism container and works on its Menus list. NavatagionTo selects the first menu of the given
 * type and runs its command. GetSelectMenu reads back the first checked menu's type. Both return
 * early or fall back when the view model or its list is null.
 */
using Cashier.Common.Interface;
using Cashier.Common.Model;
using Cashier.Main.ViewModels.NavigationBar;
using Prism.Ioc;
using System;
using System.Linq;

namespace Cashier.Main.Business.Menu
{
    /// <summary>
    /// 菜单导航实现
    /// </summary>
    public class LeftNavigation : ILeftNavigation, Cashier.Interfaces.ILeftNavigation
    {
        /// <summary>
        /// 全局容器
        /// </summary>
        private readonly IContainerProvider _containerProvider;

        /// <summary>
        /// 注入所需
        /// </summary>
        /// <param name="containerProvider"></param>
        public LeftNavigation(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;
        }

        /// <summary>
        /// 导航跳转界面
        /// </summary>
        /// <param name="menuType"></param>
        public void NavatagionTo(MenuType menuType)
        {
            var viewModel = _containerProvider.Resolve<MainLeftBarViewModel>();
            if (viewModel == null) { return; }
            if (viewModel.Menus == null) { return; }

            var menu = viewModel.Menus.FirstOrDefault(o => o.Type == menuType);
            if (menu != null)
            {
                menu.IsChecked = true;
                // With no command, only IsChecked changes and no view is opened.
                menu.Command?.Execute(menu);
            }
        }

        /// <summary>
        /// 获取当前选中的菜单类型
        /// </summary>
        /// <returns></returns>
        public MenuType GetSelectMenu()
        {
            var viewModel = _containerProvider.Resolve<MainLeftBarViewModel>();
            // A missing view model or list gives QuickStore_TakeFood, while a list with nothing
            // checked gives Dining_ManageCenter.
            if (viewModel == null) { return MenuType.QuickStore_TakeFood; }
            if (viewModel.Menus == null) { return MenuType.QuickStore_TakeFood; }

            var menu = viewModel.Menus.FirstOrDefault(o => o.IsChecked);
            if (menu == null) { return MenuType.Dining_ManageCenter; }
            return menu.Type;
        }

    }
}
