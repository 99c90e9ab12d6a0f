/*
 * Keeps the electronic scale configuration as JSON under one dictionary key through the barcode
 * scale service, and works out the weighing unit from the sale settings. Deleting writes an empty
 * string, so a later GetScaleConfig returns null.
 */
using Cashier.Infrastructure.Global;
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale.DataTransfer;
using Newtonsoft.Json;
using Scales.Share.Interface;
using System;

namespace Scales.Main.Services
{
    /// <summary>
    /// 电子秤配置保存在本店的秤字典中
    /// </summary>
    public class ScaleConfigService : IScaleConfigService
    {
        private const string ScaleConfigKey = "EScaleConfig";

        private readonly IBarcodeScaleService _barcodeScaleService;

        public ScaleConfigService(IBarcodeScaleService barcodeScaleService)
        {
            _barcodeScaleService = barcodeScaleService;
        }

        public EScaleConfig GetScaleConfig()
        {
            var value = _barcodeScaleService.GetScaleDictionaryValue(ScaleConfigKey);
            return string.IsNullOrEmpty(value) ? null : JsonConvert.DeserializeObject<EScaleConfig>(value);
        }

        public void SaveScaleConfigurations(EScaleConfig config)
        {
            _barcodeScaleService.SaveOrUpdateScaleDictionary(ScaleConfigKey, JsonConvert.SerializeObject(config));
        }

        public void DeleteEScaleConfig()
        {
            _barcodeScaleService.SaveOrUpdateScaleDictionary(ScaleConfigKey, string.Empty);
        }

        /// <summary>
        /// 按收银设置的称重单位，"g"为克，未设置时为kg
        /// </summary>
        public ScaleUnit GetSavedUnit()
        {
            var unit = GlobalObject.SaleConfig?.WeighUnitTypeNew;
            // Only lowercase "g" maps to 克; "G" goes on to the parse below.
            if (unit == "g")
            {
                return ScaleUnit.克;
            }
            // Other text parses case-insensitively, so "kg" or "KG" give kg. Null, unknown text or
            // a parse to None all fall back to kg.
            return Enum.TryParse(unit, true, out ScaleUnit result) && result != ScaleUnit.None ? result : ScaleUnit.kg;
        }
    }
}
