namespace Cashier.Model.Enums;

/// <summary>
/// 外设接入方式
/// </summary>
public enum PeripheralAccessWay
{
	/// <summary>
	/// 通过指令
	/// </summary>
	Instruction,

	/// <summary>
	/// 通过 SDK
	/// </summary>
	Sdk
}
