/*
 * Creates or upgrades the local SQLite product database at startup. PrepareDb runs the embedded
 * init script when the database file is missing, otherwise it calls Upgrade. Upgrade lists the
 * embedded upgrade scripts and keeps those whose version number is higher than the database's
 * user_version. It sorts them by that number, backs up the file, then runs them in order. Errors
 * are logged rather than thrown, and ExecuteOptimize runs in the finally block on every path.
 */
using Infrastructure.Interfaces;
using Product.Core.Interfaces;
using Product.Data.Helper;
using Product.Infrastructure.Utils;
using Cashier.Common.Global;
using Cashier.Common.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Product.Service
{
    public class ProductDatabaseService : IDatabaseVersionService
    {
        /// <summary>
        /// Relative to Global.LocalAppDataPath. Its presence decides whether PrepareDb creates or
        /// upgrades.
        /// </summary>
        public const string ProductDataFilePath = "data/db/product.db";
        public const string ResourceModule = "Product.Infrastructure";
        /// <summary>
        /// Embedded resource names, read through IResourceService under the ResourceModule
        /// assembly.
        /// </summary>
        public const string ProductDataSqlPath = "Resources.init.product_init.sql";
        public const string UpgradeSqlPath = "Resources.upgrade";
        public const string BackupPath = "data\\backup";

        private readonly ILsLogger _logger;
        private readonly DBHelper _dBHelper;
        private readonly IResourceService _resourceService;

        public ProductDatabaseService(ILsLogger logger, DBHelper dBHelper, IResourceService resourceService)
        {
            _logger = logger;
            _dBHelper = dBHelper;
            _resourceService = resourceService;
        }

        public void PrepareDb()
        {
            try
            {
                // InitDataBase finishes before ExecuteOptimize runs, so ExecuteOptimize runs
                // after the tables exist. Exceptions from it reach the catch below.
                if (FileUtil.NotExists(Path.Combine(Global.LocalAppDataPath, ProductDataFilePath)))
                {
                    InitDataBase();
                }
                else
                {
                    Upgrade();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"准备{ProductDataFilePath}数据库出错", ex);
            }
            finally
            {
                this._dBHelper.ExecuteOptimize();
            }
        }

        /// <summary>
        /// 将版本字符串转为数值比较（兼容v1.3.1.1,V1.3.1.2,1.4.8,1.5)
        /// </summary>
        /// <param name="versionName"></param>
        /// <returns></returns>
        private int GetVersionNum(string versionName)
        {
            // A blank name gives 0. That is never greater than the database version, so such a
            // file is never selected.
            if (string.IsNullOrWhiteSpace(versionName))
            {
                return 0;
            }
            // Missing parts count as 0, so every version has four parts: "1.5" is 1500 and comes
            // after "1.4.8" (1480) and "1.3.1.1" (1311).
            var parts = versionName.Replace("v", "").Replace("V", "").Split('.');
            versionName = string.Concat(parts) + new string('0', Math.Max(0, 4 - parts.Length));

            return versionName.ToInt(0);
        }

        /// <summary>
        /// 初始化db,应用第一次创建数据库文件时执行
        /// </summary>
        protected void InitDataBase()
        {
            // The whole init script is read as one string and run in a single ExecuteNonQuery.
            var sql = _resourceService.ReadTextResource(ResourceModule, ProductDataSqlPath);
            _logger.Info($"【商品】准备执行sql创建数据库");
            var rt = _dBHelper.ExecuteNonQuery(sql);
            _logger.Info($"【商品】数据库创建成功，sql执行结果：{rt}");
        }

        //备份数据库
        protected void Backup()
        {
            try
            {
                var srcPath = Path.Combine(Global.LocalAppDataPath, ProductDataFilePath);
                var bakPath = Path.Combine(Global.LocalAppDataPath, $"{BackupPath}\\product_{DateTime.Now.ToString("yyyy-MM-dd_HHmmss")}.db");
                var bakDir = Path.Combine(Global.LocalAppDataPath, BackupPath);
                if (!Directory.Exists(bakDir))
                {
                    Directory.CreateDirectory(bakDir);
                }
                File.Copy(srcPath, bakPath, true);
                _logger.Info($"成功备份数据库至：{bakPath}");
            }
            catch (Exception ex)
            {
                _logger.Error($"备份数据库出错：{ex.Message}");
            }
        }

        /// <summary>
        /// 获取当前数据库版本号
        /// </summary>
        /// <returns></returns>
        protected int GetDbVersion()
        {
            return _dBHelper.ExecuteScalar("PRAGMA USER_VERSION").ToInt(0);
        }

        protected List<string> GetSqlFilesForUpgrade(List<string> list)
        {
            var files = new List<Tuple<string, int>>();
            foreach (var f in list)
            {
                // Reduces a resource name to its version text, e.g.
                // "Product.Infrastructure.Resources.upgrade.product_v1.5.sql" becomes "v1.5",
                // which is 1500.
                var tempVersionName = f.Substring(f.LastIndexOf('\\') + 1).Replace(".sql", "").Replace($"{ResourceModule}.{UpgradeSqlPath}", "").Replace(".product_", "");
                var ver = GetVersionNum(tempVersionName);
                // Only files newer than the current database version are kept. GetDbVersion is
                // queried again for each file.
                if (ver > GetDbVersion())
                {
                    files.Add(Tuple.Create(f, ver));
                }
            }
            // Sorted by numeric version rather than by name, so version 1500 runs after 1480.
            return files.OrderBy(o => o.Item2).Select(o => o.Item1).ToList();
        }

        protected void Upgrade()
        {
            // Used only in the log message below.
            int verBefore = GetDbVersion();

            //检查升级文件
            var list = _resourceService.GetFileList(ResourceModule, $"{UpgradeSqlPath}");

            // With no upgrade resources at all, the method returns before any backup.
            if (list.Count == 0)
            {
                _logger.Info($"当前数据库已是最新，无需升级");
                return;
            }
            var files = GetSqlFilesForUpgrade(list);
            // When every script is at or below the database version, nothing runs and no backup is
            // made.
            if (files.Count > 0)
            {
                var logStr = $"准备升级数据库，升级前Db版本：{verBefore},从升级脚本目录[{UpgradeSqlPath}]共读取到了{list.Count}个文件,升级文件为{string.Join(",", files)}";
                _logger.Info(logStr);
                // The backup is taken once, before the first script runs.
                this.Backup();
                foreach (var f in files)
                {
                    try
                    {
                        // Strips the module prefix because ReadTextResource takes the module and
                        // the relative path separately.
                        var sqlPath = f.Replace($"{ResourceModule}.", "");
                        var sql = _resourceService.ReadTextResource(ResourceModule, sqlPath);
                        _logger.Info($"开始执行数据升级脚本[{sqlPath}]");
                        // A failing script is logged and the upgrade stops there;
                        // nothing is rolled back.
                        try
                        {
                            _dBHelper.ExecuteNonQuery(sql);
                            _logger.Info($"执行数据升级脚本[{f}]成功");
                        }
                        catch (Exception ex)
                        {
                            _logger.Error($"以ADO方式执行升级脚本[{sqlPath}]失败", ex);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Reaches here only if reading the script fails. Unlike an execution
                        // failure, the loop then moves on to the next script.
                        _logger.Error($"升级数据库，执行升级脚本[{f}]出错", ex);
                    }
                }
                _logger.Info("数据库升级完毕");
            }
        }
    }
}
