/*
 * Stores and reads barcode-scale data through the injected DBHelper: scale rows in scale_barcode,
 * the products loaded onto each scale in scale_product keyed by balanceId, and per-store settings
 * in scale_dictionary. GetConfigKey prefixes every settings key with the current store id before
 * any dictionary read or write. The barcode rule is kept in that dictionary as JSON under
 * ScaleRuleConfig. GetBarCodeScaleRule falls back to a built-in default when nothing is stored.
 * SaveBarCodeScaleRule writes only after ValidateBarCode accepts the rule; that check covers the
 * prefix and requires the summed field lengths to give a 13- or 18-digit code.
 */
using Dapper;
using HardwareDevice.Common.Enums;
using HardwareDevice.Model;
using Newtonsoft.Json;
using NLog;
using Scales.Main.Data;
using DBHelper = Scales.Main.Data.DBHelper;
using Scales.Share.Dtos;
using Scales.Share.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static DapperExtensions.DapperExtensions;

namespace Scales.Main.Services
{
    /// <summary>
    /// 条码秤服务实现
    /// </summary>
    public class BarcodeScaleService : IBarcodeScaleService
    {
        /// <summary>
        /// Shared by all instances; it records the failures that the batch and rule methods turn
        /// into false results or rethrow.
        /// </summary>
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Every query and command in this class goes through this helper, which is set once in the
        /// constructor.
        /// </summary>
        private readonly DBHelper _dBHelper;

        public BarcodeScaleService(DBHelper dBHelper)
        {
            _dBHelper = dBHelper;
        }

        /// <summary>
        /// Table names spliced into the interpolated SQL strings below.
        /// </summary>
        private const string SCALE_BARCODE = "scale_barcode";
        private const string SCALE_DICTIONARY = "scale_dictionary";
        private const string SCALE_PRODUCT = "scale_product";
        /// <summary>
        /// Returns every scale row for one tenant and store; both ids are numeric and are written
        /// straight into the SQL text.
        /// </summary>
        public List<BarcodeScaleDto> GetAllBarcodeScale(long tenantId, long storeId)
        {
            string sql = $"select * from {SCALE_BARCODE} where tenantId={tenantId} and storeId={storeId}";
            return _dBHelper.SelectList<BarcodeScaleDto>(sql);
        }

        /// <summary>
        /// Inserts one scale row. The balanceId comes from the DTO, so the caller supplies the key.
        /// Returns true when at least one row was written.
        /// </summary>
        public bool SaveBarcodeScale(BarcodeScaleDto barcodeScale)
        {
            const string sql = @"
        INSERT INTO scale_barcode 
        (balanceId, tenantId, storeId, scaleModelId, scaleModel, name, ipAddress, port, isConnected) 
        VALUES 
        (@balanceId, @tenantId, @storeId, @scaleModelId,@scaleModel, @name, @ipAddress, @port, @isConnected)";

            // Each anonymous member feeds the @-parameter of the same name in the statement above.
            return _dBHelper.ExecuteNonQuery(sql, new
            {
                balanceId = barcodeScale.balanceId,
                tenantId = barcodeScale.tenantId,
                storeId = barcodeScale.storeId,
                scaleModelId = barcodeScale.scaleModelId,
                scaleModel = barcodeScale.scaleModel,
                name = barcodeScale.name,
                ipAddress = barcodeScale.ipAddress,
                port = barcodeScale.port,
                isConnected = barcodeScale.isConnected,
            }) > 0;
        }

        /// <summary>
        /// 添加条码秤（同 SaveBarcodeScale）
        /// </summary>
        public bool AddBarcodeScale(BarcodeScaleDto barcodeScale)
        {
            return SaveBarcodeScale(barcodeScale);
        }

        /// <summary>
        /// Deletes the scale_barcode rows whose balanceId matches and returns false when no row had
        /// that id; the scale's products in scale_product are removed separately by
        /// RemoveAllScaleProducts.
        /// </summary>
        public bool DeleteScaleProducts(long BalanceId)
        {
            string sql = $"delete from {SCALE_BARCODE} where balanceId={BalanceId}";
            return _dBHelper.ExecuteNonQuery(sql) > 0;
        }

