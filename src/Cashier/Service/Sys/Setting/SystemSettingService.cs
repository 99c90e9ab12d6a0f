/*
 * Reads and writes rows of the pos_system_setting table and keeps the machine clock in step with
 * an outside time source. Setting lookups build SQL filters with single quotes doubled and skip
 * rows whose deleteFlag is set. Dictionary lists are found by looking up a parent row by key, then
 * taking its child rows by parentId. Time sync tries each NTP host in list order and stops at the
 * first success; after a failed NTP query it can fall back to a signed HTTP call to the pay
 * server. Every success goes through SyncTimeCore, which updates tick-count bookkeeping in
 * GlobalData before setting the Windows local time and running the callback.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Data.DAL;
using Cashier.Infrastructure.Helper;
using Cashier.Model;
using Cashier.Model.Common.Converter;
using Cashier.Model.DbEntity;
using Infrastructure.Enums;
using Newtonsoft.Json;
using NLog;
using Shared.Model.Response;
using System.Net.Http;
using System.Runtime.InteropServices;

namespace Cashier.Service.Sys.Setting;
public class SystemSettingService
{
    #region 表实体类
    private readonly EntityBaseDAL<SystemSetting> _systemSettingDal = new EntityBaseDAL<SystemSetting>();
    public SystemSetting GetSystemSettingByKey(string key)
    {
        // The key goes through EscapeSql, so a quote in it stays inside the string literal of the
        // filter.
        return _systemSettingDal.GetByWhere("baseKey='" + EscapeSql(key) + "' and deleteFlag=0 ");
    }

    public int SetSystemSettingByKey(string baseKey, string baseValue)
    {
        // There is no deleteFlag filter, so rows with this key are updated even if flagged
        // deleted; the result is whatever ExecuteNonQuery reports.
        string sql = $"update pos_system_setting set baseValue='{EscapeSql(baseValue)}' where baseKey ='{EscapeSql(baseKey)}' ";
        return _systemSettingDal.ExecuteNonQuery(sql);
    }

    public List<SystemSetting> GetAllSystemSettings() 
    {
        // Every row is loaded first, and deleted ones are dropped in memory.
        return _systemSettingDal.GetAll().Where(o => !o.DeleteFlag).ToList();
    }

    public List<SystemSetting> GetSystemSettingsByParentKey(string parentKey) 
    {
        SystemSetting? system = GetSystemSettingByKey(parentKey);
        if (system != null)
        {
            // Child rows point at the parent through parentId; an unknown parent key gives an
            // empty list rather than null.
            return _systemSettingDal.GetListByWhere($"parentId={system.ID} and deleteFlag=0 ");
        }
        return new List<SystemSetting>();
    }  


    public List<UploadSubjectInfoMode> GetGiftReasons() 
    {
        return GetDataDictionary("reasons_for_gift");
    }

    public List<UploadSubjectInfoMode> GetReturnReasons()
    {
        return GetDataDictionary("reasons_for_return");
    }

    public List<UploadSubjectInfoMode> GetMallRejectReasons()
    {
        return GetDataDictionary("mall_reasons_for_return");
    }

    /// <summary>
    /// Shared by the reason and courier getters; each passes the key of a parent row whose children
    /// become the list entries.
    /// </summary>
    private List<UploadSubjectInfoMode> GetDataDictionary(string parentKey)
    {
        var settings = GetSystemSettingsByParentKey(parentKey);
        return settings.ToUploadSubjectInfoModeList();
    }

    public List<UploadSubjectInfoMode> GetCourierCompanys()
    {
        return GetDataDictionary("courier_services_company");
    }

    public T GetConfigModel<T>(string key)
    {
        var modelJson = GetConfigValue(key);
        // A null or empty value yields default(T), such as null for a class or 0 for int, instead
        // of a JSON parse error.
        if (string.IsNullOrEmpty(modelJson)) return default;
        return JsonConvert.DeserializeObject<T>(modelJson);
    }

    public string GetConfigValue(string key)
    {
        if (key.IsNullOrEmpty()) throw new ArgumentNullException(nameof(key));
        string sql = "select * from pos_system_setting where [baseKey] = '" + EscapeSql(key) + "' and deleteFlag=0 ";
        var setting = _systemSettingDal.GetBySql(sql);
        // Returns null when no non-deleted row matches.
        return setting?.baseValue;
    }

    private static string EscapeSql(string value)
    {
        // Doubles each single quote, so O'Neil becomes O''Neil; null stays null.
        return value?.Replace("'", "''");
    }

    #endregion

    #region 同步服务器时间
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    private static List<string> ntpServices = new List<string>
    {
        "ntp1.aliyun.com",
        "ntp1.tencent.com",
        "ntp.huaweicloud.com",
        "ntp1.baidu.com",
        "ntp.ntsc.ac.cn"
    };

    public async Task CheckLocalTimeAsync(Action OnSuccess = null, bool isQueryApi = true)
    {
        // If every host fails, the loop just ends and nothing is thrown.
        foreach (var service in ntpServices)
        {
            if (await GetServiceTime(service, OnSuccess, isQueryApi))
            {
                break;
            }
        }
    }

    private async Task<bool> GetServiceTime(string service, Action OnSuccess = null, bool isQueryApi = true)
    {

        try
        {
            var ntpClient = new GuerrillaNtp.NtpClient(service);
            // Each query is cancelled after three seconds, and the cancellation lands in the catch
            // below like any other failure.
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(3));
            var ntpData = await ntpClient.QueryAsync(cts.Token);
            var currentTime = ntpData.Now.LocalDateTime;
            SyncTimeCore(currentTime, OnSuccess);

            return true;
        }
        catch (Exception)
        {
        }
        // With isQueryApi true, the HTTP fallback runs after every failed host, so the API may be
        // called once per host until one attempt succeeds.
        if (!isQueryApi) return false;
        return await GetServerTime(OnSuccess);
    }

    
    public async Task<bool> GetServerTime(Action OnSuccess = null)
    {
        try
        {
            if (GlobalData.Instance.CurAppType == AppChannelType.MT)
            {
                return false;
            }
            string res = await QueryServerTimeApi();
            if (!string.IsNullOrEmpty(res))
            {
                ServiceDateTimeResultModel resModel = JsonConvert.DeserializeObject<ServiceDateTimeResultModel>(res);
                // Both codes must be "01" and currenttime1 must parse; otherwise the method
                // returns false.
                if (resModel != null
                    && resModel.result_code == "01"
                    && resModel.return_code == "01"
                    && DateTime.TryParse(resModel.currenttime1, out DateTime localDateTime))
                {
                    SyncTimeCore(localDateTime, OnSuccess);
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Warn("HTTP API 获取时间也失败：" + ex.Message);
        }

        return false;
    }
    public Task<string> QueryServerTimeApi()
    {
        try
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("merchant_no", PosInfo.MerchantNo);//商户号
            param.Add("terminal_id", ((LoginConfirmResultData)Global.UserInfo).terminalNo);//设备号

            param.Add("trace_no", Guid.NewGuid().ToString("N"));//订单号
            // The signature is computed over the three fields already added, so it must come after
            // them and is not part of its own input.
            param.Add("key_sign", KeySignUtil.KeySign(param, PosInfo.Token));//签名

            var url = UrlHelper.CreateUrl(ApplicationConfig.Pay, "openpos/100/getcurrentsystime");
            return MiveDorHttpClient.SendAsync(HttpMethod.Post, url, param.ToJson());
        }
        catch (Exception)
        {
            _logger.Error("接口获取服务器时间失败");
            // Only exceptions thrown while building the request land here, such as a failed cast
            // of UserInfo; the empty string makes GetServerTime return false, while failures
            // inside the returned task reach GetServerTime's catch.
            return Task.FromResult(string.Empty);
        }
    }

    private void SyncTimeCore(DateTime now, Action OnSuccess)
    {
        int localTickCount = Environment.TickCount;
        // Zero means no sync has happened yet, so the first success anchors the start time and
        // start tick.
        if (GlobalData.CheckStartTickCount == 0)
        {
            GlobalData.CheckStartDateTime = now;
            GlobalData.CheckStartTickCount = localTickCount;
            GlobalData.TotalAccumulatedMs = 0;
        }
        else
        {
            // In the default unchecked context, unsigned subtraction survives TickCount wrapping:
            // last = int.MaxValue - 10 and now = int.MinValue + 5 give 16 ms.
            uint diff = (uint)(localTickCount - GlobalData.LastSyncTickCount);
            GlobalData.TotalAccumulatedMs += diff;
        }
        GlobalData.LastSyncTickCount = localTickCount;
        // The callback runs after this call returns even when setting the clock failed, because
        // SetLoaclTime only logs the failure.
        SetLoaclTime(now);

        if (OnSuccess != null)
        {
            OnSuccess();
        }
    }

    private static void SetLoaclTime(DateTime currentTime)
    {
        Win32Func.SystemTime st = new();
        st.year = Convert.ToUInt16(currentTime.Year);
        st.month = Convert.ToUInt16(currentTime.Month);
        st.day = Convert.ToUInt16(currentTime.Day);
        st.dayOfWeek = Convert.ToUInt16(currentTime.DayOfWeek);
        st.minute = Convert.ToUInt16(currentTime.Minute);
        st.second = Convert.ToUInt16(currentTime.Second);
        st.milliseconds = Convert.ToUInt16(currentTime.Millisecond);
        var hour = currentTime.Hour;
        if (hour < 0)
        {
            hour = 24; //时区调整
            st.day = Convert.ToUInt16(currentTime.Day - 1);
            st.dayOfWeek = Convert.ToUInt16(currentTime.DayOfWeek - 1);
        }
        else
        {
            st.day = Convert.ToUInt16(currentTime.Day);
            st.dayOfWeek = Convert.ToUInt16(currentTime.DayOfWeek);
        }
        st.hour = Convert.ToUInt16(hour);

        // A false result is not thrown; the Win32 error code is fetched right away and written to
        // the log.
        var resBool = Win32Func.SetLocalTime(ref st);
        if (!resBool)
        {
            //写日志
            var marshal = Marshal.GetLastWin32Error();

            LogManager.GetCurrentClassLogger().Error("同步本地时间失败：" + marshal);
        }

    }
    #endregion
}
