/*
 * Reads and writes point-of-sale settings kept in DictionaryService under fixed keys. These cover
 * the sale configuration, the camera rectangle and selection, AI vendor and recognition options,
 * electronic price tags and three auto-print flags. Reading or saving the sale configuration also
 * pushes its print defaults into Global, and saving sets the GlobalData online state from the
 * offline flag. Most getters fall back to defaults when nothing is stored, and a price tag setting
 * under the global key is moved to a per-store key on first read. The camera, selection, AI and
 * price tag savers reject null.
 */
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Infrastructure.Global;
using Cashier.Model;
using Cashier.Model.Enums;
using Cashier.Model.Sys.Ai;
using Newtonsoft.Json;
using NLog;
using Scales.Share.Interface;
using System;
using System.Windows.Media;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Model;
using Rectangle = System.Drawing.Rectangle;
using SaleConfig = Cashier.Infrastructure.Model.SaleConfig;

namespace Cashier.Service.Sys.Setting
{
    public class PosSettingService
    {
        private readonly DictionaryService _dictionaryService = new DictionaryService();
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 销售配置
        /// </summary>
        public SaleConfig GetSaleConfig()
        {
            // Readers and writers of this setting must use the same key spelling, payParament.
            var result = _dictionaryService.GetConfigModel<SaleConfig>("payParament");
            if (result == null)
            {
                // The defaults used when nothing is stored are the background business version and
                // weight type "0"; they are not saved here.
                result = new SaleConfig();
                result.BusinessVersion = BusinessVersion.Background;
                result.WeightType = "0";
            }
            // Every read refreshes Global's print defaults, so code that only reads the
            // configuration still updates them.
            Global.IsDefaultPrintReceipt = result.IsDefaultPrintReceipt;
            Global.IsDefaultPrintReturn = result.IsDefaultPrintReturn;
            return result;
        }


        /// <summary>
        /// 对于500机型等需要取扫描枪类型的，调用此方法
        /// </summary>
        public SaleConfig GetSaleConfig(IScaleConfigService scaleConfigService)
        {
            return GetSaleConfig();
        }

        public void SaveSaleConfig(SaleConfig payParameter)
        {
            _dictionaryService.SaveConfig("payParament", JsonConvert.SerializeObject(payParameter));
            // The online state is the inverse of IsOfflineMode and is applied right after the
            // save.
            GlobalData.Instance.IsOnline = !payParameter.IsOfflineMode;
            Global.IsDefaultPrintReceipt = payParameter.IsDefaultPrintReceipt;
            Global.IsDefaultPrintReturn = payParameter.IsDefaultPrintReturn;
            _logger.Info("切换在线状态 IsOnline："+GlobalData.Instance.IsOnline.ToString());
        }
        /// <summary>
        /// 修改离线模式
        /// </summary>
        /// <param name="isOffline"></param>
        public void SaveOfflineMode(bool isOffline)
        {
            if (!isOffline)
            {
                // Going back online restarts network monitoring before the configuration is saved.
                NetworkAccessCounter.Instance.ReMonitor();
            }
            var sysSettingViewModel = GlobalContainer.Resolve<IScaleConfigService>();
            // Rewrites the whole sale configuration with only IsOfflineMode changed. If nothing
            // was stored, the default built by GetSaleConfig is what SaveSaleConfig persists.
            var sysSetting = GetSaleConfig(sysSettingViewModel);
            sysSetting.IsOfflineMode = isOffline;
            SaveSaleConfig(sysSetting);
        }


        /// <summary>
        /// 保存摄像头设置
        /// </summary>
        /// <param name="setting"></param>
        public void SaveCameraSetting(Rectangle? setting)
        {
            // A rectangle with no value throws before anything is saved.
            if (!setting.HasValue)
            {
                throw new Exception("setting");
            }
            _dictionaryService.SaveConfigJson("CameraSetting",setting);
        }

        /// <summary>
        /// 获取摄像头设置
        /// </summary>
        /// <returns></returns>
        public Rectangle? GetCameraSetting()
        {
            return _dictionaryService.GetConfigModel<Rectangle>("CameraSetting");
        }

        /// <summary>
        /// 保存摄像头选区设置
        /// </summary>
        /// <param name="setting"></param>
        public void SaveSelectImg(PointCollection setting)
        {
            if (setting == null)
            {
                throw new Exception("setting");
            }
            _dictionaryService.SaveConfigJson("SelectImg",setting);
        }

        /// <summary>
        /// 获取摄像头选区设置
        /// </summary>
        /// <returns></returns>
        public PointCollection GetSelectImg()
        {
            return _dictionaryService.GetConfigModel<PointCollection>("SelectImg");
        }

        public void SaveAiSetting(AiSetting setting)
        {
            if (setting == null)
            {
                throw new ArgumentNullException(nameof(setting));
            }

            _dictionaryService.SaveConfigJson("AiSetting", setting);
        }

