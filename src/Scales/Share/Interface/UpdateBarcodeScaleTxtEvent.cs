using Prism.Events;
using System;

namespace Scales.Share.Interface
{
    /// <summary>
    /// 条码秤数量更新：Item1 秤总数，Item2 断开数
    /// </summary>
    public class UpdateBarcodeScaleTxtEvent : PubSubEvent<Tuple<int, int>>
    {
    }
}
