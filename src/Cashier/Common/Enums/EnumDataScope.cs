/*
 * Selects whether downloaded data is store-level (0) or headquarters/merchant-level (1).
 */
namespace Cashier.Common.Enums
{
    public enum EnumDataScope
    {
        // 下载门店级数据
        StoreLevel = 0,

        // 下载总部级数据
        MerchantLevel = 1
    }
}
