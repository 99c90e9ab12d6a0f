/*
 * Moves the label template file shipped in the application folder to the per-user location in
 * LabelTemplatePath, unless a copy is already there. The first run moves the file. Later runs keep
 * the existing user copy and delete the shipped one, so a shipped file never overwrites it.
 */
using Cashier.Common.Global;
using Cashier.Common.Util;
using NLog;
using Shared.Language.Helper;
using Shared.Services;
using System;
using System.IO;
using System.Windows.Interop;
using System.Windows;
using Cashier.UIPro.Windows;

namespace Cashier.Main.BootStrapper
{
    public class InitTemplates
    {
        public static void Init()
        {
            // This source path resolves against the application's base directory.
            var srcpath = FileUtil.GetAppAbsolutePath("LabelTemplate\\labelTemplates.json");
            var dir = Path.GetDirectoryName(LabelTemplatePath);
            // 如果目录不存在，则创建
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
                _logger.Info($"创建目录：{dir}");
            }
            if (File.Exists(LabelTemplatePath))
            {
                if (File.Exists(srcpath))
                {
                    File.Delete(srcpath);
                }
                return;
            }
            try
            {
                if (File.Exists(LabelTemplatePath))
                {
                    File.Delete(LabelTemplatePath);
                }
                // File.Move throws when srcpath is missing, for example when both files are gone.
                // The error is logged and Init returns normally.
                File.Move(srcpath, LabelTemplatePath);
                _logger.Info($"移动文件：{srcpath}到{LabelTemplatePath}");
            }
            catch (Exception ex)
            {
                _logger.Error("移动" + srcpath + "失败：" + ex.Message);
            }
        }
        private readonly static Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// This static initializer runs before Init is first used, so Global.LocalAppDataPath must
        /// already be usable when the class is first touched.
        /// </summary>
        public static String LabelTemplatePath = Path.Combine(Global.LocalAppDataPath, "LabelTemplate\\labelTemplates.json");
    }
}
