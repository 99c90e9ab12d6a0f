namespace Product.Model.Response;

/// <summary>
/// ai查询任务
/// </summary>
public class AiQueryResult
{
    /// <summary>
    /// imgNumber is a separate count, and imgUrls may be null, so check before indexing.
    /// </summary>
    public int imgNumber { get; set; }

    public List<string>? imgUrls { get; set; }

    public string? resultMsg { get; set; }

    /// <summary>
    /// 接口请求是否成功
    /// </summary>
    public bool success { get; set; }

    public string? taskId { get; set; }

    /// <summary>
    /// 任务状态
    /// </summary>
    public int taskStatus { get; set; }
}
