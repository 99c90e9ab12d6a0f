/*
 * Plain data shapes for posting a text or file message and for reading the reply to an upload,
 * plus a record of the app, merchant, store and terminal that a diagnosis concerns. The only links
 * between them are by type: FileInformation wraps an UploadFile and Message wraps a Text. A
 * ReturnObject's media_id is a string, like UploadFile.media_id.
 */
using System.Collections.Generic;

namespace Shared.Services.Model.Diagnosis
{
    public class FileInformation
    {
        public string msgtype { get; set; }
        public UploadFile file { get; set; }
    }
    public class Message
    {
        public string msgtype { get; set; }

        public Text text { get; set; }
    }

    public class ReturnObject
    {
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public string type { get; set; }
        public string media_id { get; set; }
        public string created_at { get; set; }
    }

    public class SystemDiagnosticsInfo
    {
        /// <summary>
        /// 当前应用名称
        /// </summary>
        public string AppName { get; set; }
        /// <summary>
        /// 当前应用版本号
        /// </summary>
        public string AppVersion { get; set; }
        /// <summary>
        /// 域名 key
        /// </summary>
        public string UrlKey { get; set; }
        /// <summary>
        /// 商户号
        /// </summary>
        public string MerchantNo { get; set; }

        /// <summary>
        /// 硬件终端号
        /// </summary>
        public string TerminalNo { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string StoreName { get; set; }

        /// <summary>
        /// 门店号
        /// </summary>

        public string StoreCode { get; set; }

        /// <summary>
        /// 系统自定义的POSID
        /// </summary>
        public string PosNo { get; set; }
    }

    public class Text
    {
        public string content { get; set; }
        
        /// <summary>
        /// Nullable, so a message may carry no list of names to mention.
        /// </summary>
        public List<string>? mentioned_list { get; set; }
    }

    public class UploadFile
    {
        public string media_id { get; set; }
    }
}
