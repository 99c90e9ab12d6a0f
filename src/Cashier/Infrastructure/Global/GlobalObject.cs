/*
 * Holds process-wide settings in static properties: the sale configuration, a shortcut-key display
 * flag and a discount-sharing flag.
 */
using Cashier.Infrastructure.Model;

namespace Cashier.Infrastructure.Global;

public class GlobalObject
{
    public static SaleConfig SaleConfig { get; set; } = new SaleConfig();
    public static bool IsShowShortcutKey { get; set; } = true;
    public static bool IsDiscountSharing { get; set; }
}