        /// <summary>
        /// Overwrites every column except balanceId, which selects the row; returns false when no
        /// row has that balanceId.
        /// </summary>
        public bool UpdateBarcodeScale(BarcodeScaleDto barcodeScale)
        {
            const string sql = @"
        UPDATE scale_barcode 
        SET 
            tenantId = @tenantId,
            storeId = @storeId,
            scaleModelId = @scaleModelId,
            scaleModel = @scaleModel,
            name = @name,
            ipAddress = @ipAddress,
            port = @port,
            isConnected = @isConnected
        WHERE balanceId = @balanceId";
            return _dBHelper.ExecuteNonQuery(sql, new
            {
                balanceId = barcodeScale.balanceId,
                tenantId = barcodeScale.tenantId,
                storeId = barcodeScale.storeId,
                scaleModelId = barcodeScale.scaleModelId,
                scaleModel = barcodeScale.scaleModel,
                name = barcodeScale.name,
                ipAddress = barcodeScale.ipAddress,
                port = barcodeScale.port,
                isConnected = barcodeScale.isConnected,
            }) > 0;
        }

        /// <summary>
        /// 批量更新条码秤 isConnected 状态（异步）
        /// </summary>
        public async Task<bool> BatchUpdateBarcodeScaleAsync(List<BarcodeScaleDto> list)
        {
            // A null or empty list counts as success and never touches the database.
            if (list == null || list.Count == 0)
                return true;

            // Only isConnected changes; the whole list goes to ExecuteBatchAsync, and its elements
            // carry the balanceId and isConnected values that the parameters name.
            const string sql = @"
        UPDATE scale_barcode 
        SET isConnected = @isConnected
        WHERE balanceId = @balanceId";

            try
            {
                await _dBHelper.ExecuteBatchAsync(sql, list);
                return true;
            }
            catch (Exception ex)
            {
                // Any database error is logged and returned as false instead of thrown, so callers
                // must check the result.
                _logger?.Error(ex, "批量更新条码秤 isConnected 状态失败");
                return false;
            }
        }


        /// <summary>
        /// True when at least one product row exists for the scale.
        /// </summary>
        public bool IsExistScaleProduct(long balanceId)
        {
            string sql = $"select count(1) from {SCALE_PRODUCT} where balanceId={balanceId}";
            return _dBHelper.ExecuteScalar<int>(sql) > 0;
        }
        public List<ScaleBarProductItem> GetAllScaleBarProducts(long balanceId)
        {
            string sql = $"select * from {SCALE_PRODUCT} where balanceId={balanceId}";
            // Callers get an empty list instead of null when the helper returns null.
            return _dBHelper.SelectList<ScaleBarProductItem>(sql) ?? new List<ScaleBarProductItem>();
        }

        /// <summary>
        /// Deletes all products of one scale. It returns false when the scale had none, so false
        /// alone does not mean an error.
        /// </summary>
        public bool RemoveAllScaleProducts(long balanceId)
        {
            string sql = $"delete from {SCALE_PRODUCT} where balanceId={balanceId}";
            return _dBHelper.ExecuteNonQuery(sql) > 0;
        }

        public async Task<bool> BatchAddScaleProducts(List<ScaleBarProductItem> products)
        {
            // With no products there is nothing to insert, and the call reports success.
            if (products == null || products.Count == 0)
            {
                return true;
            }

            // One row is inserted per product; earlier products of the scale are not cleared here,
            // which is what RemoveAllScaleProducts is for.
            const string insertSql = @"
        INSERT INTO scale_product (
            balanceId, hotKey, scaleBarCode, barCode, steelyardCode, pName, categoryId, specId, puName, salePrice, vipPrice, expireDays, weightWay, coverImageAddress
        ) VALUES (
            @BalanceId, @HotKey, @ScaleBarCode, @BarCode, @SteelyardCode, @pName, @CategoryId, @SpecId, @puName, @SalePrice, @VipPrice, @ExpireDays, @WeightWay, @CoverImageAddress
        )";

            try
            {
                await _dBHelper.ExecuteBatchAsync(insertSql, products);
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged and returned as false rather than thrown.
                _logger.Error(ex, "批量添加秤内商品失败");
                return false;
            }
        }

