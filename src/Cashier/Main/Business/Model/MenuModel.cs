using Cashier.Common.Enums.Permissions;
using Cashier.Common.Model;
using Prism.Commands;
using PropertyChanged;
using System;

namespace Cashier.Main.Business.Model
{
    /// <summary>
    /// 快餐店/堂食界面 数据列表model
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class MenuModel
    {
        /// <summary>
        /// AddINotifyPropertyChangedInterface makes every setter raise PropertyChanged, so setting
        /// IsChecked from code updates bound views.
        /// </summary>
        public string GroupName { get; set; }
        public string NomalImageSource { get; set; }
        public string TitleName { get; set; }
        /// <summary>
        /// LeftNavigation looks entries up by Type with FirstOrDefault, so with a duplicate Type
        /// only the earliest entry is reachable.
        /// </summary>
        public MenuType Type { get; set; }
        /// <summary>
        /// 点击事件
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DelegateCommand<MenuModel> Command { get; set; }
        /// <summary>
        /// Command carries JsonIgnore and is left out of Newtonsoft.Json output; this and the other
        /// public properties are written.
        /// </summary>
        public string ViewName { get; set; }
        /// <summary>
        /// 手机端 图标
        /// </summary>
        public string Source_W { get; set; }
        /// <summary>
        /// 是否选中 
        /// </summary>
        public bool IsChecked { get; set; }
        /// <summary>
        /// 选中图标
        /// </summary>
        public string Source_S { get; set; }
        /// <summary>
        /// 快餐店 第一个 图标
        /// </summary>
        public string Source_B { get; set; }
        /// <summary>
        /// 快餐店 其余 图标
        /// </summary>
        public string Source_C { get; set; }
        /// <summary>
        /// 是否可以被选中
        /// </summary>
        public bool CanNotSelected { get; set; }
        /// <summary>
        /// 是否始终显示
        /// </summary>
        public bool AllwaysExist { get; set; }
        /// <summary>
        /// 订单来源
        /// </summary>
        public int OrderSource { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 菜单权限KEY
        /// </summary>
        public MenuAuthKey key { get; set; }
        /// <summary>
        /// 报表数据源
        /// </summary>
        public string ReportSourceQueryModel { get; set; }
        /// <summary>
        /// 是否显示有效期提醒
        /// </summary>
        public bool IsShowExpireTip { get; set; }
        /// <summary>
        /// 是否过期
        /// </summary>
        public bool IsExpire { get; set; }
        /// <summary>
        /// 提示
        /// </summary>
        public string ExpireTipText { get; set; }
    }
}
