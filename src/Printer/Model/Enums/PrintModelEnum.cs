namespace Printer.Model.Enums;

/// <summary>
/// Plain string constants, not an enum, so any other string still compiles where these are
/// expected.
/// </summary>
public static class PrintModelEnum
    {
        /// <summary>
        /// 播报模式
        /// </summary>
        public const string BROADCAST= "BROADCAST";
    
        /// <summary>
        /// 打印模式
        /// </summary>
        public const string PRINT = "PRINT";

        /// <summary>
        /// 快递播报并打印
        /// </summary>
        public const string BROADCAST_AND_PRINT = "BROADCAST_AND_PRINT";
    }
