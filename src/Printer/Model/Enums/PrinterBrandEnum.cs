namespace Printer.Model.Enums;

/// <summary>
/// 打印机支持的类型枚举
/// </summary>
    public static class PrinterBrandEnum
    {
        /// <summary>
        /// 易联云打印机
        /// </summary>
        public const string YLY = "YLY";
    
    
        /// <summary>
        /// 绿佐佰容
        /// </summary>
        public const string LZBR = "LZBR";
    
    
        /// <summary>
        /// 支付宝
        /// </summary>
        public const string ALIPAY = "ALIPAY";
    
    
        /// <summary>
        /// 飞鹅
        /// </summary>
        public const string FEIE = "FEIE";
    
    
        /// <summary>
        /// 佳博
        /// </summary>
        public const string JIABO = "JIABO";
    
    
        /// <summary>
        /// 中午打印机
        /// </summary>
        public const string ZHONGWU = "ZHONGWU";
    
    
        /// <summary>
        /// 芯烨云打印机
        /// </summary>
        public const string XINYE = "XINYE";
    
    
        /// <summary>
        /// 标识界打印机
        /// </summary>
        public const string BSJ = "BSJ";
    
    
        /// <summary>
        /// 扫呗行业物联网打印机
        /// </summary>
        public const string SAOBEIWM = "SAOBEIWM";
    }
