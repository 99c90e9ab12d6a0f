/*
 * Calls for the N7HD device: fetch a QR code, then send, query and cancel a pre-authorisation, the
 * last two returning N7Query.
 */
using Cashier.Model.N7HD;

namespace Cashier.Service.Interface
{
    public interface IN7Service : IService
    {
        //查询二维码
        Task<N7HDResponse> QueryN7HDCode();
        //发起预授权交易查询
        Task<PayBaseResponse> SendPrePay(N7HDSendModel request);
        //预授权交易查询
        Task<N7Query> QueryPrePay(N7HDSendModel request);
        //预授权撤销
        Task<N7Query> CancelPrePay(N7HDSendModel request);
    }
}
