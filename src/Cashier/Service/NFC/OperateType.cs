/*
 * Three operation kinds, Show, Pop and Update, for the NFC service.
 */
namespace Cashier.Service.NFC
{
    public enum OperateType
    {
        Show,
        Pop,
        Update
    }
}
