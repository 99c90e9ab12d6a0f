using Printer.Main.Models.DB;
using Printer.Main.Service;
using Shared.Services.Resource;
using System.IO;
using Xunit;
using DBHelper = Printer.Main.Data.DBHelper;

namespace Cashier.Tests
{
    /// <summary>printer.db: created from its script, a print setting is saved and read back by key.</summary>
    [Collection("Databases")]
    public class PrinterDatabaseTests
    {
        [Fact]
        public void CreatedDatabaseKeepsAPrintSetting()
        {
            TestDatabase.Use();
            File.Delete(Path.Combine(TestDatabase.Folder, "data", "db", "printer.db"));
            var db = new DBHelper();
            new PrinterSqlMigrationService(db, new ResourceService()).PrepareDb();

            var dictionary = new PrintDicService(db);
            Assert.True(dictionary.AddPrintDicByDB(new PrintDic { key = "OpenCash", Value = "42" }));

            Assert.Equal("42", dictionary.SelectPrintDicByDB("OpenCash").Value);
            Assert.Null(dictionary.SelectPrintDicByDB("missing"));
        }
    }
}
