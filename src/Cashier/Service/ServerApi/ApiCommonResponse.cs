namespace Cashier.Service.ServerApi
{
    /// <summary>
    /// 后端接口的通用响应；code可能是数字也可能是字符串
    /// </summary>
    public class ApiCommonResponse
    {
        public object code { get; set; }
    }
}
