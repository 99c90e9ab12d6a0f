/*
 * Payload model with one offline payment amount, read by PayStatisticsResultModel.
 */
namespace Shared.Model.Response
{
    public class PayStatisticsResp
    {
        public decimal offlinePaymentAmt { get; set; }
        
    }
}
