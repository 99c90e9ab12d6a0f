using System.Threading.Tasks;

namespace Infrastructure.Interfaces
{
    /// <summary>
    /// 预警和通知接口(钉钉机器人)
    /// </summary>
    public interface IWaringNotice
    {
        /// <summary>
        /// 注入参数
        /// </summary>
        /// <param name="MerchantNo">商户号</param>
        /// <param name="TerminalNo">终端号</param>
        /// <param name="StoreName">门店名称</param>
        /// <param name="StoreCode">门店号</param>
        /// <param name="PosNo">POS机号</param>
        void InjectionParameters(string MerchantNo, string TerminalNo, string StoreName,string StoreCode, string PosNo);
        /// <summary>
        /// 注入系统参数
        /// </summary>
        /// <param name="appName">调用系统名称</param>
        /// <param name="AppVersion">调用系统版本</param>
        /// <param name="isTestenvironment">是否测试环境</param>
        /// <param name="UrlKey">地址的识别码，防止字段名称有相同</param>
        void InjectionSystemParameters(string appName, string AppVersion, bool isTestenvironment,string UrlKey);
        /// <summary>
        /// 通知消息
        /// </summary>
        /// <param name="msg">消息体</param>
        /// <param name="isAll">内容前是否浮标记[@所有人]</param>
        Task NoticeMSgAsync(string msg,bool isAll=true);
    }
}
