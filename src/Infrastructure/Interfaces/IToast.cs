/*
 * Shows a global message; the icon kind defaults to none when omitted.
 */
using Infrastructure.Enums;

namespace Infrastructure.Interfaces
{
    /// <summary>
    /// 全局Toast提示接口
    /// </summary>
    public interface IToast
    {
        void Show(string message, IconTypeEnum iconTypeEnum = IconTypeEnum.None);
    }
}
