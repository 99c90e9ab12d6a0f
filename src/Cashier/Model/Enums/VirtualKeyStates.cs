namespace Cashier.Model.Enums
{
    /// <summary>
    /// Windows 虚拟键码（user32 GetKeyState / keybd_event）
    /// </summary>
    public enum VirtualKeyStates
    {
        /// <summary>
        /// 退格键
        /// </summary>
        VK_BACK = 0x08,
        /// <summary>
        /// 回车键
        /// </summary>
        VK_RETURN = 0x0D,
        /// <summary>
        /// 大写锁定键
        /// </summary>
        VK_CAPITAL = 0x14
    }
}
