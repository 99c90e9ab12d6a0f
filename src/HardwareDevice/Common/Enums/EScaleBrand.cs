/*
 * Links each scale brand to a display name, its EScaleModel members and the scale types that serve
 * them, all through a Contain attribute. In every entry the model array and the type array have
 * the same length. Members have no explicit values, so they run from DaHua = 0 to BLS = 15.
 * Inserting a member shifts every later number.
 */
using HardwareDevice.EleScale.Contract;
using HardwareDevice.Common.Attr;

namespace HardwareDevice.Common.Enums
{
    public enum EScaleBrand
    {
        /// <summary>
        /// Both DaHua models map to the same type, DaHuaAcsPricingScale.
        /// </summary>
        [Contain("大华",
            new[] { EScaleModel.ACS_15Ab, EScaleModel.ACS_30Ab },
            new[] { typeof(DaHuaAcsPricingScale), typeof(DaHuaAcsPricingScale) }
        )]
        DaHua,

        [Contain("中崎",
            new[] { EScaleModel.T15 },
            new[] { typeof(ZQScale) }
        )]
        ZhongQi,

        [Contain("顶尖",
            new[] { EScaleModel.OS2X, EScaleModel.PS1X },
            new[] { typeof(AclasOs2xScale), typeof(AclasPS1XScale) }
        )]
        DingJian,

        [Contain("IShiDa",
            new[] { EScaleModel.ACS_N_15 },
            new[] { typeof(IShiDaScale) }
        )]
        IShiDa,


        [Contain("壹加一",
            new[] { EScaleModel.C_S1 },
            new[] { typeof(OnePlusOneScale) }
        )]
        YiJiaYi,

        [Contain("七华",
            new[] { EScaleModel.QiHuaScale },
            new[] { typeof(QiHuaScale) }
        )]
        QiHua,

        [Contain("中科英泰",
            new[] { EScaleModel.ACS_S50C },
            new[] { typeof(ZKytScale) }
        )]
        ZhongKeYingTai,
        [Contain("容大",
            new[] { EScaleModel.RongDa_E1 },
            new[] { typeof(RongD_E1) }
        )]
        RongDa,

        [Contain("易衡",
            new[] { EScaleModel.ETS_C15, EScaleModel.ETSA },
            new[] { typeof(YhETS_C15Scale), typeof(YhETSAScale) }
        )]
        YiHeng,

        [Contain("凯士",
            new[] { EScaleModel.CAS_SWII },
            new[] { typeof(Cas216Scale) }
        )]
        CAS,

        [Contain("龙飞",
            new[] { EScaleModel.LongFei },
            new[] { typeof(LongFei) }
        )]
        LongFei,

        [Contain("壹鸿",
            new[] { EScaleModel.S80 },
            new[] { typeof(YiHoScale) }
        )]
        YiHong,

        /// <summary>
        /// Other reuses AclasOs2xScale, the same type DingJian lists for OS2X.
        /// </summary>
        [Contain("其他",
            new[] { EScaleModel.Other },
            new[] { typeof(AclasOs2xScale) }
        )]
        Other,

        /// <summary>
        /// Only TuoLiDuo, DingHao and BLS pass isSupportBarCode: true. TuoLiDuo is also the one
        /// entry with four models, and its VIVA type is named by its full namespace.
        /// </summary>
        [Contain("托利多",
            new[] { EScaleModel.FreshStar, EScaleModel.ACS_SY, EScaleModel.VIVA, EScaleModel.Ativa_S },
            new[] { typeof(TuoLiDFreshStarScale), typeof(TuoLiD_ACS_SY), typeof(MiveDor.Cashier.Device.Weight.Scale.PricingScales.TuoLiDACSVIVAScale), typeof(TuoLiDArivaSScale) },
            isSupportBarCode: true
        )]
        TuoLiDuo,


        [Contain("顶豪",
            new[] { EScaleModel.DingHao },
            new[] { typeof(DingHaoScale) },
            isSupportBarCode: true
        )]
        DingHao,

        [Contain("百伦斯",
            new[] { EScaleModel.BLS },
            new[] { typeof(BLSScale) },
            isSupportBarCode: true
        )]
        BLS
    }
}
