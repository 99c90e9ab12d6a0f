/*
 * One saved address of a member: province, city, county and street ids with their names, contact
 * name and mobile, detail and full address text, coordinates and audit fields. It is a plain data
 * holder; SaveMemberModel keeps a list of these.
 */
namespace Cashier.Model.RegisterModel
{
    public class MemberAddressVosItem
    {
        public long cityId { get; set; }
        public string cityName { get; set; }
        public string contactMobile { get; set; }

        public string contactName { get; set; }

        public long countyId { get; set; }

        public string countyName { get; set; }

        public string createDate { get; set; }

        public long createUserId { get; set; }

        public string detailAddress { get; set; }
        public string fullAddress { get; set; }

        /// <summary>
        /// 会员性别 1男  2女
        /// </summary>
        public int gender { get; set; }
        public long id { get; set; }
        /// <summary>
        /// lat and lng are doubles and read 0 until assigned.
        /// </summary>
        public double lat { get; set; }
        public double lng { get; set; }
        public long memberId { get; set; }

        public string memo { get; set; }

        public string modifyDate { get; set; }

        public long modifyUserId { get; set; }

        public long provinceId { get; set; }

        public string provinceName { get; set; }
        public string selected { get; set; }

        public long streetId { get; set; }

        public long tenantId { get; set; }
    }
}
