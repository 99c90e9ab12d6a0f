namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 用户登录参数
    /// </summary>
    public class pos_user_login_data
    {
        /// <summary>
        /// 登录类型 (1:账号密码，2：权限卡)
        /// </summary>
        public string loginType { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public string userid { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string username { get; set; }
        /// <summary>
        /// 密码或者卡号
        /// </summary>
        public string verifyTxt { get; set; }
        /// <summary>
        /// 记住账号
        /// </summary>
        public short rememberAccount { get; set; }
        /// <summary>
        /// 商家编号
        /// </summary>
        public string merchantNo { get; set; }  
        /// <summary>
        /// 未做特殊处理，原值返回
        /// </summary>
        public string terminalNo { get; set; }
        /// <summary>
        /// 门店编号
        /// </summary>
        public string storeNo { get; set; }
        /// <summary>
        /// apiver 1.0传空
        /// </summary>
        public int apiver { get; set; }

        /// <summary>
        /// system_data is kept as raw text. user_data below holds the user info JSON.
        /// </summary>
        public string system_data { get; set; }
    
        /// <summary>
        /// 用户基本信息json
        /// </summary>
        public string user_data { get; set; }
   
        /// <summary>
        /// 非空，如果用户没有权限，赋值为空字符串
        /// </summary>
        public string update_date { get; set; }

        /// <summary>
        /// authorities and specialAuth are raw strings, and parsing them is left to callers.
        /// </summary>
        public string authorities { get; set; }

        public string specialAuth { get; set; }

        /// <summary>
        /// Kept as text. loginType decides whether verifyTxt holds a password or a card number.
        /// </summary>
        public string defultPassword { get; set; }
    }
}
