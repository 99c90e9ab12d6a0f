using System.IO;
using System.Text;
using Cashier.Infrastructure.Business;
using Shared.Util.Helper;
using Cashier.Common;
using Cashier.Common.Util;
using Cashier.Data.Provider;
using Cashier.Infrastructure.ExceptionHandling;
using Infrastructure.Interfaces;

namespace Cashier.Service.Sys
{
    /// <summary>
    /// 主库版本管理
    /// MainVersionService
    /// </summary>
    public class MainVersionService : DatabaseVersionBaseService
    {
        /// <summary>
        /// 第一个版本
        /// </summary>
        private const int FirstVersion = 1002000001;

        private readonly ILsLogger _logger;
        /// <summary>
        /// 构造函数
        /// </summary>
        public MainVersionService(ILsLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// 初始化数据库（创建数据库）
        /// </summary>
        /// <param name="SqlPath">Sql脚本路径</param>
        protected override void InitDataBase(string SqlPath)
        {
            // A missing script leaves the database untouched and logs nothing.
            if (!File.Exists(SqlPath))
            {
                return;
            }
            _logger.Info("【pos主库】准备执行sql创建数据库");
            using (StreamReader file = new StreamReader(SqlPath, Encoding.UTF8))
            {
                // The whole file runs as one ExecuteNonQuery call, and the count it returns is
                // what gets logged.
                int result = DbHelper.ExecuteNonQuery(file.ReadToEnd());
                _logger.Info($"【pos主库】数据库创建成功，sql执行结果：{result}");
            }
        }

        /// <summary>
        /// 备份数据库
        /// </summary>
        protected override void Backup()
        {
            try
            {
                //复制源文件
                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/db/pos.db");
                //目标文件
                string destPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    $"{"data\\backup"}\\pos_{DateTime.Now:yyyy-MM-dd_HHmmss}.db");
                var backupDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data\\backup");
                if (!Directory.Exists(backupDir))
                {
                    Directory.CreateDirectory(backupDir);
                }
                // The overwrite flag is true and the name has one-second resolution, so two
                // backups in the same second leave only the later copy.
                File.Copy(filePath, destPath, true);
                _logger.Info("成功备份数据库至：" + destPath);
            }
            catch (Exception ex)
            {
                // Failures go to ExceptionHandler instead of propagating, so Upgrade carries on to
                // its scripts either way.
                ExceptionHandler.Handle(ex, "备份数据库出错");
            }
        }

        /// <summary>
        /// 获取数据库版本
        /// </summary>
        protected override int GetDbVersion()
        {
            int dbversion = DbHelper.ExecuteScalar<int>("PRAGMA USER_VERSION");
            // A database stamped with FirstVersion is reported as 1201, so upgrade files are
            // compared against 1201; every other value passes through unchanged.
            if (dbversion == FirstVersion)
            {
                return 1201;
            }
            return dbversion;
        }

        /// <summary>
        ///  查找需要升级的脚本
        /// </summary>
        protected override List<string> GetSqlFilesForUpgrade(string path)
        {
            // Creating the folder when it is absent lets GetFiles return an empty array instead of
            // failing.
            var upgradeDir = FileUtil.GetAppAbsolutePath("data\\upgrade");
            if (!Directory.Exists(upgradeDir))
            {
                Directory.CreateDirectory(upgradeDir);
            }
            string[] sqlFiles = Directory.GetFiles(upgradeDir);
            if (_logger.IsDebugEnabled)
            {
                _logger.Debug($"从升级脚本目录[{upgradeDir}]共读取到了{sqlFiles?.Length}个文件");
            }
            List<Tuple<string, int>> sqlFileWithVersion = new List<Tuple<string, int>>();
            foreach (string sqlFile in sqlFiles)
            {
                // The version is parsed from the file name after the last backslash, with .sql
                // removed; for example, ...\1202.sql hands the text 1202 to
                // VersionHelper.GetVersionNum.
                int version = VersionHelper.GetVersionNum(sqlFile.Substring(sqlFile.LastIndexOf('\\') + 1).Replace(".sql", ""));

                if (_logger.IsTraceEnabled)
                {
                    _logger.Trace($"升级文件[{sqlFile}]解析到的版本值为：{version}");
                }

                // GetDbVersion queries the database again for each file; a file whose version
                // equals the current one is skipped.
                if (version > GetDbVersion())
                {
                    sqlFileWithVersion.Add(Tuple.Create(sqlFile, version));
                }
            }

            // Ordering uses the parsed version, not the name, so files parsed as 1202 and 10000
            // run in that order even though the names sort the other way.
            return sqlFileWithVersion.OrderBy(o => o.Item2).Select(o => o.Item1).ToList();
        }

        /// <summary>
        /// 升级数据库
        /// </summary>
        protected override void Upgrade()
        {
            int currentDbVersion = GetDbVersion();
           
            _logger.Info($"准备升级数据库，升级前Db版本：{currentDbVersion}");
            var upgradeDir = FileUtil.GetAppAbsolutePath("data\\upgrade");
            if (!Directory.Exists(upgradeDir))
            {
                Directory.CreateDirectory(upgradeDir);
            }
            List<string> sqlFiles = GetSqlFilesForUpgrade(upgradeDir);

            // With nothing to run, the method returns before Backup, so no backup file is made.
            if (sqlFiles.Count == 0)
            {
                _logger.Info($@"当前数据库已是最新，无需升级");
                return;
            }
            // One backup is taken before the first script, not one per script.
            Backup();
            foreach (string sqlFile in sqlFiles)
            {
                try
                {
                    // Each script is read whole and sent as a single statement batch.
                    using (StreamReader file = new StreamReader(sqlFile, Encoding.UTF8))
                    {
                        _logger.Info($@"开始执行数据升级脚本[" + sqlFile + "]");
                        var sqlStr = file.ReadToEnd();
                        // A failing script is logged and the upgrade stops there.
                        // Nothing is rolled back.
                        try
                        {
                            DbHelper.ExecuteNonQuery(sqlStr);
                            _logger.Info($@"执行数据升级脚本[" + sqlFile + "]成功");
                        }
                        catch(Exception ex)
                        {
                            _logger.Error($@"执行数据升级脚本[" + sqlFile + "]失败，原因："+ex.Message);
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This outer catch covers failures opening or reading the file; the loop then
                    // moves on to the next script, whereas a failed execution ends the upgrade.
                    ExceptionHandler.Handle(ex, "升级数据库，执行升级脚本[" + sqlFile + "]出错");
                }
            }
            // This line is also reached when a script file could not be read, since that case only
            // skips the file.
            _logger.Info($"数据库升级完毕");
        }
    }
}
