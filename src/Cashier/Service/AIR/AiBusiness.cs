/*
 * Two enums for the AI side: AiBusinessType names the kind of AI task, with Default as zero, and
 * ServerCmd gives the numeric command codes. Description attributes carry the Chinese display text
 * for each task kind.
 */
using System.ComponentModel;

namespace Cashier.Service.AIR
{
    public enum AiBusinessType
    {
        [Description("Ai默认值")]
        Default = 0,
        [Description("Ai识别")]
        Recognize = 1,
        [Description("Ai学习")]
        Learn = 2,
        [Description("Ai获取图片")]
        GetPic = 3,
        [Description("Ai获取相机")]
        GetCamear = 4
    }

    /// <summary>
    /// ai提供的接口
    /// </summary>
    public enum ServerCmd
    {
        /// <summary>
        /// Codes 100 to 103 form one group, and the rest run without gaps from 200 to 227; every
        /// value is explicit, so inserting a member does not shift the others.
        /// </summary>
        INITAI = 100,
        WEIGHTCHANGED = 101,
        SHOWACITVEWND = 102,
        SHOWOPTIONWND = 103,

        RECOGNIZE = 200,
        CONFIRM = 201,
        ACTIVE = 202,
        ISACTIVE = 203,
        GETONEPIC = 204,
        SETAREA = 205,
        GETAREA = 206,
        REMOVEFEATURE = 207,
        DEACTIVATE = 208,
        VERSION = 209,
        INITCAMERA = 210,
        EXPORTFTDB = 211,
        IMPORTFTDB = 212,
        PRODSAMPLE = 213,
        SETAREA2 = 214,
        GETAREA2 = 215,
        LEARN = 216,
        CLEAN = 217,
        CAMERALIST = 218,
        QUIT = 219,
        UPDATEPRODS = 220,
        ALLPRODUCTS = 221,
        SETPARAM = 222,
        DEVICESTATUS = 223,
        PRODSAMPLELINKS = 224,
        GETAIUSEDCARMEAINFO = 225,
        ADDAUTORUN = 226,
        LANPULLDATA = 227

    }
}
