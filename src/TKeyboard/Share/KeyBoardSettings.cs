using System;

namespace TKeyboard.Share
{
    /// <summary>
    /// 软键盘的全局设置与通知（一个实例）
    /// </summary>
    public class KeyBoardSettings
    {
        public static KeyBoardSettings Instance { get; } = new KeyBoardSettings();

        /// <summary>
        /// 是否启用软键盘；关闭时输入框不自动弹出键盘（常显的除外）
        /// </summary>
        public bool IsKeyboardEnabled { get; set; }

        /// <summary>
        /// 已提示过安装中文输入法（只提示一次）
        /// </summary>
        public bool IsShowMessage { get; set; }

        /// <summary>
        /// 键盘显示（true）或隐藏（false）时通知
        /// </summary>
        public Action<bool> KeyboardStatusChanged { get; set; }

        /// <summary>
        /// 由显示中的键盘设置，调用即关闭键盘
        /// </summary>
        public Action CloseKeyboard { get; set; }
    }
}
