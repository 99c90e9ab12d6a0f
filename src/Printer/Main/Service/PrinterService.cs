/*
 * Wraps the backend's cloud printer endpoints: it adds, updates, deletes, fetches one device,
 * lists devices, looks up a serial number and checks binding. It also reads a general device list.
 * Every method except QueryDeviceList builds a signed body with BuildPrinterRequest, posts it
 * through MiveDorHttpClient and reads a success flag plus a data payload from the JSON reply.
 * Signing and headers read Global.UserInfo and PosInfo.PosToken, so a logged-in user must exist
 * before any call. AddPrinterAsync first calls QueryCloudBySn to get brand and model ids. Most
 * methods catch and log failures and return false, null or a zeroed tuple instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Printer.Model;
using Printer.Model.Printer;
using Printer.Service.Abstract;
using System.Windows;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Shared.Language.Helper;
using NLog;
using Cashier.Common.Http;
using System.Net.Http;
using Cashier.Common.Toast;
using Printer.Model.Enums;
using Printer.Model.Http.Printer.Response;

namespace Printer.Main.Service
{
    /// <summary>
    /// Stateless apart from the shared logger; every call builds a fresh body with a new trace
    /// number, so one instance can be reused for any number of requests.
    /// </summary>
    public class PrinterService : AbstractService
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public PrinterService()
        {

        }

        /// <summary>
        /// 云打印机添加（统一入口，云打机设备统一类型）
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="printKey">打印密钥（单据解密用，传给后台）</param>
        /// <returns></returns>
        public async Task<(bool success, long deviceId, long brandId)> AddPrinterAsync(PrinterBaseModel printer,string printKey="")
        {
            // Only cloud printers go to the backend; any other printer model returns (false, 0, 0)
            // without a network call.
            if (printer is not CloudReceiptPrinter cloudOne)
            {
                return (false, 0, 0);
            }
            
            try
            {
                // 先从已保存的SN查询获取准确的 BrandId 和 ModelId（本地保存的值可能不准确）
                _logger.Info($"[PrinterService.AddPrinterAsync] 开始从SN查询品牌信息: Sn={cloudOne.CloudSn}, 当前BrandId={cloudOne.BrandId}, 当前ModelId={cloudOne.ModelId}");
                // QueryCloudBySn can return null (exception or empty reply), a tuple with null
                // data, or a tuple with data, so every access below is null-guarded.
                var queryResult = await QueryCloudBySn(cloudOne.CloudSn);
                _logger.Info($"[PrinterService.AddPrinterAsync] QueryCloudBySn返回: Success={queryResult?.Item1}, HasData={queryResult?.Item2 != null}");
                
                // 优先使用SN查询返回的值，只有查询失败时才降级使用本地值
                var querySuccess = queryResult != null && queryResult.Item1 && queryResult.Item2 != null;
                // The server values are used only when the lookup succeeded and returned data. For
                // example, server BrandId 12 with ModelId null and a local ModelId of 7 gives
                // brand 12 and model 7. A failed lookup uses both local values.
                long correctBrandId = querySuccess ? queryResult.Item2.BrandId : cloudOne.BrandId;
                long correctModelId = querySuccess ? (queryResult.Item2.ModelId ?? cloudOne.ModelId) : cloudOne.ModelId;
                
                if (querySuccess)
                {
                    _logger.Info($"[PrinterService.AddPrinterAsync] 从SN查询获取品牌信息: BrandId={correctBrandId}, ModelId={correctModelId}, BrandName={queryResult.Item2.BrandName}");
                }
                else
                {
                    _logger.Warn($"[PrinterService.AddPrinterAsync] SN查询失败，使用本地值: BrandId={correctBrandId}, ModelId={correctModelId}, Sn={cloudOne.CloudSn}");
                }
                
                // BrandId/ModelId 校验
                if (correctBrandId <= 0 || correctModelId <= 0)
                {
                    // Non-positive ids stop the request here with no toast, so the caller only
                    // sees false.
                    _logger.Warn($"[PrinterService.AddPrinterAsync] BrandId=0 或 ModelId=0，提交后端可能导致容量类型为0，暂阻止提交: Sn={cloudOne.CloudSn}");
                    return (false, 0, 0);
                }
                
                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/print/device/add");
                // deviceSubType is "2" for label printers and "1" otherwise. labelDirection takes
                // the printer's Direction only for label printers and is fixed to "1" for receipt
                // printers. Some values are sent as strings and others as ints, exactly as built
                // here.
                var requestData = new Dictionary<string, object>
                {
                    ["connectionType"] = cloudOne.PrintConnectType.ToString(),
                    ["deviceName"] = cloudOne.ShowName,
                    ["deviceSn"] = cloudOne.CloudSn,
                    ["deviceSubType"] = cloudOne.IsLabelPrinter ? "2" : "1",
                    ["modelId"] = correctModelId.ToString(),
                    ["terminalType"] = "0",
                    ["devicePrintWidth"] = (int)cloudOne.PaperWidth,
                    ["paperLinesNum"] = cloudOne.PaperLines,
                    ["paperCutType"] = (int)cloudOne.CutWay,
                    ["brandId"] = correctBrandId.ToString(),
                    ["paperLenWid"] = ConvertLabelWidthToApiFormat(cloudOne.LabelWidth),
                    ["labelDirection"] = cloudOne.IsLabelPrinter ? ((int)cloudOne.Direction).ToString() : "1"
                };

                // printKey is added only for connect type 5. For every other type the key is left
                // out entirely, even if a value was passed.
                if (cloudOne.PrintConnectType == 5)
                {
                    requestData["printKey"] = printKey;
                }

                // The fields are serialized to a JSON string and wrapped under "data".
                // BuildPrinterRequest then takes its "data" branch and uses this string as-is
                // instead of serializing it again.
                var body = new Dictionary<string,object>() { {"data" , JsonConvert.SerializeObject(requestData) } };

                var (requestJson, headers) = BuildPrinterRequest(body);
                var responseText = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestJson, headers);

                if (!string.IsNullOrEmpty(responseText))
                {
                    var response = JsonConvert.DeserializeObject<ApiResponse>(responseText);
                    if (response?.Success == true)
                    {
                        // A success reply with missing or unparsable data still returns true, with
                        // a device id of 0.
                        var icdeviceId = response.Data?.ToDynamicObject<BindStrategyResp>()?.DeviceId ?? 0;
                        _logger.Info($"云打印机添加成功: DeviceId={icdeviceId}, SN={cloudOne.CloudSn}");
                        return (true, icdeviceId, correctBrandId); // 返回品牌ID，用于更新本地打印机
                    }
                    else
                    {
                        // Only a backend failure shows a toast. An empty reply or an exception
                        // falls through to (false, 0, 0) with at most a log entry.
                        Toast.Show(response?.Message, MessageBoxImage.Warning); 
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"添加打印机异常: {ex.Message}", ex);
            }
            
            return (false, 0, 0);
        }

        /// <summary>
        /// 编辑打印机
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public async Task<bool> EditPrinterAsync(PrinterBaseModel printer)
        {
            if (printer is not CloudReceiptPrinter cloudOne) { return false; }
            try
            {
                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/print/device/update");

                // Unlike the add path, this sends the locally stored BrandId without a serial
                // lookup. The anonymous object keeps its C# property names (Id, ShowName, CloudSn,
                // Type, BrandId) as JSON keys.
                var dic = new Dictionary<string, object>() { { "data", JsonConvert.SerializeObject(new { cloudOne.Id, cloudOne.ShowName, CloudSn = cloudOne.CloudSn.ToString() ?? "", Type = cloudOne.Type, BrandId = cloudOne.BrandId }) } };
                
                var (requestJson, headers) = BuildPrinterRequest(dic);
                var responseText = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestJson, headers);

                if (!string.IsNullOrEmpty(responseText))
                {
                    // Only the Success flag of the reply is read; any returned data is ignored.
                    var response = JsonConvert.DeserializeObject<AddDeviceResp>(responseText);
                    if (response?.Success == true) return true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"编辑打印机失败: {ex.Message}", ex);
            }

            return false;
        }

        /// <summary>
        /// 删除打印机
        /// </summary>
        /// <param name="deviceId">设备ID</param>
        /// <returns>true 成功，false 失败</returns>
        public async Task<bool> DeletePrinterAsync(long deviceId)
        {
            try
            {
                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/print/device/delete");
                // No "data" key is present, so BuildPrinterRequest serializes the whole
                // dictionary. Id 123 is sent as data {"deviceId":123}.
                var dic = new Dictionary<string, object>() { { "deviceId", deviceId } };
                var (requestJson, headers) = BuildPrinterRequest(dic);
                var responseText = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestJson, headers);

                if (!string.IsNullOrEmpty(responseText))
                {
                    var response = JsonConvert.DeserializeObject<AddDeviceResp>(responseText);
                    if (response?.Success == true) return true; 
                }
            }
            catch (Exception ex) 
            {
                _logger.Error($"删除打印机失败: {ex.Message}", ex);
            }

            return false;
        }

        /// <summary>
        /// 查询打印机详情
        /// </summary>
        /// <param name="deviceId">设备ID</param>
        /// <returns></returns>
        public async Task<QueryModelResp?> GetPrinterByIdAsync(long deviceId)
        {
            try
            {
                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/print/device/info");
                var dic = new Dictionary<string, object>() { { "deviceId", deviceId } };
                var (requestJson, headers) = BuildPrinterRequest(dic);
                var responseText = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestJson, headers);

                if (!string.IsNullOrEmpty(responseText))
                {
                    // Parsed as dynamic so the success and data fields can be checked by their
                    // lowercase names. The data token is then turned back into JSON text and
                    // deserialized into the typed model.
                    var response = JsonConvert.DeserializeObject<dynamic>(responseText);
                    if (response != null && response.success == true && response.data != null)
                    {
                        return JsonConvert.DeserializeObject<QueryModelResp>(response.data.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"查询打印机详情失败: {ex.Message}", ex);
            }
            // Null covers every failure: an exception, an empty reply, success false, or missing
            // data.
            return null;
        }

        /// <summary>
        /// 查询打印机列表
        /// </summary>
        /// <returns></returns>
        public async Task<List<QueryDeviceResp>> QueryDeviceList()
        {
            // This request does not use BuildPrinterRequest. It sends api_ver "131", a fixed data
            // of connectionType 0 and no terminal_no, and targets the /open/base path rather than
            // /open/print.
            var result = new List<QueryDeviceResp>();
            // 构建品牌请求体
            var bodyBrand = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data", "{\"connectionType\": 0}" },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "sign_type", "4" },
                { "pos_no", Global.UserInfo.user_info.posNo.ToString() },
                { "user_id", Global.UserInfo.userId.ToString() },
            };
            var headersBrand = new Dictionary<string, string>
            {
                { "Authorization", Global.UserInfo.loginToken},
                { "Language",LocalizationHelper.ReturnFormat() }
            };
            // The signature is computed from the entries present at this point, so key_sign is the
            // last field added.
            bodyBrand.Add("key_sign", KeySignUtil.KeySign(bodyBrand, PosInfo.PosToken));

            var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/base/device/queryList");
            var responseText = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, JsonConvert.SerializeObject(bodyBrand), headersBrand);

            var response = JsonConvert.DeserializeObject<DistributedResponseBase<string>>(responseText);
            // A null parse returns null, while success false or empty Data returns an empty list.
            // The send and this parse are outside the try block, so their exceptions reach the
            // caller.
            if (response == null) { return null; }
            if (response.Success && !string.IsNullOrEmpty(response.Data))
            {
                try
                {
                    // Data is itself a JSON string, so the list is decoded a second time. If
                    // parsing throws, the empty list is kept.
                    result = JsonConvert.DeserializeObject<List<QueryDeviceResp>>(response.Data);
                }
                catch (Exception ex)
                {
                    _logger.Error($"解析设备列表失败: {ex.Message}", ex);
                }
            }

            return result;
        }

        /// <summary>
        /// 查询打印机列表
        /// </summary>
        /// <returns>成功返回打印机列表，失败返回null（避免误覆盖本地数据）</returns>
        public async Task<List<Printer.Model.QueryModelResp>?> GetPrinterList()
        {
            var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/print/device/list");
            // The empty dictionary has no "data" key, so BuildPrinterRequest sends data as "{}".
            var requestData = new Dictionary<string, object>();
            
            try
            {
                var (requestJson, headers) = BuildPrinterRequest(requestData);
                var responseText = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestJson, headers);
                
                if (!string.IsNullOrEmpty(responseText))
                {
                    var response = JsonConvert.DeserializeObject<ApiResponse>(responseText);
                    if (response?.Success == true && response.Data != null)
                    {
                        // A payload that deserializes to null becomes an empty list. A non-null
                        // result therefore always means the call succeeded, and null always means
                        // failure, which lets callers keep local data when the request fails.
                        return JsonConvert.DeserializeObject<List<Printer.Model.QueryModelResp>>(response.Data.ToString()) ?? new List<Printer.Model.QueryModelResp>();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"获取打印机列表失败: {ex.Message}", ex);
            }
            return null; // 区分网络异常和空列表
        }

        /// <summary>
        /// Looks up a device by serial number with three outcomes: (true, data) on success,
        /// (success flag, null) when the backend fails or returns no data, and null on an exception
        /// or empty reply. Success with null data yields (true, null), so callers must also check
        /// Item2.
        /// </summary>
        public async Task<Tuple<bool, DeviceSnoResp>> QueryCloudBySn(string sn)
        {
            var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/print/device/snoQuery");
            var requestData = new Dictionary<string, object>
            {
                { "sno", sn }
            };
            
            try
            {
                var (requestJson, headers) = BuildPrinterRequest(requestData);
                var responseText = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestJson, headers);
                
                if (!string.IsNullOrEmpty(responseText))
                {
                    var response = JsonConvert.DeserializeObject<ApiResponse>(responseText);
                    if (response?.Success == true && response.Data != null)
                    {
                        var data = response.Data.ToDynamicObject<DeviceSnoResp>();
                        
                        return new Tuple<bool, DeviceSnoResp>(response.Success, data);
                    }
                    return new Tuple<bool, DeviceSnoResp>(response?.Success ?? false, null);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"查询云打印机信息失败: {ex.Message}", ex);
            }

            return null;
        }

        /// <summary>
        /// 云打绑定查询
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public async Task<string> QueryCloudDeviceBind(string sn)
        {
            var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/print/device/isBind");
            var requestData = new Dictionary<string, object>
            {
                { "deviceSno", sn }
            };

            try
            {
                var (requestJson, headers) = BuildPrinterRequest(requestData);
                var responseText = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestJson, headers);
                if (!string.IsNullOrEmpty(responseText))
                {
                    var response = JsonConvert.DeserializeObject<ApiResponse>(responseText);
                    if (response?.Success == true && response.Data != null)
                    {
                        // On success the terminalNo field is returned, and it can be null if
                        // absent. If the data is not a JSON object, JObject.Parse throws and the
                        // catch below returns an empty string.
                        return Newtonsoft.Json.Linq.JObject.Parse(response.Data.ToString())?["terminalNo"]?.Value<string>();
                    }
                    // On failure the backend message, or a fixed fallback text, is returned
                    // through the same string. A caller cannot tell a terminal number from an
                    // error message by type alone.
                    return response?.Message ?? "查询绑定状态失败";
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"查询云打印机绑定状态失败: {ex.Message}", ex);
            }

            // An empty string here means an exception or an empty reply, not an unbound device.
            return string.Empty;
        }

        /// <summary>
        /// 构建打印机请求头和请求体
        /// </summary>
        /// <param name="data">请求数据</param>
        /// <returns>请求头和JSON请求体的元组</returns>
        private (string requestJson, Dictionary<string, string> headers) BuildPrinterRequest(Dictionary<string, object>? data)
        {
            // 构建请求体（data 必须是 JSON 字符串，与后端一致）
            var bodyBrand = new Dictionary<string, string>
            {
                { "api_ver", "100" },
                { "sign_type", "4" },
                { "terminal_no", Global.UserInfo.terminalNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId },
                { "pos_no", Global.UserInfo.user_info.posNo }
            };

            // When the caller already has a "data" key, its value is cast to string and used
            // alone; any other keys in that dictionary are dropped. A non-string value there
            // throws InvalidCastException.
            if (data != null && data.ContainsKey("data"))
            {
                bodyBrand.Add("data", (string)data["data"]);
            }
            else if (data != null)
            {
                // Otherwise the whole dictionary becomes the data string, with null values
                // omitted. A null dictionary leaves the data field out of the body.
                bodyBrand.Add("data", JsonConvert.SerializeObject(data, new JsonSerializerSettings { Formatting = Formatting.None, NullValueHandling = NullValueHandling.Ignore }));
            }

            _logger.Debug($"BuildPrinterRequest 签名前 keys={string.Join(",", bodyBrand.Keys)}");

            // 生成签名
            bodyBrand.Add("key_sign", KeySignUtil.KeySign(bodyBrand, PosInfo.PosToken));

            // 构建请求头
            var headersBrand = new Dictionary<string, string>
            {
                { "Authorization", Global.UserInfo.loginToken},
                { "Language",LocalizationHelper.ReturnFormat() }
            };

            // The body is serialized after key_sign has been added, so the signature is sent as
            // one of the body fields. The headers carry the login token and the current language
            // format.
            var requestJson = JsonConvert.SerializeObject(bodyBrand, Formatting.None);
            _logger.Debug($"BuildPrinterRequest 返回值 - requestJson length={requestJson.Length}, headers count={headersBrand.Count}");
            return (requestJson, headersBrand);
        }

        /// <summary>
        /// 将 LabelWidth 枚举转换为后端需要的宽高格式（如 "60*40"）
        /// </summary>
        private static string ConvertLabelWidthToApiFormat(LabelWidth labelWidth)
        {
            // Maps each label size to a "width*height" string. For example, Paper60_40 becomes
            // "60*40". Any value not listed falls back to "40*30", the same as Paper40_30, so
            // receipt printers also send "40*30" unless their LabelWidth matches another case.
            switch (labelWidth)
            {
                case LabelWidth.Paper40_30: return "40*30";
                case LabelWidth.Paper50_30: return "50*30";
                case LabelWidth.Paper50_40: return "50*40";
                case LabelWidth.Paper40_50: return "40*50";
                case LabelWidth.Paper40_60: return "40*60";
                case LabelWidth.Paper30_50: return "30*50";
                case LabelWidth.Paper40_40: return "40*40";
                case LabelWidth.Paper60_40: return "60*40";
                case LabelWidth.Paper30_40: return "30*40";
                default: return "40*30";
            }
        }
	}
}
