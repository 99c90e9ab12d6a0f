namespace Product.Model.Response;

/// <summary>
/// ai获取历史任务
/// </summary>
public class AiHistoryResult
{
    /// <summary>
    /// A separate count that is not tied to imgUrls; imgUrls itself may be null.
    /// </summary>
    public int imgNumber { get; set; }

    public List<string>? imgUrls { get; set; }

    /// <summary>
    /// 结果描述
    /// </summary>
    public string resultMsg { get; set; }

    /// <summary>
    /// 接口请求是否成功
    /// </summary>
    public bool success { get; set; }
}
