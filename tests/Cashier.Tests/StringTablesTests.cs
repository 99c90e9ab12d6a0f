using System.Linq;
using System.Reflection;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>String tables: every text the Strings classes hand out is found in their table.</summary>
    public class StringTablesTests
    {
        [Fact]
        public void EveryStringPropertyFindsText()
        {
            var classes = new[]
            {
                typeof(Shared.Language.Strings.Strings),
                typeof(OEM.Themes.Resources.Strings.Strings),
                typeof(Scales.Main.Resource.Strings.Strings),
            };
            foreach (var strings in classes)
            {
                var properties = strings.GetProperties(BindingFlags.Public | BindingFlags.Static)
                    .Where(p => p.PropertyType == typeof(string)).ToList();

                var missing = properties.Where(p => string.IsNullOrEmpty((string)p.GetValue(null))).Select(p => p.Name).ToList();

                Assert.NotEmpty(properties);
                Assert.True(missing.Count == 0, $"{strings.FullName}: {string.Join(", ", missing)}");
            }
        }
    }
}
