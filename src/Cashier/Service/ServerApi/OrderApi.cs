/*
 * Uploads a shift and its detail lines to the server. The entity converter builds a V2 upload
 * model, which is serialized to JSON and posted with the shared token as authorization. The reply
 * is read as a common response, and success is reported only when its code reads "200".
 */
using Cashier.Infrastructure.Model;
using System;
using System.Collections.Generic;
using Cashier.Model;
using Cashier.Model.Common.Converter;
using Cashier.Infrastructure.Global;
using Cashier.Service.Http;
using Cashier.Common.Share;
using Newtonsoft.Json;
using Cashier.Model.DbEntity;
using NLog;

namespace Cashier.Service.ServerApi
{
    public class OrderApi
    {
        public bool UploadShiftLog(PosShiftLog shiftLog, List<ShiftItem> shiftItems)
        {
            //上传到服务器：将班次及班次明细转为上传模型
            ShiftTicketsUploadModelV2 uploadModel = EntityConverter.ToShiftTicketsUploadModelV2(shiftLog, shiftItems);
            PostRequestParameter parameter = new PostRequestParameter
            {
                AuthorizationPar = ShareData.Token,
                IsAuthorization = true,
                ServiceAddress = Consts.Api,
                ReqAddress = "user/v2/pos/shiftticket",
                ReqEntity = JsonConvert.SerializeObject(uploadModel)
            };

            // A null or empty reply counts as a failed upload and returns false rather than
            // throwing.
            string resultStr = HttpHelper.HttpWebApiPost(parameter);

            if (!string.IsNullOrEmpty(resultStr))
            {
                var apiResult = JsonConvert.DeserializeObject<ApiCommonResponse>(resultStr);
                if (apiResult != null)
                {
                    var result = apiResult.code.ToString();
                    // The code is compared as text, so a numeric 200 and a string "200" both pass.
                    // Any other code, or a reply that deserializes to null, falls through to
                    // false.
                    if ("200".Equals(result))
                    {
                        return true;
                    }
                }
            }

            return false;


        }
    }
}
