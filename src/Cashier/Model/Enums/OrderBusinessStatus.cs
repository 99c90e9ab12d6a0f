namespace Cashier.Model.Enums;

/// <summary>
/// 业务方面订单状态
/// </summary>
public enum OrderBusinessStatus
{
	/// <summary>
	/// Created is 0, so a default value reads as Created.
	/// </summary>
	Created,
	Success,
	Cancelled
}
