using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Cashier.Common.Global;
using Cashier.Common.Util;
using Infrastructure.Interfaces;
using NLog;
using Scales.Main.Model;
using Shared.Util;

namespace Scales.Main.Data
{
    /// <summary>
    /// 电子秤数据初始化
    /// </summary>
    public class DataManager
    {
        #region Apple

        private readonly IResourceService _resourceService;


        /// <summary>
        /// Scale.db文件路径
        /// </summary>
        private const string OrderDataFilePath = "data/db/Scale.db";

        /// <summary>
        /// 资源所在的模块名称
        /// </summary>
        private const string ResourceModule = "Scales.Main";

        /// <summary>
        /// 初始化数据库脚本文件名
        /// </summary>
        private const string ScaleDataSqlPath = "Resource.init.scale_init.sql";

        /// <summary>
        /// 升级SQL文件的目录
        /// </summary>
        private const string UpgradeSqlPath = "Resources.upgrade";

        /// <summary>
        /// 创建时备份的目录
        /// </summary>
        private const string BackupPath = "data\\backup";

        private DBHelper _dBHelper;

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        #endregion


        public DataManager(DBHelper dbHelper, IResourceService resourceService)
        {
            _dBHelper = dbHelper;
            _resourceService = resourceService;
        }

        /// <summary>
        /// 数据库存在则升级，否则创建
        /// </summary>
        public void PrepareDb()
        {
            try
            {
                // Only the file's presence decides the path: an existing file is upgraded in
                // place, and an absent one is created from the init script.
                if (File.Exists(Path.Combine(Global.LocalAppDataPath, OrderDataFilePath)))
                {
                    Upgrade();
                    DataTransfer();
                }
                else
                {
                    // Exceptions thrown in here reach the catch below.
                    InitDataBase();
                    DataTransfer();
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and not rethrown, so a failed create or upgrade leaves
                // the caller running with whatever state the database reached.
                _logger.Error(exception, @"准备data/db/Scale.db数据库出错");
            }
            finally
            {
                // Runs on both paths, even after a failure. On the create path it runs after
                // creation completes.
                _dBHelper.ExecuteOptimize();
            }
        }

        /// <summary>
        /// 数据库初始化
        /// </summary>
        private void InitDataBase()
        {
            var sqlContent = _resourceService.ReadTextResource(ResourceModule, ScaleDataSqlPath);
            _logger.Info("【电子秤】准备执行sql创建数据库");
            // The whole script text goes in one ExecuteNonQuery call with no parameters; any
            // failure propagates to PrepareDb, where it is logged.
            int result = _dBHelper.ExecuteNonQuery(sqlContent, null);
            _logger.Info($"【电子秤】数据库创建成功，sql执行结果：{result}");
        }


        /// <summary>
        /// 数据迁移
        /// </summary>
        private void DataTransfer()
        { }

        /// <summary>
        /// 获取Scale.db的数据库版本值
        /// </summary>
        /// <returns></returns>
        protected int GetDbVersion()
        {
            // This is the SQLite user_version integer from the database header, 0 unless something
            // has set it; upgrade scripts are compared only against it.
            var dbVersion = _dBHelper.ExecuteScalar("PRAGMA USER_VERSION");
            return dbVersion.ToInt();
        }

        /// <summary>
        /// 执行数据库升级
        /// </summary>
        protected void Upgrade()
        {
            int version = GetDbVersion();
            _logger.Info($"[scale]准备升级数据库，升级前Db版本：{version}");

            var files = _resourceService.GetFileList(ResourceModule, UpgradeSqlPath);
            if (files.Count == 0)
            {
                _logger.Info("当前数据库已是最新，无需升级");
                return;
            }

            //获取需要升级的sql脚本列表
            var list = GetSqlFilesForUpgrade(files);

            // When every script is at or below the current version there is nothing to run, and
            // the method returns without writing the completion log.
            if (list.Count <= 0)
            {
                return;
            }

            //依次执行列表中的sql脚本
            foreach (var item in list)
            {
                try
                {
                    //文件名称格式类似：Scales.Main.Resources.upgrade.scale_db_v2.0.1.sql
                    var fileName = item.Replace("Scales.Main.", "");
                    // Resource names arrive with the module prefix:
                    // Scales.Main.Resources.upgrade.scale_db_v2.0.1.sql becomes
                    // Resources.upgrade.scale_db_v2.0.1.sql, which is then read relative to
                    // ResourceModule.
                    var sqlContent = _resourceService.ReadTextResource(ResourceModule, fileName);
                    _logger.Info($"开始执行数据升级脚本[{fileName}]");
                    try
                    {
                        _dBHelper.ExecuteNonQuery(sqlContent, null);
                        _logger.Info($"执行数据升级脚本[{item}]成功");
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, $"以ADO方式执行升级脚本[{fileName}]失败");
                        // A script that fails to execute stops the whole upgrade here: later,
                        // higher-version scripts are skipped and the completion log is not
                        // written.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Errors outside execution, such as reading the resource, are only logged, and
                    // the loop moves on to the next script.
                    _logger.Error(ex, $"升级数据库，执行升级脚本[{item}]出错");
                }
            }
            _logger.Info($"数据库升级完毕");
        }

        /// <summary>
        /// 过滤出需要执行升级脚本列表，区分高版本和低版本，规则是，只取大于当前数据库版本的脚本
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private List<string> GetSqlFilesForUpgrade(List<string> list)
        {
            _logger.Debug($"从升级脚本目录[{UpgradeSqlPath}]共读取到了{list.Count}个文件");

            //数据库版本注册表
            List<Tuple<string, int>> newerScripts = new List<Tuple<string, int>>();

            foreach (var item in list)
            {
                // With no backslash in the name, Substring starts at 0.
                // Scales.Main.Resources.upgrade.scale_db_v2.0.1.sql loses .sql and the prefix to
                // give .scale_db_v2.0.1, and removing .scale_db_ leaves v2.0.1.
                var names = item.Substring(item.LastIndexOf('\\') + 1).Replace(".sql", "").Replace("Scales.Main.Resources.upgrade", "").Replace(".order_", "").Replace(".scale_db_", "");
                var value = GetVersionNum(names);
                _logger.Info($@"升级文件[{item}]解析到的版本值为：{value}");
                // GetDbVersion is queried again for each file, and only a strictly greater number
                // is kept, so a script at the current version is not rerun.
                if (value > GetDbVersion())
                {
                    newerScripts.Add(Tuple.Create(item, value));
                }
            }

            // Sorting by the parsed number, not by resource name, sets the run order: 201 runs
            // before 210, whatever order GetFileList returned.
            var sortList = newerScripts.OrderBy(o => o.Item2);
            return sortList.Select(o => o.Item1).ToList();
        }

        private int GetVersionNum(string versionName)
        {
            if (string.IsNullOrWhiteSpace(versionName))
                return 0;

            // Every v, V and dot is dropped and the remaining digits are read as one integer, so
            // v2.0.1 becomes 201.
            versionName = versionName.Replace("v", "").Replace("V", "").Replace(".", "");

            return versionName.ToInt();
        }
    }
}
