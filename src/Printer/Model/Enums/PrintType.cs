namespace Printer.Model.Enums
{
   /// <summary>
   /// Explicit values 1 to 5, so default(PrintType), 0, names no printer kind.
   /// </summary>
   public enum PrintType
   {
       /// <summary>
       /// USB
       /// </summary>
       USB=1,

       /// <summary>
       /// 网口
       /// </summary>
       NetWork=2,

       /// <summary>
       /// 云打印机(订单打印)
       /// </summary>
       Cloud=3,
       /// <summary>
       /// 蓝牙
       /// </summary>
       Bluetooth=4,
       /// <summary>
       /// 标签打印机
       /// </summary>
       LabelCloud =5
   }
}
