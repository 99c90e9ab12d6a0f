using System;

namespace Printer.Main.Models.DB
{
    ///<summary>
    /// 模板表
    ///</summary>
    public class PrintTemplate
    {
        /// <summary>
        /// 主键 ID
        /// </summary>
        public long Id { get; set; }


        /// <summary>
        /// 租户Id
        /// </summary>
        public long? TenantId { get; set; }


        /// <summary>
        /// 门店Id
        /// </summary>
        public long? StoreId { get; set; }


        /// <summary>
        /// 模板类型
        /// </summary>
        public int TemplateType { get; set; }


        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName { get; set; }


        /// <summary>
        /// 纸张大小
        /// </summary>
        public string PaperType { get; set; }


        /// <summary>
        /// TemplateStyle and TemplateSize carry the same-named server fields as plain strings,
        /// without conversion.
        /// </summary>
        public string TemplateStyle { get; set; }

        public string TemplateSize { get; set; }


        /// <summary>
        /// 项的集合（Json字符串）
        /// </summary>
        public string Content { get; set; }


        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }


        /// <summary>
        /// 模板打印状态 
        /// </summary>
        public int TemplatePrintStatus { get; set; }


        /// <summary>
        /// 是否默认模板 
        /// </summary>
        public int DefaultType { get; set; }


        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateDate { get; set; }


        /// <summary>
        /// 修改时间
        /// </summary>
        public string UpdateDate { get; set; }


        /// <summary>
        /// Version and BgUrl are declared nullable. Readers must handle null, for example a row
        /// with no value in these columns.
        /// </summary>
        public string? Version { get; set; }
        //新增字段
        public string? BgUrl { get; set; } //2023年3月23日 14:36:46
    }
}
