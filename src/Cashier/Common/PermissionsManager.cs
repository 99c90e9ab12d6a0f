using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Model;
using Newtonsoft.Json;

namespace Cashier.Common
{
    /// <summary>
    /// 当前登录用户的权限：菜单权限与权限点，登录取权限列表（NewLoginViewModel.GetPermissionList）后设置
    /// </summary>
    public class PermissionsManager
    {
        public static PermissionsManager Instance { get; } = new PermissionsManager();

        /// <summary>
        /// 权限点列表；未取到权限时为 null
        /// </summary>
        private List<ResourceVo> _resourceAuths;

        /// <summary>
        /// 设置当前用户的权限（保存在本地的 menuAuths / resourceAuths json）
        /// </summary>
        public void SetPermissions(string menuAuths, string resourceAuths)
        {
            Global.Global.CurMenuAuths = string.IsNullOrEmpty(menuAuths) ? null : JsonConvert.DeserializeObject<List<MenuVo>>(menuAuths);
            _resourceAuths = string.IsNullOrEmpty(resourceAuths) ? null : JsonConvert.DeserializeObject<List<ResourceVo>>(resourceAuths);
        }

        /// <summary>
        /// 权限验证全局开关：当前用户没有取到任何权限数据时不做权限相关的界面处理
        /// </summary>
        public bool IsPermissionCheckDisabled()
        {
            return Global.Global.CurMenuAuths == null && _resourceAuths == null;
        }

        /// <summary>
        /// 当前用户是否有该权限点（privilege 为 "1"）
        /// </summary>
        /// <param name="isThrowEx">无权限时是否提示</param>
        public bool IsCurrentUserHasResource(ResourceAuthKey key, bool isThrowEx = true)
        {
            var has = _resourceAuths?.Any(o => o.ResourceTag == key.ToString() && o.Privilege == "1") == true;
            return has || NoPermission(key, isThrowEx);
        }

        /// <summary>
        /// 当前用户是否有该菜单（按菜单地址或名称匹配启用的菜单，含子菜单）
        /// </summary>
        /// <param name="isThrowEx">无权限时是否提示</param>
        public bool IsCurrentUserHasMenu(MenuAuthKey key, bool isThrowEx = true)
        {
            var code = key.GetCode();
            var desc = Description(key);
            var has = Flatten(Global.Global.CurMenuAuths).Any(m => m.UseStatus == 1
                && ((code != "" && m.Url == code) || m.MenuName == desc || m.MenuName == key.ToString()));
            return has || NoPermission(key, isThrowEx);
        }

        private static IEnumerable<MenuVo> Flatten(IEnumerable<MenuVo> menus)
        {
            return menus?.SelectMany(m => new[] { m }.Concat(Flatten(m.Children))) ?? Enumerable.Empty<MenuVo>();
        }

        private static string Description(System.Enum key)
        {
            return key.GetType().GetField(key.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? key.ToString();
        }

        private static bool NoPermission(System.Enum key, bool isTip)
        {
            if (isTip)
            {
                Toast.Toast.Show($"暂无[{Description(key)}]权限");
            }
            return false;
        }
    }
}
