using Cashier.Common.Global;
using Infrastructure.Interfaces;
using NLog;
using Printer.Core.Interface;
using Printer.Main.Data;
using System;
using System.IO;
using System.Linq;
using DBHelper = Printer.Main.Data.DBHelper;

namespace Printer.Main.Service
{
    /// <summary>
    /// 打印库 printer.db：不存在时按初始化脚本创建，存在时执行高于当前版本的升级脚本
    /// </summary>
    public class PrinterSqlMigrationService : IPrinterSqlMigrationService
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private const string PrinterDataFilePath = "data/db/printer.db";
        private const string ResourceModule = "Printer.Main";
        private const string InitSqlPath = "Resources.init.printer_init.sql";
        private const string UpgradeSqlPath = "Resources.upgrade";

        private readonly DBHelper _dBHelper;
        private readonly IResourceService _resourceService;

        public PrinterSqlMigrationService(DBHelper dBHelper, IResourceService resourceService)
        {
            _dBHelper = dBHelper;
            _resourceService = resourceService;
        }

        public void PrepareDb()
        {
            try
            {
                _dBHelper.InitDbHelper(DBType.Print);
                if (File.Exists(Path.Combine(Global.LocalAppDataPath, PrinterDataFilePath)))
                {
                    Upgrade();
                }
                else
                {
                    _dBHelper.ExecuteNonQuery(_resourceService.ReadTextResource(ResourceModule, InitSqlPath));
                    _logger.Info("【打印】数据库创建成功");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "准备data/db/printer.db数据库出错");
            }
            finally
            {
                _dBHelper.ExecuteOptimize();
            }
        }

        /// <summary>
        /// 文件名如 Printer.Main.Resources.upgrade.v2.0.1.sql，版本 201 大于 user_version 时按版本顺序执行
        /// </summary>
        private void Upgrade()
        {
            int version = _dBHelper.ExecuteScalar("PRAGMA USER_VERSION").ToInt();
            var scripts = _resourceService.GetFileList(ResourceModule, UpgradeSqlPath)
                .Select(file => (file, version: GetVersionNum(file)))
                .Where(o => o.version > version)
                .OrderBy(o => o.version);
            foreach (var (file, _) in scripts)
            {
                try
                {
                    _dBHelper.ExecuteNonQuery(_resourceService.ReadTextResource(ResourceModule, file.Replace(ResourceModule + ".", "")));
                    _logger.Info($"执行数据升级脚本[{file}]成功");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"执行数据升级脚本[{file}]失败");
                }
            }
        }

        private static int GetVersionNum(string file)
        {
            var name = file.Substring(file.LastIndexOf('\\') + 1).Replace(".sql", "").Replace(ResourceModule + "." + UpgradeSqlPath + ".", "");
            return name.Replace("v", "").Replace("V", "").Replace(".", "").ToInt();
        }
    }
}
