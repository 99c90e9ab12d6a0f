/*
 * Plain data holder describing one member recharge rule, with auto-properties only and no
 * validation or behaviour of its own. Identifiers are Int64, money and points are decimal, and
 * dates travel as strings, with a separate string field beside each start and end date. The nested
 * lists of levels, rule details and ids to delete are reference types with no initializer, so each
 * stays null until something assigns it.
 */
using System;
using System.Collections.Generic;

namespace Cashier.Model
{
    public class MemberRechargeRuleVosItem
    {
        public bool allMemberLevel { get; set; }

        public decimal amount { get; set; }

        public String createDate { get; set; }

        public String createUser { get; set; }

        public List<String> deleteId { get; set; }

        public string endDate { get; set; }

        public string endDateStr { get; set; }

        public Int64 id { get; set; }

        public Int64 memberLevelId { get; set; }

        public List<string> memberLevelIdList { get; set; }

        public string memberLevelName { get; set; }

        public List<MemberLevelsItem> memberLevels { get; set; }

        public List<MemberRechargeRuleDetailVosItem> memberRechargeRuleDetailVos { get; set; }

        public String memo { get; set; }

        /// <summary>
        /// minimumAmount and minimumAmountSwitch are independent fields here; nothing in this class
        /// ties the amount to the switch, so any check that uses them together has to be done by
        /// the code that reads them.
        /// </summary>
        public decimal minimumAmount { get; set; }

        public bool minimumAmountSwitch { get; set; }

        public string modifyDate { get; set; }

        public string modifyUser { get; set; }

        public bool onlineStore { get; set; }

        public bool physicalStore { get; set; }

        public Int64 rechargeSchemeId { get; set; }

        public int returnAmountTimes { get; set; }

        public string returnAmountType { get; set; }

        public decimal sendAmount { get; set; }

        public bool sendCoupon { get; set; }

        public decimal sendPoint { get; set; }

        public string startDate { get; set; }

        public string startDateStr { get; set; }

        public Int64 tenantId { get; set; }
    }

}
