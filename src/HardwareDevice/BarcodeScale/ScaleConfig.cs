/*
 * Builds per-model folder paths for barcode scales under the application base directory, through
 * one lazily created shared instance. The data path is always the model's SDK path plus a "data"
 * subfolder.
 */
using HardwareDevice.Enums;
using System;
using System.IO;

namespace HardwareDevice.BarcodeScale
{
    /// <summary>
    /// 条码秤目录：程序目录\BarcodeScale\型号\（SDK），其下 data 为秤数据目录
    /// </summary>
    public class ScaleConfig
    {
        private static readonly Lazy<ScaleConfig> _instance = new(() => new ScaleConfig());

        private ScaleConfig() { }

        public static ScaleConfig Instance => _instance.Value;

        /// <summary>
        /// 秤端头SDK目录
        /// </summary>
        public string GetBasePath(BarCodeScaleModel model)
        {
            // The enum member name is used as the folder name, so renaming a model member changes
            // which folder is looked up.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BarcodeScale", model.ToString());
        }

        /// <summary>
        /// 秤数据目录
        /// </summary>
        public string GetDataPath(BarCodeScaleModel model)
        {
            return Path.Combine(GetBasePath(model), "data");
        }
    }
}
