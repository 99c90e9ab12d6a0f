namespace Scales.Share.Enums
{
    /// <summary>
    /// 提示图标类型（错误 与 Error 相同）
    /// </summary>
    public enum ToastImageType
    {
        Success,
        Warning,
        Error,
        错误
    }
}
