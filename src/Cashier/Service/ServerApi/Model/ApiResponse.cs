namespace Cashier.Service.ServerApi.Model
{
    /// <summary>
    /// 后端接口的响应：code为200表示成功，否则msg为错误信息
    /// </summary>
    public class ApiResponse
    {
        public int code { get; set; }

        public string msg { get; set; }
    }
}
