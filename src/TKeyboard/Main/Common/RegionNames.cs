/*
 * String constants used as region names; each constant's value is spelled the same as its own
 * identifier.
 */
using System.Windows.Annotations;

namespace TKeyboard.Main.Common
{
    public class RegionNames
    {
        /// <summary>
        /// 主内容区域
        /// </summary>
        public const string MainContentRegion = "MainContentRegion";
        /// <summary>
        /// 数字键盘
        /// </summary>
        public const string MivedorKeyBoardRegion = "MivedorKeyBoardRegion";
        public const string LoginMivedorKeyBoardRegion = "LoginMivedorKeyBoardRegion";
    }
}
