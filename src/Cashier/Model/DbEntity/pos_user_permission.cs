namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 角色授权
    /// </summary>
    public class pos_user_permission
    {
 

        /// <summary>
        /// 用户ID
        /// </summary>
        public   string userid { get; set; }

        /// <summary>
        /// 用户名称
        /// </summary>
        public string username { get; set; }

        /// <summary>
        /// POS机编码
        /// </summary>
        public string terminalNo { get; set; }



        /// <summary>
        /// 商户编号
        /// </summary>
        public string merchantNo { get; set; }


        /// <summary>
        /// 门店编号
        /// </summary>
        public string storeNo { get; set; }

        /// <summary>
        /// 非空，如果用户没有权限，赋值为空字符串
        /// </summary>
        public string update_date { get; set; }

        /// <summary>
        /// Menu, resource and business permissions arrive as raw strings. permissionVersion travels
        /// with them as text.
        /// </summary>
        public string menuAuths { get; set; }

        public string resourceAuths { get; set; }

        public string businessPermission { get; set; }

        public string permissionVersion { get; set; }
    }
                                   
     
}