        /// <summary>
        /// Upserts one store-scoped setting: a count query decides between UPDATE and INSERT, and
        /// the result is true when the chosen statement affected a row.
        /// </summary>
        public bool SaveOrUpdateScaleDictionary(string key, string value)
        {
            string merchantKey = GetConfigKey(key);

            // The existence check builds the key into the SQL text, so single quotes are doubled
            // first; the UPDATE and INSERT below pass the key as a parameter instead.
            string sql = $"select count(1) from {SCALE_DICTIONARY} where key='{EscapeSqlLiteral(merchantKey)}'";
            if (_dBHelper.ExecuteScalar<int>(sql) > 0)
            {
                sql = $"update {SCALE_DICTIONARY} set value=@value where key=@merchantKey";
                return _dBHelper.ExecuteNonQuery(sql, new
                {
                    merchantKey = merchantKey,
                    value = value
                }) > 0;
            }
            else
            {
                sql = $"insert into {SCALE_DICTIONARY} (key, value) values (@merchantKey, @value)";
                return _dBHelper.ExecuteNonQuery(sql, new
                {
                    merchantKey = merchantKey,
                    value = value
                }) > 0;
            }
        }

        /// <summary>
        /// Reads a setting by the same prefixed key that SaveOrUpdateScaleDictionary writes;
        /// GetBarCodeScaleRule treats a null or empty result as nothing stored.
        /// </summary>
        public string GetScaleDictionaryValue(string key)
        {
            string sql = $"select value from {SCALE_DICTIONARY} where key='{EscapeSqlLiteral(GetConfigKey(key))}'";
            return _dBHelper.ExecuteScalar<string>(sql);
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote, so it's becomes it''s; null stays null.
            return value?.Replace("'", "''");
        }

        private string GetConfigKey(string key)
        {
            // For store id 1001 and key ScaleRuleConfig this gives 1001_ScaleRuleConfig, so each
            // store keeps its own settings in the shared table.
            return $"{Cashier.Common.Global.Global.UserInfo.user_info.storeId}_{key}";
        }

        /// <summary>
        /// Rule used when none is stored: an 18-digit weight-and-price barcode with prefix 24 and
        /// 5-digit product code, weight and price fields; CheckLength is left at its default.
        /// </summary>
        public BarcodeScaleRule GetBarCodeScaleDefaultRule()
        {
            return new BarcodeScaleRule
            {
                BarCodeTypeNew = BarCodeType.EAN18_WEIGHT_PRICE,
                ProductSignLength = 2,
                ProductSign = "24",
                ProductCodeLength = 5,
                WeighLength = 5,
                PriceLength = 5,
                PriceType = 1,
                WeightIsValid=true,
                PriceIsValid=true,
            };
        }

