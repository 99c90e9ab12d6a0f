namespace Cashier.Service.Model.Pay
{
    /// <summary>
    /// 返回的支付结果
    /// </summary>
    public class PayResBase
    {

        //返回值代码
        public string return_code { get; set; }
        //返回信息
        public string return_msg { get; set; }
        //业务结果代码
        public string result_code { get; set; }

        //终端流水号
        public string trace_no { get; set; }
        //签名
        public string key_sign { get; set; }
    }
}
