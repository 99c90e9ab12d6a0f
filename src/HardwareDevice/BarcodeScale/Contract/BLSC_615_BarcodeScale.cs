/*
 * Turns the product list passed to GeneratePLUFile into a CSV table and sends it to the scale over
 * HTTP on port 2405. GeneratePLUFile only stores the products and rule in two properties, and
 * Upload reads them, so Upload must run after GeneratePLUFile. Each product becomes one 13-column
 * row. Weighed items get per-kilogram prices, and every row gets a barcode-type code that
 * GetBarCodeType picks from the rule. Upload posts a clear request, PUTs the full CSV, then writes
 * the same CSV to a time-named text file under DataPath.
 */
using NLog;
using HardwareDevice.Common.Enums;
using HardwareDevice.Factory.BarCode;
using HardwareDevice.Helper;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using HardwareDevice.Common.Utils;
using HardwareDevice.Model;
using HardwareDevice.Enums;

namespace HardwareDevice.BarcodeScale.Contract
{
    /// <summary>
    /// BLSC_615 条码秤实现（支持18位/13位协议过渡）
    /// </summary>
    public class BLSC_615_BarcodeScale : BarcodeScaleBase
    {
        #region 协议编码常量（增强可读性）

        // EAN-13 协议
        public const string EAN13_PRICE_264 = "01";
        public const string EAN13_PRICE_255 = "02";
        public const string EAN13_PRICE_165 = "22";
        public const string EAN13_WEIGHT_264 = "05";
        public const string EAN13_WEIGHT_255 = "07";
        public const string EAN13_WEIGHT_165 = "27";

        // EAN-18 协议
        public const string EAN18_PW_1655 = "40";          // 价重模式无总价码 11位
        public const string EAN18_PW_1655_total = "30";    // 价重模式带总价码 11位 
        public const string EAN18_PW_2555 = "48";          // 价重模式相同折扣
        public const string EAN18_PW_2555_total = "50";    // 价重模式相同折扣
        public const string EAN18_WP_2555_total = "46";    // 重价模式带总价

        #endregion

        /// <summary>
        /// Set by GeneratePLUFile and read by Upload; both are null until GeneratePLUFile has run.
        /// </summary>
        public List<ScaleBarProductItem> _productItems { get; set; }
        public BarcodeScaleRule _barcodeScaleRule { get; set; }

        public override bool IsUserPort => false;

        public override BarCodeScaleModel ScaleModel => BarCodeScaleModel.BLS_C615;

        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        #region 核心方法

        /// <summary>
        /// Does nothing, because Upload sends the barcode type in each CSV row's barcode_type
        /// column.
        /// </summary>
        public override void Init(BarcodeScaleItem scaleItem, BarcodeScaleRule barcodeConfig)
        {
        }

