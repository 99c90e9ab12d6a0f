/*
 * Plain container of string properties whose snake_case names double as the JSON keys under
 * Newtonsoft's default name matching, since no JsonProperty attributes rename them.
 */
namespace Order.Main.Models.Http.Response
{
    public class N7Query
    {
        public string end_time { get; set; }
        public string pay_type { get; set; }
        public string merchant_no { get; set; }
        public string pay_mode { get; set; }
        public string pay_ver { get; set; }
        public string terminal_no { get; set; }
        public string terminal_time { get; set; }
        public string terminal_trace { get; set; }
        public string to_terminal_no { get; set; }
        /// <summary>
        /// Held as text like every other member, so callers must parse it before doing arithmetic.
        /// </summary>
        public string total_fee { get; set; }
        public string out_trade_no { get; set; }
        public string key_sign { get; set; }
        public string return_msg { get; set; }
        public string result_code { get; set; }
        public string return_code { get; set; }
    }
}
