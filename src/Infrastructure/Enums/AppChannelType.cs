namespace Infrastructure.Enums
{
    /// <summary>
    /// 版本渠道
    /// </summary>
    public enum AppChannelType
    {
        /// <summary>
        /// 扫呗版本
        /// </summary>
        MiveDor = 0,
        /// <summary>
        /// 回来点版本
        /// </summary>
        ObtaBex = 100,

        /// <summary>
        /// 触屏（副屏）版本
        /// </summary>
        HSTouchScreen = 200,

        /// <summary>
        ///  OEM版本
        /// </summary>
        Oem = 1000,

        /// <summary>
        /// 称重版本
        /// </summary>
        Weigh,
        AlipayMini,
        Applets,
        CytaNexPos,
        Dessert_Order,
        DraveRio,
        Invalid,
        Ka在线预购,
        LWPos,
        Lite,
        M1N,
        MT,
        MiveDorDaQiang,
        Mobile,
        NativeApp,
        Oblero,
        Offline,
        PosPro,
        QuariZa,
        ShopQR,
        SmartHuilai,
        SmartOem,
        Staff,
        Windows,
        ZIZHUSAOFU,
        collectAppLite,
        手机POS,
        欧亿,
        深圳中百总站,
        /// <summary>
        /// 商城管理平台
        /// </summary>
        Shop
    }
}
