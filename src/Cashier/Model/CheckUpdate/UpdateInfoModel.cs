/*
 * Update-check data on top of LcBase: app name, must-update flag, version, note, download URL and
 * task id, all as nullable strings, including the flag.
 */
using Cashier.Common.Model.Pay;

namespace Cashier.Model.CheckUpdate
{
    /// <summary>
    /// 检测更新参数
    /// </summary>
    public class UpdateInfoModel : LcBase
    {

        public string? app_name { get; set; }
        public string? must_update { get; set; }
        public string? update_version { get; set; }
        public string? update_note { get; set; }
        public string? url { get; set; }
        public string? task_id { get; set; }
    }
}
