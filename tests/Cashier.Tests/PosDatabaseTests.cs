/*
 * Builds the till's database from its init script in the shared test folder and checks its schema
 * version. It then seeds three tables, runs the store-switch clean-up and checks which rows are
 * left.
 */
using Cashier.Data.Provider;
using Cashier.Service.DataSync;
using Cashier.Service.Sys;
using Shared.Services.Service;
using System.IO;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>
    /// The till's own database: created from its script, then the store switch's clean-up runs over
    /// every table it names.
    /// </summary>
    [Collection("Databases")]
    public class PosDatabaseTests
    {
        [Fact]
        public void TheNewDatabaseIsCurrentAndTheStoreSwitchClearsTheOldStoresData()
        {
            TestDatabase.Use();
            string dbPath = Path.Combine(TestDatabase.Folder, DbConstants.DbFilePath);
            // Deleting the file first makes PrepareDb build the database from the script, not
            // reuse a file left by another test in the collection.
            File.Delete(dbPath);

            new MainVersionService(new LsLogger()).PrepareDb(dbPath, Path.Combine(AppContext.BaseDirectory, "data", "init", "pos_init.sql"));

            Assert.True(File.Exists(dbPath));
            Assert.Equal(1002000001, DbHelper.ExecuteScalar<int>("PRAGMA user_version"));

            // The test expects the clean-up to drop the payModel entry and keep LastLoginInfo.
            DbHelper.ExecuteNonQuery("insert into dictionary_table (id, [Key], Value) values (1, @a, 'x'), (2, @b, 'y')", new { a = "payModel", b = "LastLoginInfo" });
            DbHelper.ExecuteNonQuery("insert into pos_data_sync_point (Id, DataCode, LastSync) values (1, 'PayMode', @t)", new { t = "2026-12-13 21:00:00" });
            // Of these two hotkeys, only F2 is expected to remain after the clean-up.
            DbHelper.ExecuteNonQuery("insert into pos_hotkey (id, keyName, hotkeyType) values (1, 'F1', 32), (2, 'F2', 1)");

            new ClearStoreDataService().ClearStoreDataAll();

            Assert.Equal(new[] { "LastLoginInfo" }, DbHelper.SelectList<string>("select [Key] from dictionary_table"));
            Assert.Equal(0, DbHelper.SelectCount("select count(*) from pos_data_sync_point"));
            Assert.Equal(new[] { "F2" }, DbHelper.SelectList<string>("select keyName from pos_hotkey"));
        }
    }
}
