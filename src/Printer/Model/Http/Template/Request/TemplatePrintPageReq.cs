namespace Printer.Model.Http.Template.Request
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// 分页查询模板信息
    /// </summary>
    public class TemplatePrintPageReq
    {
        /// <summary>
        /// Gets or sets 模板类型列表
        /// </summary>
        [JsonProperty("templateType")]
        public List<int> TemplateType { get; set; } = new List<int>();
    }
}
