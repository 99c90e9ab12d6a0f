/*
 * Registers DapperExtensions table mappings for the point-of-sale product model types, with one
 * ClassMapper per type. Each constructor names the table, marks the key property and then calls
 * AutoMap to map the remaining properties by name. When DapperExtensions uses one of these mappers
 * for an entity type, the table string and the key chosen here decide the SQL it builds for
 * insert, get, update and delete. Most mappers follow one pattern: a pos_* table with Id as the
 * key using KeyType.Guid. The exceptions are marked where they occur.
 */
using DapperExtensions.Mapper;
using Product.Model;
using Product.Model.Product;
using System;

namespace Product.Core.DapperMapper
{
    public class PosProductClassMapper : ClassMapper<PosProduct>
    {
        public PosProductClassMapper()
        {
            Table("pos_product");
            // Map has to run before AutoMap, because AutoMap skips properties that are already
            // mapped and so keeps this key setting. With KeyType.Guid, DapperExtensions fills the
            // key on insert when it is still Guid.Empty.
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductBrandClassMapper : ClassMapper<PosProductBrand>
    {
        public PosProductBrandClassMapper()
        {
            Table("pos_product_brand");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductCategoryClassMapper : ClassMapper<PosProductCategory>
    {
        public PosProductCategoryClassMapper()
        {
            Table("pos_product_category");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductCodeClassMapper : ClassMapper<PosProductCode>
    {
        public PosProductCodeClassMapper()
        {
            Table("pos_product_code");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductContactClassMapper : ClassMapper<PosProductContact>
    {
        public PosProductContactClassMapper()
        {
            Table("pos_product_contact");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductExtraClassMapper : ClassMapper<PosProductExtra>
    {
        public PosProductExtraClassMapper()
        {
            Table("pos_product_extra");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductImageClassMapper : ClassMapper<PosProductImage>
    {
        public PosProductImageClassMapper()
        {
            Table("pos_product_image");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductSpecClassMapper : ClassMapper<PosProductSpec>
    {
        public PosProductSpecClassMapper()
        {
            Table("pos_product_spec");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductStoreRelationClassMapper : ClassMapper<PosProductStoreRelation>
    {
        public PosProductStoreRelationClassMapper()
        {
            Table("pos_product_store_relation");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductUnitClassMapper : ClassMapper<PosProductUnit>
    {
        public PosProductUnitClassMapper()
        {
            Table("pos_product_unit");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductInScaleClassMapper : ClassMapper<PosProductInScale>
    {
        public PosProductInScaleClassMapper()
        {
            Table("pos_product_inscale");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductCategoryRelationClassMapper : ClassMapper<PosProductCategoryRelation>
    {
        public PosProductCategoryRelationClassMapper()
        {
            // Unlike the other mappers, this table name has no pos_ prefix, so rows for
            // PosProductCategoryRelation are read from and written to product_category_relation.
            Table("product_category_relation");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductInventoryClassMapper : ClassMapper<PosProductInventory>
    {
        public PosProductInventoryClassMapper()
        {
            Table("pos_product_inventory");
            // The key here is ProductSpecId, not Id. DapperExtensions therefore matches
            // PosProductInventory rows by spec id on get, update and delete.
            Map(x => x.ProductSpecId).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class PosProductDicClassMapper : ClassMapper<pos_product_dic>
    {
        public PosProductDicClassMapper()
        {
            // There is no Map call here, so AutoMap alone picks the key by DapperExtensions' own
            // naming convention.
            Table("pos_product_dic");
            AutoMap();
        }
    }

    public class PosSupplierClassMapper : ClassMapper<PosSupplier>
    {
        public PosSupplierClassMapper()
        {
            Table("pos_supplier");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    /// <summary>
    /// This class does not derive from ClassMapper, so it supplies no table mapping.
    /// </summary>
    public class ProductClassMapper
    {
        public ProductClassMapper()
        {

        }
    }
}
