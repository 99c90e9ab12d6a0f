/*
 * Four settable values: a string member id, a decimal amount, a 64-bit order id and an order
 * number string.
 */
using System;

namespace Cashier.Model.PayMentModel
{
    public class CoinPurseDepositModel
    {
        //会员ID
        public String memberId { get; set; }

        //待充值金额
        public Decimal amount { get; set; }

        //充值业务订单ID
        public Int64 orderId { get; set; }

        public string orderNo { get; set; }
    }
}
