using Cashier.Common.Global;
using Infrastructure.Interfaces;
using NLog;
using Printer.Core.Interface;
using Printer.Main.Data;
using System;
using System.IO;
using DBHelper = Printer.Main.Data.DBHelper;

namespace Printer.Main.Service
{
    /// <summary>
    /// 打印库 printer.db：不存在时按初始化脚本创建
    /// </summary>
    public class PrinterSqlMigrationService : IPrinterSqlMigrationService
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private const string PrinterDataFilePath = "data/db/printer.db";
        private const string ResourceModule = "Printer.Main";
        private const string InitSqlPath = "Resources.init.printer_init.sql";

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
                if (!File.Exists(Path.Combine(Global.LocalAppDataPath, PrinterDataFilePath)))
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
    }
}
