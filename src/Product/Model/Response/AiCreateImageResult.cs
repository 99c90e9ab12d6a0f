namespace Product.Model.Response;

/// <summary>
/// ai创建图片
/// </summary>
public class AiCreateImageResult
{
    /// <summary>
    /// Result description. It may be null, as may taskId, so check both before use.
    /// </summary>
    public string? resultMsg { get; set; }

    /// <summary>
    /// 接口请求是否成功
    /// </summary>
    public bool success { get; set; }

    /// <summary>
    /// 任务id
    /// </summary>
    public string? taskId { get; set; }
}
