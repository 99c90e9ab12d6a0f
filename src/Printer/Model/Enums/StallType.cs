using System;

namespace Printer.Model.Enums
{
    /// <summary>
    /// 档口类型
    /// </summary>
    [Serializable]
    public enum  StallType
    {
        //收银
        Checkout = 1,
        //厨房
        Kitchen = 2,
        //标签
        Label=3
    }

  
}
