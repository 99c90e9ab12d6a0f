/*
 * Single-string payload model that DeviceActiveResultModel reads from response Data.
 */
namespace Shared.Model.Response
{
    public class DeviceActiveResp
    {
        public string str { get; set; }
    }
}
