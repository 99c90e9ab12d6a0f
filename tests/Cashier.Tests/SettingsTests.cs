using Cashier.Common.Config;
using System;
using System.Collections.Generic;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Settings: the cloud settings are read by key with their defaults.</summary>
    public class SettingsTests
    {
        [Fact]
        public void MissingKeysGiveTheDefaultAndBadNumbersThrow()
        {
            var settings = new DictionaryConfigResolver(new Dictionary<string, string> { ["product_base_newProduct"] = "7", ["bad"] = "abc" });

            Assert.Equal(7, settings.GetInt("product_base_newProduct"));
            // A missing key gives 0 or the default passed in. A null dictionary behaves as an
            // empty one.
            Assert.Equal(0, settings.GetInt("missing"));
            Assert.Equal("x", settings.GetString("missing", "x"));
            Assert.Equal("x", new DictionaryConfigResolver(null).GetString("any", "x"));
            // A present value that is not a number throws FormatException rather than falling back
            // to the default.
            Assert.Throws<FormatException>(() => settings.GetInt("bad"));
        }
    }
}
