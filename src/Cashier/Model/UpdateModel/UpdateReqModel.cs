/*
 * Shapes for a version check. UpdateReqModel is a signed request carrying app, tenant and current
 * version plus nonce, timestamp and signature. UpdateGetModel is the reply describing a published
 * version: its file, size, check value, minimum version and whether upload is forced.
 */
namespace Cashier.Model.UpdateModel
{
    public class UpdateReqModel 
    {
    public string appSign { get; set; }

    public string nonce { get; set; }

    public string sign { get; set; }

    public long tenantId { get; set; }

    /// <summary>
    /// Timestamp kept as a string, so no format is applied here.
    /// </summary>
    public string timestamp { get; set; }

    public string version { get; set; }

    public string signMap { get; set; }

    }

    public class UpdateGetModel
    {
        public string appSign { get; set; }

        public bool appStatus { get; set; }

        public string checkNum { get; set; }

        public string createDate { get; set; }

        public string createUser { get; set; }

        public string fileName { get; set; }

        public bool forceUpload { get; set; }

        public long id { get; set; }

        /// <summary>
        /// File length as int, which cannot hold values above int.MaxValue.
        /// </summary>
        public int length { get; set; }

        public string memo { get; set; }

        public string minVersionNum { get; set; }

        public string modifyDate { get; set; }

        public string modifyUser { get; set; }

        public string terminalType { get; set; }

        public int upgradeType { get; set; }

        public string uploadFile { get; set; }

        public string uploadLog { get; set; }

        public string versionNum { get; set; } 

        public int versionType { get; set; }
    }
}