        /// <summary>
        /// Returns (ok, message). Checks stop at the first failure, in this order: prefix present,
        /// at most 2 characters, equal to ProductSignLength, all digits. The summed length must
        /// then be 13 for 13-digit types and 18 for all others.
        /// </summary>
        public (bool, string) ValidateBarCode(BarcodeScaleRule rule)
        {

            if (rule == null)
            {
                return (false, "规则对象不能为空");
            }

            // Check ProductSign content
            if (string.IsNullOrWhiteSpace(rule.ProductSign))
            {
                return (false, "商品标识值不能为空");
            }

            if (rule.ProductSign.Length > 2)
            {
                return (false, "商品标识值长度不能超过2位");
            }

            // Ensure ProductSignLength matches actual length
            if (rule.ProductSignLength != rule.ProductSign.Length)
            {
                return (false, "商品标识长度与实际长度不匹配");
            }

            // Check if ProductSign contains only digits
            if (!rule.ProductSign.All(char.IsDigit))
            {
                return (false, "前缀值必须为数字");
            }

            try
            {
                // Handle specific cases for 13-digit barcodes
                if (rule.BarCodeTypeNew.Is13Digit())
                {
                    // For 13-digit barcodes, ensure only one of the flags is true
                    if (rule.WeightIsValid && rule.PriceIsValid)
                    {
                        // A 13-digit code rejects the rule when both weight and price are on; with
                        // both flags off the rule passes this check and neither field is counted.
                        return (false, "对于13位条码，WeightIsValid和PriceIsValid不能同时为true");
                    }

                    // Calculate total length for 13-digit barcodes
                    var totalLength = CalculateTotalLength(rule);
                    // Example, counting by the flags: prefix 24 (2) + product code 5 + weight 5
                    // with PriceIsValid false + CheckLength 1 = 13.
                    if (totalLength != 13)
                    {
                        return (false, $"条码位数错误，当前位数{totalLength}");
                    }
                }
                else
                {
                    // Default case: assume the standard length for EAN-18 format
                    var totalLength = CalculateTotalLength(rule);
                    // Every type that is not 13-digit must sum to 18, e.g. 2 + 5 + weight 5 +
                    // price 5 + CheckLength 1 = 18.
                    if (totalLength != 18)
                    {
                        return (false, $"条码位数错误，当前位数{totalLength}");
                    }
                }

                // If both checks pass, return success
                return (true, "验证成功");
            }
            catch (Exception ex)
            {
                // Any exception during the length checks is logged with the rule as JSON and
                // reported as a failed validation.
                _logger.Error(ex, $"条码验证时发生异常,当前对象=" + rule.ToJson());
                return (false, "条码验证失败，请检查输入规则");
            }
        }

        /// <summary>
        /// 提取公共的计算逻辑
        /// </summary>
        private int CalculateTotalLength(BarcodeScaleRule rule)
        {
            // Adds prefix length, product code length, the weight/price part and CheckLength.
            // 18-digit types always count both weight and price; other types count each only when
            // its IsValid flag is set. The sum uses ProductSign.Length, so ProductSign must
            // already be checked as non-null.
            int calculatedLength = 0;

            if (rule.BarCodeTypeNew.Is18Digit())
            {
                calculatedLength = rule.WeighLength + rule.PriceLength;
            }
            else
            {
                if (rule.WeightIsValid)
                {
                    calculatedLength += rule.WeighLength;
                }
                if (rule.PriceIsValid)
                {
                    calculatedLength += rule.PriceLength;
                }
            }

            return rule.ProductSign.Length + rule.ProductCodeLength + calculatedLength + rule.CheckLength;
        }


        /// <summary>
        /// Loads the store's saved rule. No stored value gives the default rule, while unreadable
        /// JSON is logged and rethrown instead of being replaced by the default.
        /// </summary>
        public BarcodeScaleRule GetBarCodeScaleRule()
        {
            var dicValue = GetScaleDictionaryValue("ScaleRuleConfig");
            if (string.IsNullOrEmpty(dicValue))
            {
                return GetBarCodeScaleDefaultRule();
            }
            else
            {
                try
                {
                    return JsonConvert.DeserializeObject<BarcodeScaleRule>(dicValue);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "条码规则获取失败");
                    throw;
                }
            }
        }


        /// <summary>
        /// Persists the rule only when ValidateBarCode accepts it; the validation message is
        /// dropped, so callers needing the reason must call ValidateBarCode themselves.
        /// </summary>
        public bool SaveBarCodeScaleRule(BarcodeScaleRule rule)
        {
            //验证通过后在保存
            var (success, result) = ValidateBarCode(rule);
            if (!success)
            {
                return false;
            }
            // Stored as JSON under ScaleRuleConfig, the key GetBarCodeScaleRule reads.
            var dicValue = JsonConvert.SerializeObject(rule);
            return SaveOrUpdateScaleDictionary("ScaleRuleConfig", dicValue);
        }
    }
}
