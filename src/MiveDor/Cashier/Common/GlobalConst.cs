/*
 * Holds the updater's directory name and application name.
 */
namespace MiveDor.Cashier.Common;

public class GlobalConst
{
    public const string UpdaterDirectory = "Updater";

    public const string UpgradeAppName = "Updater";
}
