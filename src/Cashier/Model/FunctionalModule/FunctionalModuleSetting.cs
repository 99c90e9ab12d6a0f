using System.Text.Json.Serialization;

namespace Cashier.Model.FunctionalModule
{
    /// <summary>
    /// 功能模块设置
    /// </summary>
    public class FunctionalModuleSetting
    {
        /// <summary>
        /// 业务标签
        /// </summary>
        public string AmSign { get; set; }
        /// <summary>
        /// 是否是选中状态
        /// </summary>
        public bool Checked { get; set; }
        /// <summary>
        /// 业务名称
        /// </summary>
        public string ModuleName { get; set; }
        /// <summary>
        /// 覆盖的业务
        /// </summary>
        public string ModuleType { get; set; }
    }
}
