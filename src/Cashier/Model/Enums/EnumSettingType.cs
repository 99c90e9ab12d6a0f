/*
 * System settings menu entries, mostly view names, numbered implicitly from PaymentParaView = 0 to
 * PRINT_TICKETSTYLE = 8.
 */
namespace Cashier.Model.Enums
{
    /// <summary>
    /// 系统设置，菜单类型
    /// </summary>
    public enum EnumSettingType
    {
        PaymentParaView,
        PayTicketView,
        LabelPrintSetView,
        ViceScreenSetView,
        SchoolPaySetView,
        ClientShowSetView,
        CashBoxView,
        PRINT_LABELSTYLE,
        PRINT_TICKETSTYLE
    }
}
