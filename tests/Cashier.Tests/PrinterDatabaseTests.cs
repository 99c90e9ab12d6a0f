using Printer.Main.Models.DB;
using Printer.Main.Service;
using Printer.Model;
using Printer.Template.Receipt;
using Shared.Services.Resource;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;
using DBHelper = Printer.Main.Data.DBHelper;

namespace Cashier.Tests
{
    /// <summary>printer.db: created from its script, a print setting is saved and read back by key; a printer is saved through the service, changed and read back.</summary>
    [Collection("Databases")]
    public class PrinterDatabaseTests
    {
        [Fact]
        public void CreatedDatabaseKeepsAPrintSettingAndAPrinter()
        {
            var db = CreatedDatabase();

            var dictionary = new PrintDicService(db);
            Assert.True(dictionary.AddPrintDicByDB(new PrintDic { key = "OpenCash", Value = "42" }));

            Assert.Equal("42", dictionary.SelectPrintDicByDB("OpenCash").Value);
            Assert.Null(dictionary.SelectPrintDicByDB("missing"));

            // The constructor starts a Windows USB listener whose thread ends the process on Linux: the fields saving uses are set here.
            var visual = (PrinterVisualService)RuntimeHelpers.GetUninitializedObject(typeof(PrinterVisualService));
            typeof(PrinterVisualService).GetField("_dBHelper", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(visual, db);
            typeof(PrinterVisualService).GetField("Devices", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(visual, new List<PrinterInstanceBase>());

            var printer = new CloudReceiptPrinter("SN1") { Id = 7, ShowName = "吧台", BrandName = "芯烨" };
            Assert.True(visual.AddPrinter(printer));
            printer.BrandName = "飞鹅";
            Assert.True(visual.UpdatePrinter(printer));

            var saved = Assert.Single(visual.ResponseToPrintModel(db.SelectList<PrintDevice>("select * from ls_print_device")));
            Assert.Equal("飞鹅", saved.BrandName);
        }

        [Fact]
        public void ATableReadInsideATransactionSeesItsWrite()
        {
            var db = CreatedDatabase();

            System.Data.DataTable table = null;
            db.ExecuteTransaction(() =>
            {
                db.ExecuteNonQuery("INSERT INTO ls_print_dic (key,Value) VALUES ('OpenCash','1')");
                table = db.GetDataTable("select Value from ls_print_dic where key = 'OpenCash'");
            });

            Assert.Equal("1", table.Rows[0]["Value"]);
        }

        /// <summary>A fresh printer.db, created from its script as the start does.</summary>
        private static DBHelper CreatedDatabase()
        {
            TestDatabase.Use();
            // A pooled connection to a deleted printer.db would leave the new one read-only.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(Path.Combine(TestDatabase.Folder, "data", "db", "printer.db"));
            var db = new DBHelper();
            new PrinterSqlMigrationService(db, new ResourceService()).PrepareDb();
            return db;
        }
    }
}
