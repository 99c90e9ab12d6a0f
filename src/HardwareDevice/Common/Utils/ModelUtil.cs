/*
 * Maps a scale key string to an EScaleModel value through a fixed switch table; any key outside
 * the table yields EScaleModel.Other.
 */
using HardwareDevice.Common.Enums;

namespace HardwareDevice.Common.Utils
{
    public static class ModelUtil
    {
        /// <summary>
        /// 通过电子称的键获取电子称枚举
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static EScaleModel BalanceKeyToEScaleModel(string key)
        {
            // Returned unchanged for null, empty or any unlisted key.
            var balanceType = EScaleModel.Other;
            // A switch on a string is an exact, case-sensitive ordinal match, so keys must be
            // spelled exactly as listed; null matches no case.
            switch (key)
            {
                case "OS2X":
                    //妮尔
                    balanceType = EScaleModel.OS2X;
                    break;
                case "DingJ_PS1X":
                    //丁杰
                    balanceType = EScaleModel.PS1X;
                    break;
                case "TuoLiD_iS_fresh_plus":
                    //天立D-i5/i5 Fresh+ 
                    balanceType = EScaleModel.FreshPlus;
                    break;
                case "ACS":
                    //惠尔邦15A/B
                    balanceType = EScaleModel.ACS_15Ab;
                    break;
                case "ZKYT":
                    //惠尔邦S50C
                    balanceType = EScaleModel.ACS_S50C;
                    break;
                // Differs from "ZKYT" only in letter case, yet it selects a different model.
                case "ZKyt":
                    //中科壹通
                    balanceType = EScaleModel.WinTec;
                    break;
                case "ZhongQi":
                    //中崎
                    balanceType = EScaleModel.T15;
                    break;
                case "KaiShi":
                    //凯士
                    balanceType = EScaleModel.CAS_SWII;
                    break;
                case "LinLuoACS_15":
                    //林洛
                    balanceType = EScaleModel.LinLuo;
                    break;
                case "NaiKs_Adsp":
                    //乃科
                    balanceType = EScaleModel.NaiKs;
                    break;
                case "LongFeiC":
                    //龙飞
                    balanceType = EScaleModel.LongFei;
                    break;
                case "BRS":
                    //柏尔
                    balanceType = EScaleModel.BLS;
                    break;
                case "YhETSA":
                    //万达顺利普华盛凯 
                    balanceType = EScaleModel.ETSA;
                    break;
                // "TLDR" and the next key "TLDV" are separate entries that select Ativa_S and VIVA
                // respectively.
                case "TLDR":
                    //天立 
                    balanceType = EScaleModel.Ativa_S;
                    break;
                case "TLDV":
                    //天立 
                    balanceType = EScaleModel.VIVA;
                    break;
                case "FRST":
                    //服润凯 
                    balanceType = EScaleModel.FreshStar;
                    break;
                case "RongDNew_PC":
                    //荣达 
                    balanceType = EScaleModel.RDNew_PC;
                    break;
            }
            return balanceType;
        }
    }
}
