namespace Cashier.Interfaces.HotKey
{
    /// <summary>
    /// Neither method takes the keys, so the implementer holds the hotkey set it registers.
    /// </summary>
    public interface IHotKey
    {
        /// <summary>
        /// 卸载热键
        /// </summary>
        void UnRegisterHotHey();
        /// <summary>
        /// 注册热键
        /// </summary>
        void RegisterHotHey();
    }

}
