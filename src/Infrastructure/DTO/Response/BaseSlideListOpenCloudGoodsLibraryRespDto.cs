namespace Infrastructure.DTO.Response;

/// <summary>
/// 滑动列表的响应数据
/// <para>建议返回正常结构数据，约定好更新字段规则：结构统一使用驼峰命名、数据结构与托管云一致、时间格式统一他放毫秒值</para>
/// <para>禁止：使用脚本平台JS操作大小写的方法生成新的结构数据返回</para>
/// </summary>
public class BaseSlideListOpenCloudGoodsLibraryRespDto
{
    /// <summary>
    /// 最后一页
    /// <para>0：还有数据</para>
    /// <para>1：没有更多数据</para>
    /// </summary>
    public long? isLastPage { get; set; }

    /// <summary>
    /// May be null as well as empty. Use isLastPage (1 means no more data) to stop paging, not the
    /// list length.
    /// </summary>
    public List<OpenCloudGoodsLibraryRespDto>? slideList { get; set; }
}