        /// <summary>
        /// Reports success without writing anything; no hotkey file is produced.
        /// </summary>
        public override Task<bool> GenerateHotKeyFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleRule barcodeConfig)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Only keeps the list and rule for Upload; the scale item argument is not used and no file
        /// is written.
        /// </summary>
        public override Task<bool> GeneratePLUFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleItem barcodeScaleItem, BarcodeScaleRule Rules)
        {
            _productItems = scaleProducts;
            _barcodeScaleRule = Rules;
            return Task.FromResult(true);
        }

        /// <summary>
        /// Reports true because this scale is reached over HTTP only and needs no native library.
        /// </summary>
        public override bool CheckDll()
        {
            return true;
        }

        public override Task<bool> Upload(string ip, int port)
        {
            // CSV header; each row fills these columns by index, so this order and the row[n]
            // assignments below must stay in step.
            var headers = new[]
            {
                "goodsid", "goodsname", "unit", "spell", "item_no",
                "deptid", "price", "price_model", "label_no",
                "barcode_type", "price2", "price4", "shelflife"
            };

            var rules = new List<string[]>();

            foreach (var item in _productItems)
            {
                var row = new string[headers.Length];

                row[0] = item.SteelyardCode;
                row[1] = item.pName;
                row[2] = item.WeightWay == 1 ? "kg" : "个";
                row[3] = ""; // spell 为空
                // Left-pads the scale code with zeros to the rule's product-code length, e.g.
                // "123" with length 5 becomes "00123"; longer codes are kept whole.
                row[4] = item.ScaleBarCode.PadLeft(_barcodeScaleRule.ProductCodeLength, '0');
                row[5] = _barcodeScaleRule.ProductSign;

                // WeightWay 2 is sold per piece and keeps SalePrice as is; every other way
                // multiplies SalePrice by the ratio puName.GetRatio returns for "kg".
                if (item.WeightWay == 2)
                {
                    row[6] = FormatPrice(item.SalePrice);
                }
                else
                {
                    row[6] = FormatPrice(item.SalePrice * item.puName.GetRatio("kg"));
                }

                // price_model is 0 only for WeightWay 1 (the same case that gets unit "kg") and 1
                // for all other ways.
                row[7] = item.WeightWay == 1 ? "0" : "1";
                row[8] = "0"; // label_no 始终为0

                // --- 条码类型智能选择 ---
                var barCodeType = GetBarCodeType(_barcodeScaleRule);
                // The type depends only on the rule, so every row carries the same value even
                // though it is recomputed per item.
                row[9] = barCodeType;

                // A missing member price is sent as 0.00, scaled the same way as the sale price
                // below.
                decimal vipPrice = item.VipPrice ?? 0m;
                if (item.WeightWay == 2)
                {
                    row[10] = FormatPrice(vipPrice);        // price2
                    row[11] = FormatPrice(item.SalePrice); // price4
                }
                else
                {
                    row[10] = FormatPrice(vipPrice * item.puName.GetRatio("kg"));        // price2
                    row[11] = FormatPrice(item.SalePrice * item.puName.GetRatio("kg")); // price4
                }
                // A negative shelf life is clamped to 0.
                row[12] = Math.Max(item.ExpireDays, 0).ToString();

                rules.Add(row);
            }

            // The clear's status is not checked, so the PUT below runs even if clearing failed.
            ClearAllProducts(ip);
            _logger.Info("开始传秤");

            var csvText = CsvUtil.GenerateText(headers, rules);
            _logger.Info("发送给秤的CSV：\n" + csvText);

            // Upload's result reflects only this PUT; the CSV is saved to the log file afterwards
            // either way.
            bool result = AllUpdateProducts(ip, csvText);
            SaveDataLog(csvText);

            return Task.FromResult(result);
        }

        #endregion

        #region 条码类型判断

        /// <summary>
        /// Maps the rule's barcode type and its sign and code lengths to the two-character code the
        /// scale expects; a null rule yields an empty string. For example, EAN13_WEIGHT with sign
        /// length 2 and code length 6 gives "05", and sign length 2 with any other code length
        /// gives "07".
        /// </summary>
        private string GetBarCodeType(BarcodeScaleRule rules)
        {
            if (rules == null) return string.Empty;

            // 企业指定类型
            var type = rules.BarCodeTypeNew;

            // 1. 处理 13 位条码
            if (type == BarCodeType.EAN13_PRICE)
            {
                if (rules.ProductSignLength == 1) return EAN13_PRICE_165;        // 1+6
                if (rules.ProductSignLength == 2 && rules.ProductCodeLength == 6) return EAN13_PRICE_264; // 2+6
                return EAN13_PRICE_255; // 2+5
            }
            if (type == BarCodeType.EAN13_WEIGHT)
            {
                if (rules.ProductSignLength == 1) return EAN13_WEIGHT_165;       // 1+6
                if (rules.ProductSignLength == 2 && rules.ProductCodeLength == 6) return EAN13_WEIGHT_264; // 2+6
                return EAN13_WEIGHT_255; // 2+5
            }

            // 2. 处理 18 位条码（根据价格模式和位数选择）
            if (type == BarCodeType.EAN18_WEIGHT_PRICE)
                return Get18DigitProtocol(rules, isWeightFirst: true);
            if (type == BarCodeType.EAN18_PRICE_WEIGHT)
                return Get18DigitProtocol(rules, isWeightFirst: false);

            // 3. 兜底逻辑（防止遗漏）
            return GetFallbackProtocol(rules);
        }

        // 统一 18 位协议选择
        private string Get18DigitProtocol(BarcodeScaleRule rules, bool isWeightFirst)
        {
            // 1 = 带总价码, 0 = 等总价码
            bool isTotalPriceMode = (rules.PriceType == 1);

            // 如果是重价模式
            if (isWeightFirst) return EAN18_WP_2555_total;

            // 价重模式
            if (rules.ProductSignLength == 1) // 1+6
            {
                // PriceType 1 selects the with-total code "30"; any other PriceType gives "40".
                return isTotalPriceMode ? EAN18_PW_1655_total : EAN18_PW_1655;
            }
            if (rules.ProductSignLength == 2) // 2+5
            {
                return isTotalPriceMode ? EAN18_PW_2555_total : EAN18_PW_2555;
            }

            // Sign lengths other than 1 or 2 reach the fallback, which uses the length of the
            // ProductSign text rather than ProductSignLength.
            return GetFallbackProtocol(rules);
        }

        // 兜底策略
        private string GetFallbackProtocol(BarcodeScaleRule rules)
        {
            // 根据标识长度猜测协议
            if (rules.BarCodeTypeNew.Is18Digit())
            {
                // A one-character ProductSign gives "30", and any other length gives "50".
                return rules.ProductSign.Length == 1 ? EAN18_PW_1655_total : EAN18_PW_2555_total;
            }
            // Every type that is not 18-digit and arrives here gets "02".
            return EAN13_PRICE_255;
        }

        #endregion

        #region 文件与导出

        /// <summary>
        /// 保存数据日志
        /// </summary>
        /// <param name="csvText"></param>
        private void SaveDataLog(string csvText)
        {
            try
            {
                // The name is generated under DataPath, and its folder is created first so the
                // write does not fail when the folder is missing.
                var pullFileName = Printer.HardwareDevice.Helper.FileUtil.GenerateTimeBasedFileName(".txt", DataPath);
                var dataPath = Path.GetDirectoryName(pullFileName);
                if (!string.IsNullOrEmpty(dataPath)) Directory.CreateDirectory(dataPath);

                // Written as UTF-16 (Encoding.Unicode). Failures are only logged, so saving never
                // changes Upload's result.
                File.WriteAllText(pullFileName, csvText, System.Text.Encoding.Unicode);
            }
            catch(Exception e)
            {
                _logger.Error(e, "保存商品日志出错");
            }


        }

        #endregion

        #region 工具函数

        private static string FormatPrice(decimal price)
        {
            // Rounds to two decimals. ToString() has no format provider, so the decimal separator
            // follows the current culture.
            return NumberUtil.RoundFixed(price, 2).ToString();
        }

        #endregion

        #region HTTP通信

        /// <summary>
        /// Same endpoint as AllUpdateProducts, but sent with POST instead of PUT.
        /// </summary>
        private bool UploadProducts(string ip, string csvProductData)
        {
            var url = $"http://{ip?.Trim()}:2405" + $"/table/goods";
            var httpStatusCode = LightHttp.Post(url, csvProductData, contentType: "text/csv");
            return CheckStatus(httpStatusCode);
        }

        private bool AllUpdateProducts(string ip, string csvProductData)
        {
            var url = $"http://{ip?.Trim()}:2405" + $"/table/goods";
            // Sends the CSV as text/csv to /table/goods on fixed port 2405; the IP is trimmed
            // before use.
            var httpStatusCode = LightHttp.Put(url, csvProductData, contentType: "text/csv");
            return CheckStatus(httpStatusCode);
        }

        private bool ClearAllProducts(string ip)
        {
            var url = $"http://{ip?.Trim()}:2405" + $"/table/goods/all";
            // An empty POST to /table/goods/all is the clear request Upload sends before the PUT.
            var httpStatusCode = LightHttp.Post(url, null, contentType: "text/plain");
            return CheckStatus(httpStatusCode);
        }

        private bool CheckStatus(HttpStatusCode statusCode)
        {
            // Any client or server error status (400 and above) counts as failure. Every other
            // status code is reported as success.
            if ((int)statusCode >= 400)
            {
                _logger.Error($"传秤失败，秤接口返回了错误，http状态码：{(int)statusCode}");
                return false;
            }
            return true;
        }

        #endregion
    }
}
