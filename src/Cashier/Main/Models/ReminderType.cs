namespace Cashier.Main.Models
{
    /// <summary>
    /// 提醒类型：点击提醒项时打开对应的系统设置
    /// </summary>
    public enum ReminderType
    {
        /// <summary>
        /// 声音（打开声音设置）
        /// </summary>
        Sound,
        /// <summary>
        /// 磁盘（打开我的电脑）
        /// </summary>
        Disk
    }
}
