/*
 * Creates the scale database from the script embedded in Scales.Main. It then saves two products
 * for one scale id through BarcodeScaleService and reads them back field by field.
 * TestDatabase.Use first points the program's data folder at this process's temp folder, which the
 * Databases collection shares.
 */
using Infrastructure.DTO.HardwareDevice;
using Scales.Main.Data;
using Scales.Main.Services;
using Shared.Services.Resource;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Scale.db: the creation script builds the database, and the products sent to a scale are kept and read back.</summary>
    [Collection("Databases")]
    public class ScaleDatabaseTests
    {
        [Fact]
        public async Task ProductsSentToAScaleAreReadBack()
        {
            TestDatabase.Use();
            // This DBHelper is the Scales.Main one, and the creation script runs on it before the
            // service is built on it.
            var db = new DBHelper();
            // What DataManager.InitDataBase does: the script from the resources, run by the DBHelper.
            db.ExecuteNonQuery(new ResourceService().ReadTextResource("Scales.Main", "Resource.init.scale_init.sql"), null);
            var service = new BarcodeScaleService(db);

            // Pears leaves ScaleBarCode, BarCode, CategoryId and SpecId unset, and Apples has a
            // null VipPrice, so saving has to take items with optional fields missing.
            var saved = await service.BatchAddScaleProducts(new List<ScaleBarProductItemDTO>
            {
                new ScaleBarProductItemDTO { BalanceId = 42, HotKey = "1", ScaleBarCode = "2400001", BarCode = "690001", SteelyardCode = "00001", pName = "Apples", CategoryId = 7, SpecId = 9, puName = "kg", SalePrice = 12.5m, VipPrice = null, ExpireDays = 3, WeightWay = 1 },
                new ScaleBarProductItemDTO { BalanceId = 42, HotKey = "2", SteelyardCode = "00002", pName = "Pears", SalePrice = 8.8m, VipPrice = 8m, ExpireDays = 5, WeightWay = 2 },
            });

            Assert.True(saved);
            Assert.True(service.IsExistScaleProduct(42));
            var items = service.GetAllScaleBarProducts(42);
            Assert.Equal(2, items.Count);
            var apples = items.Find(i => i.SteelyardCode == "00001");
            Assert.Equal("Apples", apples.pName);
            Assert.Equal("2400001", apples.ScaleBarCode);
            Assert.Equal(7, apples.CategoryId);
            Assert.Equal(12.5m, apples.SalePrice);
            // A null VipPrice comes back as null, not zero, while the 8 given for Pears is kept.
            Assert.Null(apples.VipPrice);
            Assert.Equal(1, apples.WeightWay);
            Assert.Equal(8m, items.Find(i => i.SteelyardCode == "00002").VipPrice);
            // Products are kept per BalanceId, so scale 43 has none.
            Assert.Empty(service.GetAllScaleBarProducts(43));
        }
    }
}
