/*
 * Aggregate status of a takeout order, with StoreOut = 1 added beside Complete = 0.
 */
namespace Order.Core.Enums
{
    public enum TakeOrderAggregateStatus
    {
        Complete = 0,
        StoreOut = 1,//收钱吧框架缺配送中，变已完就完了，现扩展1个门店出品状态
    }
}
