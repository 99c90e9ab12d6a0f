/*
 * API response for a QR-code binding. The untyped Data payload is converted into a QrcodeBind the
 * first time ActualData is read.
 */
using Newtonsoft.Json;
using Cashier.Common.Http;

namespace Printer.Main.Models.Http.Template.Response
{
    public class QueryQrcodeBind : ApiResponse
    {
        private QrcodeBind? _actualData;
        public QrcodeBind? ActualData{
            // A successful conversion is cached for later reads. When Data is null the result
            // stays null, so the conversion is tried again on the next read. The setter replaces
            // the cached value.
            get => _actualData ??= Data?.ToDynamicObject<QrcodeBind>();
            set => _actualData = value;
        }
    }

    public class QrcodeBind{
           
        [JsonProperty("shuffleCode")]
        public string ShuffleCode { get; set; }

        [JsonProperty("bindType")]
        public int BindType { get; set; }

        [JsonProperty("qrCodeType")]
        public int QrCodeType { get; set; }

        [JsonProperty("qrCode")]
        public string QrCode { get; set; }

        [JsonProperty("mobile")]
        public string Mobile { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }
    }


}
