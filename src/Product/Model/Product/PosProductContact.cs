/*
 * Relation rows between a master product and spec and a slave product and spec, read from CSV by
 * header name. Every number here is non-nullable, and both dates are DateTime, so each row needs
 * all of them in a readable form.
 */
using System;
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品关系（pos_product_contact），列与下载的CSV和本地表一致
    /// </summary>
    public class PosProductContact
    {
        [Name("id")] public long Id { get; set; }

        [Name("tenantId")] public long TenantId { get; set; }

        [Name("storeId")] public long StoreId { get; set; }

        [Name("masterId")] public long MasterId { get; set; }

        [Name("masterSpecId")] public long MasterSpecId { get; set; }

        [Name("masterType")] public int MasterType { get; set; }

        [Name("slaveId")] public long SlaveId { get; set; }

        [Name("slaveSpecId")] public long SlaveSpecId { get; set; }

        [Name("slaveType")] public int SlaveType { get; set; }

        /// <summary>
        ///子商品数量
        /// </summary>
        [Name("slaveNum")] public int SlaveNum { get; set; }

        /// <summary>
        ///关系类型 1装箱 2组装
        /// </summary>
        [Name("type")] public int Type { get; set; }

        [Name("groupRule")] public string GroupRule { get; set; }

        [Name("dataStatus")] public int DataStatus { get; set; }

        [Name("createUser")] public string CreateUser { get; set; }

        [Name("createDate")] public DateTime CreateDate { get; set; }

        [Name("modifyDate")] public DateTime ModifyDate { get; set; }

        [Name("version")] public int Version { get; set; }
    }
}
