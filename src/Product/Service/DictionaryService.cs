/*
 * Stores and reads key/value configuration rows of pos_product_dic through the injected
 * data-access object, holding plain strings or JSON-serialized objects under string keys. All
 * writes go through SaveConfig, which looks the key up and either updates the row it finds or
 * inserts a new one through InsertByKeyValue. ReplaceConfig instead deletes every row for the key
 * before inserting. All reads go through GetConfigValue, and the typed getters convert the string
 * it returns. Store-scoped settings use the same rows, under a key built from the store id.
 */
using System;
using System.Linq;
using Cashier.Common.Config;
using Cashier.Common.Share;
using Product.Data.DAL;
using Infrastructure.Interfaces;
using Mapster;
using Newtonsoft.Json;
using Product.Model;

namespace Product.Service
{
    /// <summary>
    /// 配置表相关服务
    /// </summary>
    public class DictionaryService
    {
        public readonly EntityBaseDAL<pos_product_dic> _dictionaryDal;
        private readonly ILsLogger _logger;

        public DictionaryService(ILsLogger logger,
     EntityBaseDAL<pos_product_dic> dictionaryDal)
        {
            _logger = logger;
            _dictionaryDal = dictionaryDal;
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SaveConfig(string key, string value)
        {
            // Single quotes in the key are doubled so the key stays inside the quoted literal of
            // the where clause.
            var config = _dictionaryDal.GetByWhere($"Key='{key?.Replace("'", "''")}'");
            // When no row is found the value is inserted. A null value for a new key then writes
            // nothing, while a null value for an existing key is stored as that row's Value.
            if (config == null)
            {
                InsertByKeyValue(key, value);
            }
            else
            {
                config.Value = value;
                _dictionaryDal.UpdateById(config);
            }
        }


        /// <summary>
        /// 配置是否存在
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool IsKeyExist(string key)
        {
            return _dictionaryDal.GetByWhere($"Key='{key?.Replace("'", "''")}'") != null;
        }


        /// <summary>
        /// 保存config
        /// </summary>
        public void SaveConfigJson<T>(string key, T value)
        {
            // A null object is skipped rather than serialized, so any value already saved under
            // the key is left unchanged.
            if (value == null)
            {
                return;
            }

            SaveConfig(key, JsonConvert.SerializeObject(value));
        }

        public void SaveStoreConfigJson<T>(long storeId, string key, T value)
        {
            if (value == null)
            {
                return;
            }

            // The store id is combined with the key by ConfigKeys.GetStoreKey, and the value is
            // saved under the key that call returns.
            var saveKey = ConfigKeys.GetStoreKey(storeId, key);
            SaveConfig(saveKey, JsonConvert.SerializeObject(value));
        }


        /// <summary>
        /// 保存配置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private pos_product_dic InsertByKeyValue(string key, string value)
        {
            // A null value inserts nothing and returns null. SaveConfig and ReplaceConfig ignore
            // the return value, so this case passes silently.
            if (value == null)
            {
                return null;
            }


            // The row id is generated by IdWorker before the insert.
            var config = new pos_product_dic()
            {
                id = IdWorker.Instance.nextId(),
                Key = key,
                Value = value
            };

            _dictionaryDal.Insert(config);
            return config;
        }


        /// <summary>
        /// 通过key删除
        /// </summary>
        /// <param name="key"></param>
        public void DeleteByKey(string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            _dictionaryDal.DeleteByCondition(new { Key = key });
        }


        /// <summary>
        /// 直接替代，适用于单记录key
        /// 先删除再插入
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void ReplaceConfig(string key, string value)
        {
            // Every row with this key is removed first, so duplicate rows collapse into one. If
            // value is null, the key is left with no row at all.
            _dictionaryDal.DeleteByCondition(new { Key = key });
            InsertByKeyValue(key, value);
        }



        /// <summary>
        /// 获取配置
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetConfigValue(string key)
        {
            // A blank or whitespace key returns an empty string, while a key with no matching row
            // returns null at the last line, so callers can get either result for a missing
            // setting.
            if (string.IsNullOrWhiteSpace(key))
            {
                return string.Empty;
            }

            var sql = "select * from pos_product_dic where [Key] = '" + key.Replace("'", "''") + "'";
            var data = _dictionaryDal.GetBySql(sql);
            return data?.Value;
        }

        /// <summary>
        /// 获取整型配置值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int GetConfigInt(string key, int defaultValue = 0)
        {
            var value = GetConfigValue(key);
            // The ToInt extension does the parsing and any fallback to defaultValue.
            return value.ToInt(defaultValue);
        }

        /// <summary>
        /// 获取布尔配置值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool GetConfigBool(string key)
        {
            var value = GetConfigValue(key);
            return value.ToBoolean(false);
        }




        /// <summary>
        /// 获取配置JSON反序列化
        /// </summary>
        public T GetConfigModel<T>(string key)
        {
            var configValue = GetConfigValue(key);
            // Null or empty stored text returns default(T) without calling the deserializer, for
            // example null for a reference type or 0 for int.
            if (!string.IsNullOrEmpty(configValue))
            {
                return JsonConvert.DeserializeObject<T>(configValue);
            }

            return default;
        }
    }
}
