/*
 * Asks the update server whether a newer client version exists. It posts a signed request with the
 * current version and the branch number from OemParameters, then parses the reply into
 * UpdateInfoModel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cashier.Common.Config;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Model.CheckUpdate;
using Newtonsoft.Json;
using Cashier.Service.Interface;
using Cashier.Common;

namespace Cashier.Service.HttpRequest
{
    public class VersionCheckService : BaseService, IVersionCheckService
    {

        public async Task<UpdateInfoModel> PC_CheckUpdate(string version, string mac)
        {
            string branchNo = OemParameters.BRANCH_NO;
            string token = OemParameters.DEV_TOKEN;


            var dirs = new Dictionary<string, string>
            {
                {"api_version", "100"},
                {"branch_no", branchNo},
                {"trace_no", Guid.NewGuid().ToString("N")},
                {"cur_version",version}
            };

            // The device is identified by terminal number when one is set and by MAC otherwise;
            // only one of the two is sent.
            if (!string.IsNullOrWhiteSpace(PosInfo.TerminalNo))
            {
                dirs.Add("terminal_no", PosInfo.TerminalNo);
            }
            else
            {
                dirs.Add("terminal_mac", mac);
            }
            // Signed with OemParameters.DEV_TOKEN after the identifying field is added, so the
            // signature covers whichever one was chosen.
            dirs.Add("key_sign", KeySign(dirs, token));
            return await MiveDorHttpClient.LcPostAsync<UpdateInfoModel>(
                UrlHelper.CreateUrl(ApplicationConfig.VersionCheckAddress, "api/device/checkupdate"), JsonConvert.SerializeObject(dirs));
        }
    }
}
