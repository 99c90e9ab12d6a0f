/*
 * Stores and reads string configuration values by key in dictionary_table. Helpers serialize
 * objects to JSON, convert stored text to int, bool or long, and scope keys to a store through
 * ConfigKeys.GetStoreKey. Writes go through SaveConfig, which updates the row for an existing key
 * and otherwise inserts a row with an IdWorker id; ReplaceConfig instead deletes and reinserts.
 * Reads go through GetConfigValue, which returns null when no row matches. The same class also
 * builds the quick-operation menu list from a stored JSON order or a built-in default, chosen by
 * business version.
 */
using Cashier.Common.Config;
using Cashier.Common.Share;
using Cashier.Data.DAL;
using Cashier.Data.Provider;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Model;
using Cashier.Model.DbEntity;
using Newtonsoft.Json;

namespace Cashier.Service.Sys;

public class DictionaryService
{
    /// <summary>
    /// One DAL instance is shared by every method; each row pairs a Key with a string Value.
    /// </summary>
    public readonly EntityBaseDAL<dictionary_table> DictionaryDal = new EntityBaseDAL<dictionary_table>();

    /// <summary>
    /// 根据配置键更新值（通过自定义的key）
    /// </summary>
    /// <param name="key">自定义key，一般是键-值对、配置之类的id</param>
    /// <param name="value">对应的值</param>
    public void SaveConfig(string key, string value)
    {
        // The key is placed inside a WHERE string, so EscapeSqlValue doubles single quotes first;
        // for example, key o'k becomes Key='o''k'.
        var result = DictionaryDal.GetByWhere($"{nameof(Cashier.Model.DbEntity.dictionary_table.Key)}='{EscapeSqlValue(key)}'");
        if (result == null)//没有的话，插入
        {
            // A null value inserts nothing, because InsertByKeyValue returns null before writing.
            InsertByKeyValue(key, value);
            return;
        }
        // Only Value changes, so the row keeps its id and Key.
        result.Value = value;
        DictionaryDal.UpdateById(result);
    }

    public bool IsKeyExist(string key)
    {
        var item = DictionaryDal.GetByWhere($"{nameof(Cashier.Model.DbEntity.dictionary_table.Key)}='{EscapeSqlValue(key)}'");
        return item != null;
    }

    /// <summary>
    /// 保存对象类型对配置的值
    /// </summary>
    public void SaveConfigJson<T>(string key, T value)
    {
        // A null object is skipped rather than stored, so any existing value for the key stays as
        // it was.
        if (value == null)
        {
            return;
        }
        SaveConfig(key, JsonConvert.SerializeObject(value));
    }

    /// <summary>
    /// 保存该店铺的配置的值
    /// </summary>
    public void SaveStoreConfigJson<T>(long storeId, string key, T value)
    {
        if (value == null)
        {
            return;
        }

        // Reads must pass the same storeId and key through GetStoreKey to reach the value saved
        // here.
        var sKey = ConfigKeys.GetStoreKey(storeId, key);

        SaveConfig(sKey, JsonConvert.SerializeObject(value));
    }

    /// <summary>
    /// 插入配置值
    /// </summary>
    private dictionary_table InsertByKeyValue(string key, string value)
    {
        if (value == null)
        {
            return null;
        }
        // The id comes from IdWorker, not from the database.
        dictionary_table record = new dictionary_table()
        {
            id = IdWorker.Instance.nextId(),
            Key = key,
            Value = value
        };
        DictionaryDal.Insert(record);
        return record;
    }

    /// <summary>
    /// 删除配置值
    /// </summary>
    /// <param name="key">要删除的配置值的key</param>
    public void DeleteByKey(string key)
    {
        if (key == null)
        {
            throw new ArgumentNullException(nameof(key));
        }
        // Rows are matched on Key through an anonymous-object condition, not through the
        // hand-built WHERE string that the reads use.
        DictionaryDal.DeleteByCondition(new { Key = key });
    }

    /// <summary>
    /// 替换指定键的配置值
    /// </summary>
    /// <param name="key">要替换的配置键</param>
    /// <param name="value">要替换的配置值</param>
    public void ReplaceConfig(string key, string value)
    {
        // Unlike SaveConfig, this deletes the old row first, so the new row gets a fresh id; with
        // a null value the key ends up with no row at all.
        DictionaryDal.DeleteByCondition(new { Key = key });
        InsertByKeyValue(key, value);
    }

    /// <summary>
    /// 获取配置下指定key的值
    /// </summary>
    /// <param name="key">键</param>
    /// <returns>值</returns>
    public string GetConfigValue(string key)
    {
        if (key.IsNullOrEmpty())
        {
            throw new ArgumentNullException(nameof(key));
        }
        // The quoted key is sent as raw SQL; when no row matches, config is null and the method
        // returns null.
        var sql = "select * from dictionary_table where [Key] = '" + EscapeSqlValue(key) + "'";
        var config = DictionaryDal.GetBySql(sql);
        return config?.Value;
    }

    private static string EscapeSqlValue(string value)
    {
        // Doubles each single quote, which is how SQL writes a quote inside a string literal; null
        // stays null.
        return value?.Replace("'", "''");
    }

    /// <summary>
    /// 获取配置值
    /// </summary>
    public int GetConfigInt(string key, int defaultValue = 0)
    {
        // For a missing key, the null from GetConfigValue is passed to ToInt together with
        // defaultValue; the bool and long getters below work the same way.
        return GetConfigValue(key).ToInt(defaultValue);
    }

