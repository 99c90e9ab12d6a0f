/*
 * Lets subclasses sign request parameters by passing them and the token straight to
 * KeySignUtil.KeySign.
 */
namespace Product.Infrastructure.Security
{
    /// <summary>
    /// 商品服务请求签名：参数按名称排序后拼接access_token，计算MD5
    /// </summary>
    public class SignUtil
    {
        protected string KeySign(IDictionary<string, string> parameters, string token)
        {
            return KeySignUtil.KeySign(parameters, token);
        }
    }
}
