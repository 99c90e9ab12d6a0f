#region

using System.ComponentModel;

#endregion

namespace Cashier.Common.Util;

/// <summary>
///     语言列表
/// </summary>
public enum LanguageCode
{
    /// <summary>
    ///     简体中文
    /// </summary>
    [Description("zh-CN")] zh_CN = 0,

    /// <summary>
    ///     繁体中文
    /// </summary>
    [Description("zh-HK")] zh_HK,

    /// <summary>
    ///     英文
    /// </summary>
    [Description("en-US")] en_US,

    /// <summary>
    ///     印尼语
    /// </summary>
    [Description("id")] id_ID,

    /// <summary>
    ///     马来西亚语
    /// </summary>
    [Description("ms-MY")] ms_MY
}