        public void SaveAi(AiSetting setting,long storeId)
        {
            if (setting == null)
            {
                throw new ArgumentNullException(nameof(setting));
            }

            _dictionaryService.SaveConfigJson("AiSetting", setting);
        }

        public AiSetting GetAiSetting(bool useDefault = true)
        {
            var setting = _dictionaryService.GetConfigModel<AiSetting>("AiSetting");
            // The default vendor is used only when nothing is stored and useDefault is true;
            // otherwise null can be returned.
            if (setting == null && useDefault)
            {
                setting = new AiSetting() { Vendor = AiVendor.公有云 };
            }

            return setting;
        }
        /// <summary>
        /// 读取电子价签配置
        /// </summary>
        public PriceTagSetting GetPriceTagSetting(long storeId, bool useDefault = true)
        {
            var key = ConfigKeys.GetStoreKey(storeId, "ElecPriceTag");

            // Lookup order is the store key, then the global ElecPriceTag key. A global value is
            // saved under this store's key and the global key is deleted, so the migration happens
            // once and later stores find no global value.
            var setting = _dictionaryService.GetConfigModel<PriceTagSetting>(key);
            if (setting == null)
            {
                setting = _dictionaryService.GetConfigModel<PriceTagSetting>("ElecPriceTag");
                if (setting != null)
                {
                    SavePriceTagSetting(storeId, setting);
                    _logger.Info($"发现全局的电子价签设置，已转移为门店{storeId}的设置");
                    _dictionaryService.DeleteByKey("ElecPriceTag");
                }
            }
            // Passing useDefault false lets callers tell that neither key held a setting.
            if (setting == null && useDefault)
            {
                setting = new PriceTagSetting() { TagBrand = PriceTagBrand.自研价签 };
            }

            return setting;
        }

        public void SavePriceTagSetting(long storeId, PriceTagSetting setting)
        {
            if (setting == null)
            {
                throw new ArgumentNullException(nameof(setting));
            }
            // Saves under the store-specific key that GetPriceTagSetting reads first.
            _dictionaryService.SaveStoreConfigJson(storeId, "ElecPriceTag", setting);
        }

        #region ai识别配置
        /// <summary>
        /// 读取AI识别配置
        /// </summary>
        public AIRecognitionSetting GetAIRecognitionSetting(bool useDefault = true)
        {
            var setting = _dictionaryService.GetConfigModel<AIRecognitionSetting>("AIRecognitionSetting");
            if (setting == null && useDefault)
            {
                // Default when nothing is stored: efficient mode on and a minimum weighing weight
                // of 20.
                setting = new AIRecognitionSetting()
                {
                    IsEfficient = true,
                    MinimumWeighingWeight = 20m
                };
            }

            return setting;
        }

        public void SaveAIRecognitionSetting(AIRecognitionSetting setting)
        {
            if (setting == null)
            {
                throw new ArgumentNullException(nameof(setting));
            }

            _dictionaryService.SaveConfigJson("AIRecognitionSetting", setting);
        }
        #endregion

        /// <summary>
        ///是否开启自动接单打印
        /// </summary>
        public void SaveIsAutoAcceptOrderPrintConfig(string isAutoAcceptOrderPrint)
        {
            _dictionaryService.SaveConfig("IsAutoAcceptOrderPrint", isAutoAcceptOrderPrint);
        }

        /// <summary>
        ///获取是否开启自动接单打印
        /// </summary>
        public bool GetIsAutoAcceptOrderPrint()
        {
            // The flag is saved as a string, and only an integer value of 1 counts as enabled, so
            // callers should save "1" or "0".
            return _dictionaryService.GetConfigInt("IsAutoAcceptOrderPrint") == 1;
        }

        /// <summary>
        /// 是否开启自动打印付款码
        /// </summary>
        /// <param name="isAutoPrintPaymentCode"></param>
        public void SaveIsAutoPrintPaymentCode(string isAutoPrintPaymentCode)
        {
            _dictionaryService.SaveConfig("IsAutoPrintPaymentCode", isAutoPrintPaymentCode);
        }
        
        /// <summary>
        ///是否开启自动打印付款码
        /// </summary>
        public bool GetIsAutoPrintPaymentCode()
        {
            // As with the auto-accept flag, only a stored value of 1 counts as enabled.
            return _dictionaryService.GetConfigInt("IsAutoPrintPaymentCode") == 1;
        }

        /// <summary>
        /// 是否开启自动打印分账支付小票
        /// </summary>
        /// <param name="isAutoPrintSharePay"></param>
        public void SaveIsAutoPrintSharePay(string isAutoPrintSharePay)
        {
            _dictionaryService.SaveConfig("IsAutoPrintSharePay", isAutoPrintSharePay);
        }
        
        /// <summary>
        ///是否开启自动打印分账支付小票
        /// </summary>
        public bool GetIsAutoPrintSharePay()
        {
            // As with the other auto-print flags, only a stored value of 1 counts as enabled.
            return _dictionaryService.GetConfigInt("IsAutoPrintSharePay") == 1;
        }
    }
}
