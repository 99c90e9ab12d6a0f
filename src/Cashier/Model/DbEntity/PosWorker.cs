using Cashier.Infrastructure.Model.Sync;
using System;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 收银员
    /// </summary>
    public class PosWorker : DownloadItem
    {
        /// <summary>
        /// 门店Id
        /// </summary>
        public long StoreId { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        public int Sex { get; set; }
        /// <summary>
        /// 生日
        /// </summary>
        public string Birthday { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Pwd { get; set; }
        /// <summary>
        /// 角色ID
        /// </summary>
        public long RoleID { get; set; }
        /// <summary>
        /// 收银员名称
        /// </summary>
        public string Uname { get; set; }
        /// <summary>
        /// 收银员编号
        /// </summary>
        public string Uno { get; set; }
        /// <summary>
        /// 收银员状态
        /// </summary>
        public string Ustatus { get; set; }
        /// <summary>
        /// 租户ID
        /// </summary>
        public string TenantId { get; set; }
        /// <summary>
        /// 角色类型（0收银员】1导购员）
        /// </summary>
        public int RoleType { get; set; }
        /// <summary>
        /// 是否为管理员
        /// </summary>
        public bool Admin { get; set; }

        /// <summary>
        /// 授权的卡
        /// </summary>
        public string permissionCard { get; set; }

        /// <summary>
        /// 删除标识
        /// </summary>
        public Boolean DeleteFlag { get; set; }

        /// <summary>
        /// 创建人账号，如果是系统录入则为'sys'
        /// </summary>
        public string createuser { get; set; }

        /// <summary>
        /// 是否为助教小程序使用
        /// </summary>
        public bool assistant { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string createDate { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string modifyuser { get; set; }
    }
}
