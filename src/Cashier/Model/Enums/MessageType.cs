namespace Cashier.Model.Enums;

/// <summary>
/// 交班消息 0 是新增的消息 1是未读的消息
/// </summary>
public enum MessageType
{
    /// <summary>
    /// New is 0 and Old is 1, matching the codes in the summary.
    /// </summary>
    New,
    Old
}
