namespace Cashier.Service
{
    /// <summary>
    /// 获取二维码请求
    /// </summary>
    public class QueryQrcodeUrl<T>
    {
        /// <summary>
        /// OEM编码
        /// </summary>
        public T oemCode { get; set; }

        public QueryQrcodeUrl(T oemCode)
        {
            this.oemCode = oemCode;
        }
    }
}
