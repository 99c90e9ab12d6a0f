using System.Linq;
using System.Reflection;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>String tables: every text the Strings classes hand out is found in their table.</summary>
    public class StringTablesTests
    {
        [Theory]
        [InlineData(typeof(Shared.Language.Strings.Strings))]
        [InlineData(typeof(OEM.Themes.Resources.Strings.Strings))]
        [InlineData(typeof(Scales.Main.Resource.Strings.Strings))]
        public void EveryStringPropertyFindsText(System.Type strings)
        {
            var properties = strings.GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(string)).ToList();

            var missing = properties.Where(p => string.IsNullOrEmpty((string)p.GetValue(null))).Select(p => p.Name).ToList();

            Assert.NotEmpty(properties);
            Assert.Empty(missing);
        }
    }
}
