/*
 * Pairs each local pos_* table name with a service-side lc_* name, stored as separate constants
 * with a service_ prefix. Callers choose whichever side they need; the class does no mapping
 * itself.
 */
namespace Cashier.Common.Share
{
    public class TableName
    {
        public const string pos_product = "pos_product";
        public const string pos_product_extra = "pos_product_extra";
        public const string pos_product_spec = "pos_product_spec";
        public const string pos_product_code = "pos_product_code";
        public const string product_category_relation = "product_category_relation";
        public const string pos_product_store_relation = "pos_product_store_relation";
        public const string pos_product_contact = "pos_product_contact";
        public const string pos_product_category = "pos_product_category";
        public const string pos_product_inventory = "pos_product_inventory";

        /// <summary>
        /// Service names use the lc_retail_ prefix, except product_category_relation, which maps to
        /// lc_product_category_relation.
        /// </summary>
        public const string service_pos_product = "lc_retail_product";
        public const string service_pos_product_extra = "lc_retail_product_extra";
        public const string service_pos_product_spec = "lc_retail_product_spec";
        public const string service_pos_product_code = "lc_retail_product_code";
        public const string service_product_category_relation = "lc_product_category_relation";
        public const string service_pos_product_store_relation = "lc_retail_product_store_relation";
        public const string service_pos_product_contact = "lc_retail_product_contact";
        /// <summary>
        /// service_product_category and service_pos_product_category share the value
        /// "lc_retail_product_category", so either one refers to the same service table.
        /// </summary>
        public const string service_product_category = "lc_retail_product_category";
        public const string service_pos_product_category = "lc_retail_product_category";
    }
}
