namespace Printer.Template.Models
{
    /// <summary>
    /// 模板预览绑定的属性名
    /// </summary>
    public static class HeadConstant
    {
        public const string TemplateDatas = nameof(TemplateDatas);
    }
}
