/*
 * Describes one store record delivered through incremental download, and inherits its ID and
 * modification date from DownloadItem. All members are plain auto-properties with no conversion or
 * validation. Dates such as Expiredate and createDate are strings, and TenantID is a string here
 * even though PosShiftLog holds it as a long.
 */
using Cashier.Infrastructure.Attr;
using Cashier.Infrastructure.Model.Sync;

namespace Cashier.Infrastructure.Model
{
    /// <summary>
    /// The attribute tags this type with a data code, a display name and a relative API path, which
    /// code that reads DownloadDataMeta can use to link the type to the store download endpoint.
    /// </summary>
    [DownloadDataMeta(DataCode = "Store", DataName = "门店信息", ApiPath = "store/incremental/download/list")]
    public class PosStoreInfo : DownloadItem
    {
        //禁止自由定价: 1启用  0未启用
        public int Postprice { get; set; }
        public string Contacts { get; set; }
        public string Tel { get; set; }
        public string Mobile { get; set; }
        public string Ordertel { get; set; }
        public string Fax { get; set; }
        public string Postcode { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public decimal Acreage { get; set; }
        /// <summary>
        /// Longitude and latitude are decimals with no range check, so values outside valid
        /// coordinates are accepted.
        /// </summary>
        public decimal Lng { get; set; }
        public decimal Lat { get; set; }
        public string Storageaddress { get; set; }
        public int Buytype { get; set; }
        public string Description { get; set; }
        public string Expiredate { get; set; }
        public int Membermanage { get; set; }
        public int MemberLevelManage { get; set; }
        public string Memo { get; set; }
        public decimal Postaddrate { get; set; }
        public string Scode { get; set; }
        public string Sname { get; set; }
        public int Sstatus { get; set; }
        public int Stype { get; set; }
        public string TenantID { get; set; }
        /// <summary>
        /// A plain flag; this type takes no action when it is set.
        /// </summary>
        public bool DeleteFlag { get; set; }
        public string createuser { get; set; }
        public string createDate { get; set; }
        public string modifyuser { get; set; }
    }
}
