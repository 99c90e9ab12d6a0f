namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 订单优惠明细
    /// </summary>
    public class PosOrderDiscount
    {
        public long Id { get; set; }

        /// <summary>
        /// 规格ID，不存库
        /// </summary>
        public long SpecID { get; set; }
    }
}
