namespace Printer.Main.Models.DB
{
    /// <summary>
    /// 打印机字典表
    /// </summary>
    public  class PrintDic
    {
        ///<summary>
        /// 字段常量code
        ///</summary>
        public string key { get; set; }

        ///<summary>
        /// 显示名称
        ///</summary>
        public string Value { get; set; }
    }
}
