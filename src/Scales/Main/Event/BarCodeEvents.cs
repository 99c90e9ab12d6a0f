namespace Scales.Main.Event
{
    /// <summary>
    ///     扫码结果推送事件
    /// </summary>
    public class BarCodeEvents
    {
    }
}
