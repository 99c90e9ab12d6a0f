/*
 * Connection check states; the Description attributes give their Chinese display text.
 */
using System.ComponentModel;

namespace Cashier.Common.Enums
{
    public enum CheckStatusEnum
    {
        //未检测
        [Description("未检测")]
        None,
        //已连接
        [Description("已连接")]
        Connect,
        //已离线
        [Description("已离线")]
        Offline
    }
}
