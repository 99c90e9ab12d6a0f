/*
 * Builds shared SQL pieces that limit queries to the logged-in store, plus a product status
 * condition. Both store helpers read the store id from Global.UserInfo, so a user must be logged
 * in. GetProductSalableStatusCond puts the alias before pStatus when one is given; for example,
 * "p" gives p.pStatus in (1,4).
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Product.Data.Sql;
using System.Text;

namespace Product.Data.Helper
{
    /// <summary>
    ///     SQL条件统一方法
    /// </summary>
    public static class SqlConditions
    {
        /// <summary>
        /// The store condition sits on its own first line, so callers append conditions that begin
        /// with and after it.
        /// </summary>
        public static StringBuilder GetStoreStringBuilder()
        {
            return new StringBuilder()
                .AppendLine($"{DbFields.StoreId}={((LoginConfirmResultData)Global.UserInfo).user_info.storeId}");
        }
        public static SqlClause StoreClause()
        {
            return SqlClause.New()
                .And($"{DbFields.StoreId}={((LoginConfirmResultData)Global.UserInfo).user_info.storeId}");
        }

        /// <summary>
        /// 新建一个和行业相关的OrderSearchOption
        /// </summary>
        /// <returns></returns>
        public static OrderSearchOption NewStoreOrderSearchOption()
        {
            // Every filter keeps its default, so ToSql on this option yields only the store and
            // paid conditions.
            return new OrderSearchOption
            {
            };
        }

        /// <summary>
        ///     获取商品可售的状态-字符串
        /// </summary>
        /// <returns></returns>
        public static string GetProductSalableStatusCond(string tableAlias = "") =>
            string.IsNullOrEmpty(tableAlias)
            ? "pStatus in (1,4)"
            : $"{tableAlias}.pStatus in (1,4)";

    }
}
