namespace Printer.Main.Template.Models
{
    /// <summary>
    /// PrintTemplateContent 的属性名
    /// </summary>
    public static class PrintTemplateContentConst
    {
        public const string Config = nameof(Config);
        public const string Data = nameof(Data);
        public const string Type = nameof(Type);
    }
}
