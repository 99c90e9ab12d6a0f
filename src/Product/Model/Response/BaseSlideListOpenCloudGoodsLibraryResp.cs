using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///   base滑动集合列表对象
/// </summary>
public class BaseSlideListOpenCloudGoodsLibraryResp
{
    /// <summary>
    ///   是否最后一页
    /// </summary>
    [JsonProperty("isLastPage", NullValueHandling = NullValueHandling.Ignore)]
    public long? IsLastPage { get; set; }

    /// <summary>
    ///   记录对象列表
    /// </summary>
    [JsonProperty("slideList", NullValueHandling = NullValueHandling.Ignore)]
    public List<OpenCloudGoodsLibraryResp>? SlideList { get; set; }
}
