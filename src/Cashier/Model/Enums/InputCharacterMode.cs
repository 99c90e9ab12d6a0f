namespace Cashier.Model.Enums;

/// <summary>
/// 输入字符模式
/// </summary>
public enum InputCharacterMode
{
	/// <summary>
	/// All is -1, so Alpha stays 0 and MobileNumber is 3.
	/// </summary>
	All = -1,
    /// <summary>
    /// 字母
    /// </summary>
    Alpha,

    /// <summary>
    /// 数字
    /// </summary>
    Number,

    /// <summary>
    /// 字母 + 数字
    /// </summary>
    AlphaNumber,

    /// <summary>
    /// 手机号
    /// </summary>
    MobileNumber,
    
}
