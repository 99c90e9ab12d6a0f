/*
 * Batch handling states with explicit values: Pending 0, Partial 1, AllHandled 2 and Terminated 3.
 */
namespace Cashier.Model.Enums;

/// <summary>
/// 批量处理状态
/// </summary>
public enum BatchedHandleStatus
{
    Pending = 0,
    Partial = 1,
    AllHandled = 2,
    Terminated = 3
}
