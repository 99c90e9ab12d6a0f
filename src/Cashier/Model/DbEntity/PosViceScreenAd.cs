using Cashier.Infrastructure.Attr;
using Cashier.Infrastructure.Model.Sync;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 副屏显示设置
    /// </summary>
    [DownloadDataMeta(DataCode = "ViceScreenAd", DataName = "副屏广告", ApiPath = "system/viceScreen/incremental/uploadAdInfo")]
    public class PosViceScreenAd: DownloadItem
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 副屏类型（0图片、1视频、2网站）
        /// </summary>
        public int mediaType { get; set; }
        /// <summary>
        /// 图片地址
        /// </summary>
        public string images { get; set; }
        /// <summary>
        /// 广告ID
        /// </summary>
        public string adId { get; set; }

        /// <summary>
        /// 预上传次数
        /// </summary>
        public int preQuantity { get; set; }

        /// <summary>
        /// 播放次数
        /// </summary>
        public int playQuantity { get; set; }

        /// <summary>
        /// 操作类型(0-不用处理 1-不用处理 2-播放 3-推送 4-删除 5-副屏新增处理)
        /// </summary>
        public int OperateType { get; set; }

        /// <summary>
        /// 浏览时间
        /// </summary>
        public int remainTime { get; set; }
        /// <summary>
        /// 广告位ID
        /// </summary>
        public int slotId { get; set; }
        /// <summary>
        /// 广告ID
        /// </summary>
        public int mediaId { get; set; }
        /// <summary>
        /// 应用背景图片
        /// </summary>
        public string backingImage { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public string modifyDate { get; set; }
        /// <summary>
        /// 商户编号
        /// </summary>
        public string merchantNo { get; set; }
    }
}
