/*
 * Checks two pieces of settings logic: DictionaryConfigResolver's lookups by key, and how
 * NetworkCheckViewModel compares a fresh check with its saved online state. The view model's
 * private field and method are reached by reflection, and the shared GlobalData flag is restored
 * afterwards.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Main.ViewModels;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Reflection;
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

            // A stored "7" parses to 7. An absent key falls back to 0 for GetInt and to the given
            // default for GetString, even when the resolver holds no dictionary at all.
            Assert.Equal(7, settings.GetInt("product_base_newProduct"));
            Assert.Equal(0, settings.GetInt("missing"));
            Assert.Equal("x", settings.GetString("missing", "x"));
            Assert.Equal("x", new DictionaryConfigResolver(null).GetString("any", "x"));
            Assert.Throws<FormatException>(() => settings.GetInt("bad"));
        }

        /// <summary>A manual network check that finds the till gone offline reports a changed state.</summary>
        [Fact]
        public void NetworkCheckThatGoesOfflineIsNotTheSame()
        {
            var page = new NetworkCheckViewModel(null, new EventAggregator(), null, null);
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            // The saved state and the shared flag both say online, so a result with payment
            // unreachable must count as changed.
            typeof(NetworkCheckViewModel).GetField("oriIsOnline", Private).SetValue(page, true);
            var saved = GlobalData.Instance.IsInternetConnected;
            GlobalData.Instance.IsInternetConnected = true;
            try
            {
                var check = new NetworkCheckResult { UserCheckResult = new UserNetworkCheckInfo { IsNetConnected = true, IsPayConnected = false } };
                typeof(NetworkCheckViewModel).GetMethod("UpdateViewByCheckResult", Private).Invoke(page, new object[] { check });

                Assert.False(page.IsCheckResultSame);
            }
            finally
            {
                GlobalData.Instance.IsInternetConnected = saved;
            }
        }
    }
}
