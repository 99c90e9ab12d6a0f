namespace Printer.Model.Enums;

/// <summary>
/// 支付类型
/// </summary>
public static class PayTypeEnum
    {
        /// <summary>
        /// 微信
        /// </summary>
        public const string WX = "wx";
    
    
        /// <summary>
        /// 支付宝
        /// </summary>
        public const string ZFB = "zfb";
    
        /// <summary>
        /// 银行卡
        /// </summary>
        public const string YHK = "yhk";
    
        /// <summary>
        /// 现金
        /// </summary>
        public const string XJ = "xj";
    
        /// <summary>
        /// 挖矿
        /// </summary>
        public const string WK = "wk";
    
        /// <summary>
        /// QQ钱包
        /// </summary>
        public const string QQ= "qq";
    
        /// <summary>
        /// 百度钱包
        /// </summary>
        public const string BD = "bd";
    
        /// <summary>
        /// 京东钱包
        /// </summary>
        public const string JD = "jd";
    
        /// <summary>
        /// 卡币支付
        /// </summary>
        public const string KB = "kb";
    
        /// <summary>
        /// 和包云闪付
        /// </summary>
        public const string YZF = "yzf";
    
        /// <summary>
        /// 云闪付
        /// </summary>
        public const string UNIONPAY = "unionpay";

        /// <summary>
        /// 拉卡拉支付
        /// </summary>
        public const string LZF = "lzf";

        /// <summary>
        /// 分期付款
        /// </summary>
        public const string FENQI = "fenqi";

        /// <summary>
        /// 和包支付
        /// </summary>
        public const string HEBAO = "hebao";

        /// <summary>
        /// 蜂卡支付
        /// </summary>
        public const string FK = "fk";

        /// <summary>
        /// 顺智支付(离线充值_人民币)
        /// </summary>
        public const string SZRMB = "szrmb";

        /// <summary>
        /// 账户消费
        /// </summary>
        public const string ZH = "zh";
    }
