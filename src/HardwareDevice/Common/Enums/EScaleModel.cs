/*
 * Scale model identifiers numbered implicitly from None = 0 in declaration order, so Other is 35
 * and ZN_D2008A is 36. EScaleBrand refers to these members by name.
 */
namespace HardwareDevice.Common.Enums
{
    public enum EScaleModel
    {
        None,
        ACS_15Ab,
        T15,
        PS1X,
        ETSA,
        ETS_C15,
        CAS_SWII,
        PC100,
        FreshPlus,
        C_S1,
        ACS15,
        B_PLUS,
        bCom_s,
        ACS_30Ab,
        OS2X,
        ACS_S50C,
        TM_F,
        TM_30F,
        QiHuaScale,
        DingHao,
        LongFei,
        S80,
        NaiKs,
        RongDa_PC,
        RongDa_E1,
        RDNew_PC,
        Yaohua,
        BLS,
        LinLuo,
        FreshStar,
        VIVA,
        Ativa_S,
        ACS_SY,
        WinTec,
        ACS_N_15,
        Other,
        ZN_D2008A
    }
}
