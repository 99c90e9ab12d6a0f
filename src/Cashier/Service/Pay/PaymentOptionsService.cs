/*
 * Maps a PmSignType to a fixed integer pay type tag, one number for each listed case.
 */
using Cashier.Common.Enums;

namespace Cashier.Service.Pay
{
    public class PaymentOptionsService
    {
        public int GetPayTypeTag(PmSignType pmSignType)
        {
            switch (pmSignType)
            {
                //银联
                case PmSignType.银联:
                    return 1;
                //微信
                case PmSignType.微信支付:
                    return 2;
                //支付宝
                case PmSignType.支付宝:
                    return 3;
                //现金
                case PmSignType.Cash:
                    return 4;

                case PmSignType.银行卡:
                    return 6;

                case PmSignType.微信扫码预支付:
                    return 10;

                case PmSignType.支付宝刷卡支付:
                    return 12;

                case PmSignType.微信刷卡支付:
                    return 13;

                case PmSignType.美团预支付:
                    return 15;
                case PmSignType.抖音预支付:
                    return 16;

                // Any unlisted type gets 5, except N7, which gets -999.
                default:
                    if (pmSignType == PmSignType.N7)
                    {
                        return -999;
                    }
                    return 5;
            }
        }
    }
}