    /// <summary>
    /// 获取配置值
    /// </summary>
    public bool GetConfigBool(string key, bool defaultValue = false)
    {
        return GetConfigValue(key).ToBoolean(defaultValue);
    }

    /// <summary>
    /// 获取long类型的配置值
    /// </summary>
    public long GetConfigLong(string key, long defaultValue = 0)
    {
        return GetConfigValue(key).ToLong(defaultValue);
    }

    /// <summary>
    /// 获取配置实体值
    /// </summary>
    public T GetConfigModel<T>(string key)
    {
        var value = GetConfigValue(key);
        // A missing or empty value gives default(T), for example null for a class such as
        // WeightBalance; any other text is parsed as JSON, and JsonConvert throws if it is
        // malformed.
        return string.IsNullOrEmpty(value) ? default : JsonConvert.DeserializeObject<T>(value);
    }

    /// <summary>
    /// 获取迁移旧版本的配置信息
    /// </summary>
    /// <returns>返回键值</returns>
    public bool MigrationLoaclConfigValueToDB(string keyString)
    {
        if (keyString.IsNullOrEmpty())
        {
            return false;
        }
        // On the first call for a key, the value from ConfigUtils.GetConfig is copied into the
        // table and its boolean is returned. Later calls read only the table, so the stored value
        // takes precedence from then on.
        if (!IsKeyExist(keyString))
        {
            var value = Cashier.Common.Config.ConfigUtils.GetConfig(keyString);
            SaveConfig(keyString, value);
            return value.ToBoolean();
        }
        return GetConfigValue(keyString).ToBoolean();
    }

    /// <summary>
    /// 获取导航菜单（快捷操作菜单项）
    /// </summary>
    public List<OperationMenus> GetOperationMenus()
    {
        // Retail uses the OperationSort key and other versions use OperationSort_Fw, so each
        // version keeps its own menu order.
        string confgKey = GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail ? "OperationSort" : "OperationSort_Fw";
        var sort = GetConfigValue(confgKey);
        // A stored list is used as saved, while an empty value falls back to GetDefaultMenu.
        // List.Remove below drops only the first match, so a stored list with a repeated entry
        // keeps the later copy.
        List<OperationMenus> sortmenu = string.IsNullOrEmpty(sort) ? GetDefaultMenu() : sort.ToObject<List<OperationMenus>>();
        //RMK 统一把打印小票导航屏蔽了
        sortmenu.Remove(OperationMenus.PrintReceipt);
        //RMK 统一把称重导航屏蔽了
        sortmenu.Remove(OperationMenus.WeightBalance);
        //RMK 统一把挂单列表导航屏蔽了
        sortmenu.Remove(OperationMenus.Hanging);
        // Retail drops Cancel and other versions drop PrintQR, the same rule that GetDefaultMenu
        // applies.
        if (confgKey == "OperationSort")
        {
            sortmenu.Remove(OperationMenus.Cancel);
        }
        else
        {
            sortmenu.Remove(OperationMenus.PrintQR);
        }

        // Shift and ColleagueDiscount are appended when absent, so they appear even in an older
        // stored order; for example, a stored [Query, Meb] becomes [Query, Meb, Shift,
        // ColleagueDiscount].
        if (!sortmenu.Exists(f => f == OperationMenus.Shift))
        {
            sortmenu.Add(OperationMenus.Shift);
        }

        if (!sortmenu.Exists(f => f == OperationMenus.ColleagueDiscount))
        {
            sortmenu.Add(OperationMenus.ColleagueDiscount);
        }
        return sortmenu;
    }

    /// <summary>
    /// GetDefaultMenu
    /// </summary>
    public List<OperationMenus> GetDefaultMenu()
    {
        // ToList takes a copy, so the removals below never change the shared default list.
        var defaultMenu = _operationDefaultMenu.ToList();
        string confgKey = GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail ? "OperationSort" : "OperationSort_Fw";
        //RMK 统一把打印小票导航屏蔽了
        defaultMenu.Remove(OperationMenus.PrintReceipt);
        //RMK 统一把称重导航屏蔽了
        defaultMenu.Remove(OperationMenus.WeightBalance);
        //RMK 统一把挂单列表导航屏蔽了
        defaultMenu.Remove(OperationMenus.Hanging);
        if (confgKey == "OperationSort")
        {
            defaultMenu.Remove(OperationMenus.Cancel);
        }
        else
        {
            defaultMenu.Remove(OperationMenus.PrintQR);
        }
        return defaultMenu;
    }

    /// <summary>
    /// Base order for GetDefaultMenu. For retail, the filtered copy is ReturnGoods, Query, PrintQR,
    /// EodFinalize, Shift, Non_sales, Meb, Order, SaleCommandExt.
    /// </summary>
    private readonly List<OperationMenus> _operationDefaultMenu = new List<OperationMenus>
    {
        OperationMenus.ReturnGoods,
        OperationMenus.Query,
        OperationMenus.PrintQR,
        OperationMenus.Hanging,
        OperationMenus.EodFinalize,
        OperationMenus.Shift,
        OperationMenus.WeightBalance,
        OperationMenus.Non_sales,
        OperationMenus.Meb,
        OperationMenus.Order,
        OperationMenus.Cancel,
        OperationMenus.SaleCommandExt
    };
}
