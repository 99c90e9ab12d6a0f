namespace Scales.Main.Controls.ScaleProcess
{
    /// <summary>
    /// 进度通知
    /// </summary>
    public delegate void ProgressingEventHandler(ProgressingEventArgs e);
}
