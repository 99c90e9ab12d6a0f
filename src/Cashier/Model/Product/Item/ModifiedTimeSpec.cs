using System;
namespace Cashier.Model.Product.Item
{
    /// <summary>
    /// Equality is not overridden, so two instances with the same values are not equal.
    /// </summary>
    public class ModifiedTimeSpec
    {
        /// <summary>
        /// 规格ID
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifiedTime { get; set; }

    }
}
