using System;
using CsvHelper.Configuration.Attributes;
using Product.Infrastructure.Attr;

namespace Product.Model.Product
{
    /// <summary>
    /// Each [Name] gives the CSV header CsvHelper binds the property to. By default the match is
    /// exact and case-sensitive, so changing a Name string breaks the mapping to downloaded files,
    /// while renaming a property does not.
    /// </summary>
    [DownloadDataMeta(TableName = "pos_supplier", FileName = "Product")]
    public class PosSupplier
    {
        /// <summary>
        /// The code fields (BuiltIn, BusinessStatus, DealType, DataStatus) are plain ints with no
        /// range check, so a value outside the listed codes is stored as read. No converter is
        /// attached by attribute here. Whether an empty numeric column reads as zero or fails
        /// depends on how the reader is configured. An empty createDate cannot become a DateTime,
        /// while an empty modifyDate reads as null because the property is nullable.
        /// </summary>
        [Name("version")] public long Version { get; set; }

        /// <summary>
        ///主键
        /// </summary>
        [Name("id")] public long Id { get; set; }

        /// <summary>
        ///租户
        /// </summary>
        [Name("tenantId")] public long TenantId { get; set; }

        /// <summary>
        ///供应商编码
        /// </summary>
        [Name("sNo")] public string SNo { get; set; }

        /// <summary>
        ///供应商名称
        /// </summary>
        [Name("sName")] public string SName { get; set; }

        /// <summary>
        ///助记码
        /// </summary>
        [Name("mnemonicCode")] public string MnemonicCode { get; set; }

        /// <summary>
        ///是否内置 0否 1是
        /// </summary>
        [Name("builtIn")] public int BuiltIn { get; set; }

        /// <summary>
        ///业务状态 1启用 2禁用 3黑名单 
        /// </summary>
        [Name("businessStatus")] public int BusinessStatus { get; set; }

        /// <summary>
        ///外部编码
        /// </summary>
        [Name("outerNo")] public string OuterNo { get; set; }

        /// <summary>
        ///采购周期
        /// </summary>
        [Name("purchaseCycle")] public int PurchaseCycle { get; set; }

        /// <summary>
        ///经营类型
        /// </summary>
        [Name("managerType")] public int ManagerType { get; set; }

        /// <summary>
        ///门店
        /// </summary>
        [Name("storeId")] public long StoreId { get; set; }

        /// <summary>
        ///价格方案
        /// </summary>
        [Name("defaultPrice")] public int DefaultPrice { get; set; }

        /// <summary>
        ///合作类型'(1直接采购 2厅配合作)
        /// </summary>
        [Name("dealType")] public int DealType { get; set; }

        /// <summary>
        ///结算周期
        /// </summary>
        [Name("dealCycle")] public int DealCycle { get; set; }

        /// <summary>
        ///结算日期/每月
        /// </summary>
        [Name("dealDate")] public int DealDate { get; set; }

        /// <summary>
        ///成本返点(厅配)
        /// </summary>
        [Name("costRate")] public decimal CostRate { get; set; }

        /// <summary>
        ///最低进货金额
        /// </summary>
        [Name("minAmount")] public decimal MinAmount { get; set; }

        /// <summary>
        ///联系人
        /// </summary>
        [Name("contacts")] public string Contacts { get; set; }

        /// <summary>
        ///手机号码
        /// </summary>
        [Name("phone")] public string Phone { get; set; }

        /// <summary>
        ///固定电话
        /// </summary>
        [Name("tel")] public string Tel { get; set; }

        /// <summary>
        ///地址
        /// </summary>
        [Name("address")] public string Address { get; set; }

        /// <summary>
        ///传真
        /// </summary>
        [Name("fax")] public string Fax { get; set; }

        /// <summary>
        ///邮编
        /// </summary>
        [Name("postcode")] public string Postcode { get; set; }

        /// <summary>
        ///邮箱
        /// </summary>
        [Name("email")] public string Email { get; set; }

        /// <summary>
        ///微信
        /// </summary>
        [Name("weChat")] public string WeChat { get; set; }

        /// <summary>
        ///银行名称
        /// </summary>
        [Name("bankName")] public string BankName { get; set; }

        /// <summary>
        ///银行账号
        /// </summary>
        [Name("bankCard")] public string BankCard { get; set; }

        /// <summary>
        ///银行卡户主
        /// </summary>
        [Name("bankCardNo")] public string BankCardNo { get; set; }

        /// <summary>
        ///开户行
        /// </summary>
        [Name("invoice")] public string Invoice { get; set; }

        /// <summary>
        ///纳税人识别号
        /// </summary>
        [Name("taxpayerNo")] public string TaxpayerNo { get; set; }

        /// <summary>
        ///税务登记证号
        /// </summary>
        [Name("taxId")] public string TaxId { get; set; }

        /// <summary>
        ///营业执照副本
        /// </summary>
        [Name("businessPic")] public string BusinessPic { get; set; }

        /// <summary>
        ///营业证副本
        /// </summary>
        [Name("licensePic")] public string LicensePic { get; set; }

        /// <summary>
        ///采购员
        /// </summary>
        [Name("purchaseUserId")] public long PurchaseUserId { get; set; }

        /// <summary>
        ///备注
        /// </summary>
        [Name("memo")] public string Memo { get; set; }

        /// <summary>
        ///创建人
        /// </summary>
        [Name("createUser")] public string CreateUser { get; set; }

        /// <summary>
        ///创建时间
        /// </summary>
        [Name("createDate")] public DateTime CreateDate { get; set; }

        /// <summary>
        ///修改人
        /// </summary>
        [Name("modifyUser")] public string ModifyUser { get; set; }

        /// <summary>
        ///修改时间
        /// </summary>
        [Name("modifyDate")] public DateTime? ModifyDate { get; set; }

        /// <summary>
        ///数据添加状态(1主动创建 2从后台下载 3根据供应商关系创建的)
        /// </summary>
        [Name("dataStatus")] public int DataStatus { get; set; }

        /// <summary>
        ///省
        /// </summary>
        [Name("province")] public string Province { get; set; }

        /// <summary>
        ///省编码
        /// </summary>
        [Name("provinceCode")] public string ProvinceCode { get; set; }

        /// <summary>
        ///市
        /// </summary>
        [Name("city")] public string City { get; set; }

        /// <summary>
        ///市编码
        /// </summary>
        [Name("cityCode")] public string CityCode { get; set; }

        /// <summary>
        ///县
        /// </summary>
        [Name("county")] public string County { get; set; }

        /// <summary>
        ///县编码
        /// </summary>
        [Name("countyCode")] public string CountyCode { get; set; }

        /// <summary>
        ///地区代码
        /// </summary>
        [Name("areaCode")] public string AreaCode { get; set; }

        /// <summary>
        /// 来源于后台的sourceid
        /// </summary>
        [Name("sourceId")] public long SourceId { get; set; }
}
    }
