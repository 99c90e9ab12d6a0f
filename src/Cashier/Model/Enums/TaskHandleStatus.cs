namespace Cashier.Model.Enums;

public enum TaskHandleStatus
{
	/// <summary>
	///  未处理，后续还有任务要继续进行的。
	/// </summary>
	Created = -2,

	/// <summary>
	///  无需处理的
	/// </summary>
	Needless = -1,

	/// <summary>
	/// 任务执行失败的允许的重试次数。
	/// 匹配上下线线的时候，失败过来一次
	/// </summary>
	Pending = 0,

	/// <summary>
	/// Values are not in workflow order: Handling is 2, after Success at 1, and 3 is unused.
	/// </summary>
	Success = 1,

	Handling = 2,
    
	Failed = 4
}
