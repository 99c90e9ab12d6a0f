/*
 * Starts a data download by navigating the DownData region to DownDataView, passing the sync flags
 * as navigation parameters. Nothing happens while GlobalData reports offline.
 */
using Cashier.Common.Global;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using NLog;
using Prism.Regions;
using System.Windows;

namespace Cashier.Main.Business.DownData;
public class DownData
{
    private readonly NavManager _navManager;
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public DownData(NavManager navManager)
    {
        _navManager = navManager;
    }

    public void DownLoadData(bool reloadData = true, bool fullSync = false, bool isTriggeredFromAppStartup = false,bool isFirstLogin = false,bool isNewShift = false)
    {
        if (!GlobalData.Instance.IsOnline)
        {
            return;
        }

        // The receiving view reads these exact keys, including the lower-case "isNewShift".
        var parameters = new NavigationParameters
        {
            { "ReloadData", reloadData },
            { "FullSync", fullSync },
            { "IsTriggeredFromAppStartup", isTriggeredFromAppStartup },
            { "IsFirstLogin", isFirstLogin },{"isNewShift",isNewShift}
        };

        _logger.Info($"导航参数ReloadData={reloadData},FullSync={fullSync},IsTriggeredFromAppStartup={isTriggeredFromAppStartup},IsFirstLogin={isFirstLogin}");

        // Invoke runs the navigation request on the UI thread and blocks a background caller until
        // that request returns.
        Application.Current.Dispatcher.Invoke(() =>
        {
            _navManager.RequestNavigate<DownDataView>("DownData", parameters);
        });
    }
}
