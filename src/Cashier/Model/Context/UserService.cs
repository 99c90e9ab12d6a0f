/*
 * Stores the cashier's local login state and device settings. Most values go through
 * DictionaryService as string key-value config: booleans are written as "1" or "0", lists and
 * objects are serialized as JSON with Newtonsoft, and the activation record is AES-encrypted with
 * OemParameters.ActiveToken. Login history and per-user permissions live in their own tables
 * through EntityBaseDAL, and each is saved as an upsert. Several getters and setters also copy
 * values into Global or GlobalData, so in-memory state follows whichever call ran last. An
 * activation record is accepted only when it matches the device and the pos or terminal number
 * stamped on it by SaveActiveStatus, so Global.DeviceInfo and Global.UserInfo must be loaded
 * first.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Data.DAL;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Helper;
using Cashier.Model;
using Cashier.Model.DbEntity;
using Cashier.Service.ServerApi;
using Cashier.Service.ServerApi.Model;
using Cashier.Service.Sys;
using Mapster;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Cashier.Model.Login;
using Cashier.Common;
using Cashier.Common.Model;
using Cashier.Model.Context;
using Cashier.Common.Extens;
using Cashier.Model.Obtarex;
using Cashier.Common.Enums;
using Cashier.Infrastructure.Global;
using System.Data;
using Cashier.Infrastructure.Model;

namespace Cashier.Model.Context
{
    public class UserService
    {
        #region 字段
        /// <summary>
        /// Each instance creates its own data-access and helper objects; none are passed in from
        /// outside.
        /// </summary>
        readonly EntityBaseDAL<PosWorker> _userDal = new EntityBaseDAL<PosWorker>();
        readonly DictionaryService _dictionaryService = new DictionaryService();
        readonly CommonMethods _commonMethods = new CommonMethods();
        readonly UserApi _userApi = new UserApi();
        #endregion


        /// <summary>
        /// 获取最后一次登陆信息
        /// </summary>
        /// <returns></returns>
        public LoginResultModel GetLastLoginInfo()
        {
            // Returns the LoginResultModel that SaveLastLoginInfo last wrote as JSON under
            // "LastLoginInfo".
            return _dictionaryService.GetConfigModel<LoginResultModel>("LastLoginInfo");
        }

        /// <summary>
        /// 保存最后一次登陆信息
        /// </summary>
        /// <returns></returns>
        public void SaveLastLoginInfo(LoginResultModel loginResultModel)
        {
            _dictionaryService.SaveConfigJson("LastLoginInfo", loginResultModel);
        }

        public bool IsRememberAccount()
        {
            // A value saved on this device takes priority; the application config key
            // "isRememberAccount" is consulted only when nothing is stored, and either result then
            // goes through ToBoolean(false).
            string result = _dictionaryService.GetConfigValue("RememberAccount");
            if(result.IsNullOrEmpty())
            {
                result = ConfigUtils.GetConfig("isRememberAccount");
            }

            return result.ToBoolean(false);
        }

        public void SaveRememberAccount(bool value)
        {
            // Boolean switches in this class are stored as "1" or "0", and the matching getters
            // read them back through ToBoolean.
            var val = value ? "1" : "0";
            _dictionaryService.SaveConfig("RememberAccount", val);
        }
        private readonly EntityBaseDAL<pos_user_login_data> _userLoginHistoryDal = new EntityBaseDAL<pos_user_login_data>(); // 保存用户登录历史
        public bool AddLoginHistory(pos_user_login_data entity)
        {
            // Upsert keyed on userid plus loginType: with no matching row the entity is inserted
            // and the insert result is returned; otherwise the passed entity is written by
            // UpdateById and true is returned without checking that call.
            var list = _userLoginHistoryDal.GetListByCondition(new { userid = entity.userid, loginType = entity.loginType });
            if (list == null || list.Count == 0)
            {
                return _userLoginHistoryDal.Insert(entity);
            }
            else 
            {
                _userLoginHistoryDal.UpdateById(entity);
                return true;
            }
        }
        private readonly EntityBaseDAL<pos_user_permission> _userPermissionDal = new EntityBaseDAL<pos_user_permission>();
        public pos_user_permission GetCurUserPermission(string userid)
        {
            // Returns the single permission row matched on userid.
            return _userPermissionDal.GetByCondition(new { userid });
        }
        public bool AddAndUpdateUserPermission(pos_user_permission posUserPermission)
        {
            // A null argument returns false before any lookup.
            if (null == posUserPermission)
            {
                return false;
            }
            // Upsert keyed on userid: an existing row leads to UpdateById with the passed object
            // and a true result; otherwise the insert result is returned.
            var permission = _userPermissionDal.GetByCondition(new { userid = posUserPermission.userid });
            if (null != permission)
            {
                _userPermissionDal.UpdateById(posUserPermission);
                return true;
            }
            return _userPermissionDal.Insert(posUserPermission);
        }

        public bool ClearUserPermissionAll()
        {
            // Deletes the permission rows of every user, not just the current one.
            return _userPermissionDal.DeleteAll();
        }
        public pos_user_login_data GetLastLoginHistory()
        {
            // Loads every history row and picks the newest by update_date in memory; null is
            // returned when there are no rows.
            List<pos_user_login_data> list = _userLoginHistoryDal.GetAll();
            if (list == null || list.Count == 0)
            {
                return null;
            }
            return list.OrderByDescending(x => x.update_date).FirstOrDefault();
        }
        public List<pos_user_login_data> GetAllLoginHistory()
        {
            // All history entries, newest first by update_date.
            return _userLoginHistoryDal.GetAll().OrderByDescending(x => x.update_date).ToList();
        }
        public List<pos_user_login_data> GetOneLoginHistory()
        {
            // Only entries saved with rememberAccount equal to 1, newest first.
            return _userLoginHistoryDal.GetAll().Where(x => x.rememberAccount == 1).OrderByDescending(x => x.update_date).ToList();
        }
        public bool DeleteLoginHistory(pos_user_login_data entry)
        {
            return _userLoginHistoryDal.DeleteById(entry);
        }

        public bool IsLoginOut()
        {
            return _dictionaryService.GetConfigValue("IsLoginOut").ToBoolean(false);
        }
        /// <summary>
        /// 读取配置窗体打开方式值
        /// </summary>
        /// <returns></returns>
        public bool GetWindowConfig()
        {
            return _dictionaryService.GetConfigValue("IsOpenWindowStyle").ToBoolean(false);
        }
        /// <summary>
        /// 保存设置窗口形式
        /// </summary>
        public void SaveWindowConfig(bool value)
        {
            var val = value ? "1" : "0";
            _dictionaryService.SaveConfig("IsOpenWindowStyle", val);
        }
        /// <summary>
        /// 保存登出普通用户登录状态
        /// </summary>
        /// <param name="value"></param>
        public void SaveIsLoginOut(bool value)
        {
            var val = value ? "1" : "0";
            _dictionaryService.SaveConfig("IsLoginOut", val);
        }

        /// <summary>
        /// 获取激活状态
        /// </summary>
        /// <returns>true 已激活</returns>
        public DeviceActiveInfo GetActiveStatus()
        {
            try
            {
                // Decrypts the stored record and converts a legacy boolean activeStatus. It then
                // accepts the record only if it belongs to this device and to the current pos or
                // terminal number. Every other path yields null, including an empty store, an
                // empty decrypt result and any exception.
                var result = _dictionaryService.GetConfigValue("ActiveStatus");
                if (string.IsNullOrEmpty(result))
                {
                    return null;
                }
                result = _commonMethods.AESDecrypt(OemParameters.ActiveToken, result);
                LogManager.GetCurrentClassLogger().Info("获取激活状态");
                if (string.IsNullOrEmpty(result))
                {
                    return null;
                }

                // JObject.Parse throws on text that is not JSON, and the catch below turns that
                // into null.
                var jObject = JObject.Parse(result);
                // OEM 0109加强了对bool类型处理， 目前需要兼容旧版数据，  需要转换新类型
                if (jObject != null)
                {
                    var activeStatus = jObject["activeStatus"];
                    if (activeStatus != null && activeStatus.Type == JTokenType.Boolean)
                    {
                        // Older records hold activeStatus as true or false; the value is rewritten
                        // as 1 or 0 and reserialized before binding to DeviceActiveInfo, e.g.
                        // {"activeStatus": true} becomes {"activeStatus": 1}.
                        var bol = (bool)jObject["activeStatus"] == true ? 1 : 0;
                        jObject["activeStatus"] = bol;
                        result = JsonConvert.SerializeObject(jObject, Formatting.Indented);
                    }
                }

                var info = result.ToObject<DeviceActiveInfo>();
                // A record whose deviceId differs from the current device id is rejected, so
                // activation does not carry over to another machine.
                if (info.deviceId != Global.DeviceInfo?.DeviceId)
                {
                    return null;
                }

                // 如果posNo不为空    用posNo对比。 新版模式。
                if (!string.IsNullOrEmpty(info.posNo))
                {
                    // Global.UserInfo.user_info.posNo 是新版配置参数 Oem 有加载后 里面会有值
                    if (info.posNo == Global.UserInfo?.user_info?.posNo)
                    {
                        return info;
                    }
                    else
                    {
                        return null;
                    }
                }

                // info.posNo为空 用TermialNo对比 换色旧模式
                if (string.IsNullOrEmpty(info.terminalNo) && string.IsNullOrEmpty(Global.UserInfo.terminalNo))
                {
                    // 旧系统 查找替换激活信息的terminalNo ，强制为空
                    return info;
                }

                // Reached only when the record has no posNo: the case where both terminal numbers
                // are empty was accepted above, so otherwise the two must be equal.
                // Global.UserInfo is dereferenced without a null check in this part, so a missing
                // user raises an exception that the catch turns into null.
                if (info.terminalNo == Global.UserInfo.terminalNo)
                {
                    return info;
                }

                return null;
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as not activated by returning null.
                LogManager.GetCurrentClassLogger().Error("获取激活状态失败", ex);
                return null;
            }

        }
        /// <summary>
        /// 保存激活状态
        /// </summary>
        /// <returns>true 已激活</returns>
        public void SaveActiveStatus(DeviceActiveInfo? info)
        {
            // Nothing is saved without an info object or a device id, and Global.DeviceInfo itself
            // must not be null.
            if (info == null || string.IsNullOrEmpty(Global.DeviceInfo.DeviceId))
            {
                return;
            }
            // 增加deviceId,防止切换机器后，激活状态还是之前机器的, 
            info.deviceId = Global.DeviceInfo.DeviceId;
            // terminalNo and posNo are copied from the current user so that the later
            // GetActiveStatus comparison matches; Global.UserInfo and its user_info must be loaded
            // before this call.
            info.terminalNo = Global.UserInfo.terminalNo;
            info.posNo = Global.UserInfo.user_info.posNo;
            // 如果服务器不返回token， 每次登录或者激活后重前生成新的token 。 在业务退出后 ， 强制重新登录。
            info.token = Guid.NewGuid().ToString("N");
            // By this point a new 32-character hex token has replaced info.token. The JSON is
            // encrypted with the same OemParameters.ActiveToken key that GetActiveStatus decrypts
            // with, and the caller's object keeps the changed fields.
            var result = _commonMethods.AESEncrypt(OemParameters.ActiveToken, info.ToJson());
            LogManager.GetCurrentClassLogger().Info("保存激活状态：" + result);
            _dictionaryService.SaveConfig("ActiveStatus", result);

        }
        public string BussToken()
        {
            // Reads only the stored token; the in-memory Global.UserInfo.loginToken is set by
            // SaveBussToken, not here.
            return _dictionaryService.GetConfigValue("BussToken");
        }

        public void SaveBussToken(string value)
        {
            // Updates the in-memory login token before persisting it, so code that reads
            // Global.UserInfo sees the new value at once.
            Global.UserInfo.loginToken = value;
            _dictionaryService.SaveConfig("BussToken", value);
            LogManager.GetCurrentClassLogger().Info("保存缓存的业务token");
        }
        public string FcToken()
        {
            return _dictionaryService.GetConfigValue("FcToken");
        }
        public void SaveFcToken(string value)
        {
            // Same pattern as SaveBussToken, applied to Global.UserInfo.fcToken.
            Global.UserInfo.fcToken = value;
            _dictionaryService.SaveConfig("FcToken", value);
            LogManager.GetCurrentClassLogger().Info("保存缓存的FCtoken");
        }


        #region 子功能开关
        /// <summary>
        /// 交易完毕后打印小票
        /// </summary>
        /// <returns></returns>
        public bool IsPrintTicket()
        {
            return _dictionaryService.GetConfigValue("IsPrintTicket").ToBoolean(false);
        }
        public void SaveIsPrintTicket(bool value)
        {
            var val = value ? "1" : "0";
            _dictionaryService.SaveConfig("IsPrintTicket", val);
        }


        /// <summary>
        /// 散称商品录入
        /// </summary>
        /// <returns></returns>
        public bool IsTempGoodsWeight()
        {
            return _dictionaryService.GetConfigValue("IsTempGoodsWeight").ToBoolean(false);
        }
        public void SaveIsTempGoodsWeight(bool value)
        {
            var val = value ? "1" : "0";
            _dictionaryService.SaveConfig("IsTempGoodsWeight", val);
        }


        /// <summary>
        /// 打印交班单
        /// </summary>
        /// <returns></returns>
        public bool IsPrintShiftGoods()
        {
            return _dictionaryService.GetConfigValue("IsPrintShiftGoods").ToBoolean(false);
        }
        public void SavePrintShiftGoods(bool value)
        {
            var val = value ? "1" : "0";
            _dictionaryService.SaveConfig("IsPrintShiftGoods", val);
        }

        /// <summary>
        /// 交班时打印分类销售汇总
        /// </summary>
        /// <returns></returns>
        public bool IsPrintShiftGoodsCategory()
        {
            return _dictionaryService.GetConfigValue("IsPrintShiftGoodsCategory").ToBoolean(false);
        }
        public void SavePrintShiftGoodsCategory(bool value)
        {
            var val = value ? "1" : "0";
            _dictionaryService.SaveConfig("IsPrintShiftGoodsCategory", val);
        }
        public List<Cashier.Infrastructure.Model.PosShiftLog> GetAutoShitIds(UserInfo mode = null)
        {
            List<Cashier.Infrastructure.Model.PosShiftLog> res = new List<Cashier.Infrastructure.Model.PosShiftLog>();
            try
            {
                // The whole list is kept as one JSON array under "AutoShitIds". With no mode every
                // entry is returned; otherwise only entries whose StoreID matches the user's store
                // and whose WorkerID matches the numeric userId.
                var data = _dictionaryService.GetConfigValue("AutoShitIds");
                if (string.IsNullOrEmpty(data))
                {
                    return res;
                }
                res = JsonConvert.DeserializeObject<List<Cashier.Infrastructure.Model.PosShiftLog>>(data);
                if (mode == null)
                {
                    return res;
                }
                return res.Where(x => x.StoreID == mode.user_info.storeId && x.WorkerID == mode.userId.ToLong()).ToList();
            }
            catch
            {
                // A deserialize failure returns the empty list, while a failure during filtering
                // returns the already deserialized, unfiltered list.
                return res;
            }
        }

        /// <summary>
        /// 存储自动交班的交班单号
        /// </summary>
        /// <param name="value"></param>
        public void SaveAutoShitIds(Cashier.Infrastructure.Model.PosShiftLog value)
        {
            //自动交班收银员添加记录
            var ids = this.GetAutoShitIds();
            // Read-modify-write on the whole array: the unfiltered list is loaded so that other
            // cashiers' entries survive, and the new entry is appended without a duplicate check.
            ids.Add(value);
            var data = JsonConvert.SerializeObject(ids);
            _dictionaryService.SaveConfig("AutoShitIds", data);
        }
        public void ClearShitIdbyUser(UserInfo mode)
        {
            // Rewrites the array without this user's entries for this store; e.g. with entries for
            // (store 1, worker 5) and (store 2, worker 5), clearing store 1 worker 5 keeps only
            // the second.
            var res = this.GetAutoShitIds();
            List<Cashier.Infrastructure.Model.PosShiftLog> lst = new List<Infrastructure.Model.PosShiftLog>();
            foreach (var item in res)
            {
                if (item.StoreID != mode.user_info.storeId || item.WorkerID != mode.userId.ToLong())
                {
                    lst.Add(item);
                }
            }
            var data = JsonConvert.SerializeObject(lst);
            _dictionaryService.SaveConfig("AutoShitIds", data);
        }
        /// <summary>
        /// 获取跳过向导的页面
        /// </summary>
        /// <returns></returns>
        public List<string> GetGuidePages()
        {
            var res = new List<string>();
            var data = _dictionaryService.GetConfigValue("GuidePages");
            if (string.IsNullOrEmpty(data))
            {
                return res;
            }
            // No stored value gives an empty list, but a stored JSON null deserializes to null.
            return JsonConvert.DeserializeObject<List<string>>(data);
        }
        public void SaveGuidePages(List<string> lst)
        {
            var data = JsonConvert.SerializeObject(lst);
            _dictionaryService.SaveConfig("GuidePages", data);
        }
        /// <summary>
        /// 是否显示快捷键开关
        /// </summary>
        /// <returns></returns>
        public bool IsShowShortcutKey()
        {
            return _dictionaryService.GetConfigValue("ShowShortcutKey").ToBoolean(false);
        }
        public void SaveShowShortcutKey(bool value)
        {
            var val = value ? "1" : "0";
            _dictionaryService.SaveConfig("ShowShortcutKey", val);
        }
        /// <summary>
        /// 保存当前语言设置
        /// </summary>
        /// <param name="value"></param>
        public void SaveLangSet(string value)
        {
            _dictionaryService.SaveConfig("LanguageSettting", value);
        }
        public string GetLangSet()
        {
            var data = _dictionaryService.GetConfigValue("LanguageSettting");
            // Also sets GlobalData.Instance.SelectedLangCode to the stored value, even when that
            // value is null or empty.
            GlobalData.Instance.SelectedLangCode = data;
            return data;

        }

        #region 保存选择语言

        public void SaveLastLangSet(string value)
        {
            _dictionaryService.SaveConfig("LastLanguage", value);
        }
        public string GetLastLangSet()
        {
            return _dictionaryService.GetConfigValue("LastLanguage");
        }
        #endregion
        /// <summary>
        /// Haima是否开启
        /// </summary>
        /// <returns></returns>
        public bool SchoolPayCanUse()
        {
            // Requires the switch to be on and a saved setting; the setting read also refreshes
            // Global.ObtarexNotTranGoods.
            return SchoolPayOpen() && SchoolPaySerial() != null;
        }
        public bool SchoolPayOpen()
        {
            return _dictionaryService.GetConfigValue("SchoolPayOpen").ToBoolean(false);
        }
        public void SaveSchoolPayOpen(bool value)
        {
            var val = value ? "1" : "0";
            _dictionaryService.SaveConfig("SchoolPayOpen", val);
        }
        /// <summary>
        /// Haima串口选择
        /// </summary>
        /// <returns></returns>
        public ushort SchoolPayIndex()
        {
            // The value is read through ToInt(0), and the cast to ushort wraps out-of-range values
            // in an unchecked context, e.g. -1 becomes 65535.
            int value = _dictionaryService.GetConfigValue("SchoolPayIndex").ToInt(0);
            return (ushort)value;
        }
        public void SaveSchoolPayIndex(ushort value)
        {
            _dictionaryService.SaveConfig("SchoolPayIndex", value.ToString());
        }

        /// <summary>
        /// Haima配置
        /// </summary>
        /// <returns></returns>
        public SchoolPaySetting SchoolPaySerial()
        {
            // Returns null when nothing is stored. A parsed setting also updates
            // Global.ObtarexNotTranGoods as a side effect.
            SchoolPaySetting result = null;
            var data = _dictionaryService.GetConfigValue("SchoolPaySerial");
            if (string.IsNullOrEmpty(data))
            {
                return result;
            }
            result = JsonConvert.DeserializeObject<SchoolPaySetting>(data);
            if (result != null)
            {
                Global.ObtarexNotTranGoods = result.NotTranGoods;
            }
            return result;
        }
        public void SaveSchoolPaySerial(SchoolPaySetting value)
        {
            // Both globals are updated before saving, so value must not be null. CurEduPayType is
            // set only here, not when SchoolPaySerial reads the setting back.
            Global.ObtarexNotTranGoods = value.NotTranGoods;
            GlobalData.Instance.CurEduPayType = value.EduPayType;
            _dictionaryService.SaveConfig("SchoolPaySerial", value.ToJson());
        }
        /// <summary>
        /// 保存上次运行的版本号
        /// </summary>
        /// <returns></returns>
        public string GetLastRunVersion()
        {
            return _dictionaryService.GetConfigValue("LastRunVersion");
        }

        public void SaveLastRunVersion(string version)
        {
            // An empty or null version is ignored and keeps the previously stored one.
            if (string.IsNullOrEmpty(version))
            {
                return;
            }
            _dictionaryService.SaveConfig("LastRunVersion", version);
        }

        
        
        #endregion

        #region 开店/收银 会员相关

        /// <summary>
        /// 保存开启会员开关
        /// </summary>
        /// <returns></returns>
        public void SaveMemberOpenSwitch(UserInfo mode, string value)
        {
            // The key is per store, e.g. store 12 uses "MemberOpenSwitch_12"; the string is stored
            // as given, and GetMemberOpenSwitch returns it unparsed.
            _dictionaryService.SaveConfig("MemberOpenSwitch_" + mode.user_info.storeId.ToString(), value);
        }
        /// <summary>
        /// 获取开启会员开关
        /// </summary>
        /// <returns></returns>
        public string GetMemberOpenSwitch(UserInfo mode)
        {
            return _dictionaryService.GetConfigValue("MemberOpenSwitch_" + mode.user_info.storeId.ToString());
        }
        /// <summary>
        /// 保存会员权益展示开关
        /// </summary>
        /// <returns></returns>
        public void SaveMemberRightShowSwitch(bool value)
        {
            // Stored through ToJson and read back with bool.TryParse by GetMemberRightShowSwitch.
            _dictionaryService.SaveConfig("LoginShowMemberRight", value.ToJson());
        }
        /// <summary>
        /// 获取会员权益展示开关
        /// </summary>
        /// <returns></returns>
        public bool GetMemberRightShowSwitch()
        {
            var value = _dictionaryService.GetConfigValue("LoginShowMemberRight");
            // An unset or unparsable value defaults to true.
            if (string.IsNullOrEmpty(value) || !bool.TryParse(value, out var result))
            {
                return true;
            }
            return result;
        }
        public bool IsSendSmsMember()
        {
            var value = _dictionaryService.GetConfigValue("IsSendSmsMember");
            // Unlike most switches here, an unset value means true; a stored value goes through
            // ToBoolean(false).
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }
            return value.ToBoolean(false);
        }
        public void SaveIsSendSmsMember(bool value)
        {
            var val = value ? "1" : "0";
            _dictionaryService.SaveConfig("IsSendSmsMember", val);
        }
        /// <summary>
        /// 开启会员会员登录并用会员账房支付
        /// </summary>
        /// <returns></returns>
        public bool GetIsOpenVipLoginAndPay()
        {
            var value = _dictionaryService.GetConfigValue("IsOpenVipLoginAndPay");
            // An unset value means the feature is off.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            return value.ToBoolean(false);
        }
        public void SaveIsOpenVipLoginAndPay(bool value)
        {
            var val = value ? "1" : "0";
            _dictionaryService.SaveConfig("IsOpenVipLoginAndPay", val);
        }
        #endregion


        /// <summary>
        /// 保存来源列表
        /// </summary>
        /// <param name="value"></param>
        public void SaveOrderSoureList(string value)
        {
            // Sets the in-memory list and persists it in the same call.
            GlobalData.OrderSourceList = value;
            _dictionaryService.SaveConfig("OrderSourceList", value);
        }

      
        public string GetOrderSoureListByDB()
        {
            var data = _dictionaryService.GetConfigValue("OrderSourceList");
            // The global is overwritten only by a non-empty stored value. An empty store leaves
            // any earlier GlobalData.OrderSourceList in place while still returning the empty
            // value.
            if (!string.IsNullOrEmpty(data))
            {
                GlobalData.OrderSourceList = data;
            }
            return data;
        }

    }
}
