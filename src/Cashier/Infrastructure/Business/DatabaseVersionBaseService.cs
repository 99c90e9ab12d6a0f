/*
 * Template for preparing a database file: PrepareDb upgrades an existing database that reports a
 * positive version, otherwise runs initial setup from the SQL path. Any failure is logged through
 * ExceptionHandler.Handle with the database path and not rethrown. Subclasses supply the version
 * lookup, initialization, upgrade, backup and upgrade-file listing; PrepareDb itself calls only
 * GetDbVersion, Upgrade and InitDataBase.
 */
using Cashier.Infrastructure.ExceptionHandling;
using System;
using System.Collections.Generic;

namespace Cashier.Infrastructure.Business
{
    /// <summary>
    /// 提供数据库的版本判断并根据该版本判断是否进行更新
    /// </summary>
    public abstract class DatabaseVersionBaseService : IDatabaseVersionService
    {
        protected abstract void InitDataBase(string SqlPath);

        protected abstract void Upgrade();

        protected abstract void Backup();

        protected abstract int GetDbVersion();

        protected abstract List<string> GetSqlFilesForUpgrade(string path);

        public virtual void PrepareDb(string databasePath, string InitSqlPath)
        {
            try
            {
                // GetDbVersion runs only when the file exists; an existing file with version 0 or
                // less also goes to InitDataBase.
                if (System.IO.File.Exists(databasePath) && GetDbVersion() > 0)
                {
                    Upgrade();
                }
                else
                {
                    InitDataBase(InitSqlPath);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, $"准备{databasePath}数据库出错");
            }
        }
    }
}
