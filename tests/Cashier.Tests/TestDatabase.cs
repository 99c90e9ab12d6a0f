using System.IO;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>
    /// The databases' tests share one folder as the program's data folder (Global.LocalAppDataPath), and
    /// the sign-in tests the program's settings, user and permissions, so they run one after another in this collection.
    /// </summary>
    [CollectionDefinition("Databases", DisableParallelization = true)]
    public class TestDatabase
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "cashier-tests-" + System.Environment.ProcessId);

        /// <summary>Points the program's data folder at the tests' folder, with data/db in it.</summary>
        public static void Use()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "data", "db"));
            global::Cashier.Common.Global.Global.LocalAppDataPath = Folder;
            // The till's connection string is fixed when its class is first used, perhaps by another test.
            global::Cashier.Common.Config.ApplicationConfig.ConnectionString = $"Data Source={Folder}/data/db/pos.db;Cache=Shared;";
        }
    }
}
