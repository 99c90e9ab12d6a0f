/*
 * Holds the string aliases that product-related queries give their tables, plus a second set of
 * PascalCase names that are bound to some of the snake_case constants and so always carry the same
 * alias.
 */
namespace Product.Data.Helper
{
    /// <summary>
    /// Shared aliases for product tables. Changing a value changes every query built with it.
    /// mainTable and pos_product_spec are different aliases.
    /// </summary>
    public class TableAlias
    {
        /// <summary>
        ///     表：product_spec
        ///     功能：如主表什么的，其他表可以把这个表当作一个来源，比较好的做法。
        /// </summary>
        public const string mainTable = "ps";

        /// <summary>
        /// Every value in this group differs from the others and from mainTable, so any of these
        /// tables can appear together in one query without alias clashes.
        /// </summary>
        public const string pos_product = "p";
        public const string pos_product_category = "p_category";
        public const string pos_product_brand = "p_b";
        public const string pos_product_unit = "p_unit";
        public const string pos_product_extra = "p_ext";
        public const string pos_product_spec = "p_spec";
        public const string pos_product_code = "p_code";
        public const string pos_product_store_relation = "ppsr";
        public const string product_category_relation = "pc_relation";
        public const string pos_product_inventory = "ppi";
        public const string pos_product_ai = "pc_ai";
        public const string pos_product_contact = "ppc";
        public const string pos_supplier = "p_supplier";

        /// <summary>
        /// These consts take their values from the constants above, so changing pos_product also
        /// changes Product. Because they are const, assemblies compiled against them keep the old
        /// string until rebuilt.
        /// </summary>
        public const string Product = pos_product;
        public const string ProductExtra = pos_product_extra;
        public const string ProductSpec = pos_product_spec;
        public const string ProductUnit = pos_product_unit;
        public const string ProductBrand = pos_product_brand;
        public const string ProductCode = pos_product_code;
        public const string ProductInv = pos_product_inventory;
        /// <summary>
        /// CategoryPc resolves to p_category, the category table's alias, not to
        /// product_category_relation's pc_relation.
        /// </summary>
        public const string CategoryPc = pos_product_category;
        public const string Supplier = pos_supplier;
    }
}
