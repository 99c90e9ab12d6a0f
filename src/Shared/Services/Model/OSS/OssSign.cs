/*
 * Response envelope for a signing request: status, trace number, message, and the payload either
 * as raw text in Data or as a parsed OSSResult in DataObject; OSSResult holds a key pair, security
 * token and expiration as strings.
 */
namespace Shared.Services.Model.OSS
{
    public class OssSign
    {
        public bool success { get; set; }

        public string? trace_no { get; set; }

        public string? message { get; set; }

        public string? Data { get; set; }

        public OSSResult? DataObject { get; set; }

        public string? key_sign { get; set; }
    }


    public class OSSResult
    {
        public string? accessKeyId { get; set; }

        public string? accessKeySecret { get; set; }

        public string expiration { get; set; }

        public string securityToken { get; set; }

    }
}
