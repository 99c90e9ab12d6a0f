/*
 * Turns a single order or service notification into the values a notification item binds to: an
 * icon pack URI, a channel label, a "making" summary and a list of coloured text fragments. The
 * settable properties (event type, channel, counts, service-mark data) are the inputs, and the
 * read-only properties rebuild their output from them on every read, so nothing is cached.
 * EventMessage checks service-mark data first and only then the event type. One unknown
 * service-mark path writes a global flag as a side effect of reading that property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Dtos.Order;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Windows;
using Infrastructure.Enums;
using PropertyChanged;

namespace Cashier.Main.Models;

/// <summary>
/// The PropertyChanged weaver adds INotifyPropertyChanged to this class at build time, so the plain
/// auto-properties below raise change notifications without hand-written setters.
/// </summary>
[AddINotifyPropertyChangedInterface]
public class MessageNotifyModel
{
    public OrderMessageType MessageType { get; set; }

    public int OrderNum { get; set; }

    public int FoodNum { get; set; }

    /// <summary>
    /// Built fresh on each read from the two counts; for example, FoodNum 3 and OrderNum 2 give
    /// "制作中：3份 / 2单".
    /// </summary>
    public string Desc => $"制作中：{FoodNum}份 / {OrderNum}单";

    /// <summary>
    /// Kept as a raw int and compared against PosOrderChannelTypeEnum values cast to int, so a
    /// value outside that enum simply falls through to each switch's fallback.
    /// </summary>
    public int OrderChannel { get; set; }
    public ThirdOrderEventType EventType { get; set; }

    /// <summary>
    /// The checks run in a fixed order: the volume-off event, then the two pending-pay events, then
    /// the service-mark flag, and only then the channel. A pending-pay event therefore shows its
    /// own icon even when IsServiceMark is true.
    /// </summary>
    public string OrderIcon
    {
        get
        {
            if (EventType == ThirdOrderEventType.VolumeNotTurnOn)
            {
                return @"pack://application:,,,/Cashier;component/images/TakeOrder/NoVolume.png";
            }

            if (EventType == ThirdOrderEventType.PendingPayOrderCount ||
                EventType == ThirdOrderEventType.PendingPayComplate)
            {
                return @"pack://application:,,,/Cashier;component/images/bulegticon.png";
            }

            if (IsServiceMark)
            {
                return @"pack://application:,,,/Cashier;component/images/ServiceMark/notifyIcon.png";
            }

            const string baseIcon = @"pack://application:,,,/Cashier;component/images/TakeOrder/{0}.png";

            switch (OrderChannel)
            {
                case (int)PosOrderChannelTypeEnum.SELF_MALL:
                    return string.Format(baseIcon, "selfmall");
                case (int)PosOrderChannelTypeEnum.MT:
                    return string.Format(baseIcon, "美团@2x");
                case (int)PosOrderChannelTypeEnum.ELEME:
                    return string.Format(baseIcon, "饿了么@2x");
                case (int)PosOrderChannelTypeEnum.JD:
                    return string.Format(baseIcon, "京东@2x");
                case (int)PosOrderChannelTypeEnum.SHB:
                    return string.Format(baseIcon, "扫呗@2x");
            }

            // DY, TAOBAO_FLASH, LOCAL and any unlisted channel have a label in OrderChannelStr but
            // no case above, so for them this property returns null.
            return null;
        }
    }

    /// <summary>
    /// SELF_MALL and LOCAL map to the same label, and any value not listed gets the generic "通用"
    /// label, so this property never returns null.
    /// </summary>
    public string OrderChannelStr
    {
        get
        {
            switch (OrderChannel)
            {
                case (int)PosOrderChannelTypeEnum.SELF_MALL:
                    return "自营外卖";
                case (int)PosOrderChannelTypeEnum.MT:
                    return "美团";
                case (int)PosOrderChannelTypeEnum.DY:
                    return "抖音";
                case (int)PosOrderChannelTypeEnum.ELEME:
                    return "饿了么";
                case (int)PosOrderChannelTypeEnum.JD:
                    return "京东";
                case (int)PosOrderChannelTypeEnum.SHB:
                    return "扫贝外卖";
                case (int)PosOrderChannelTypeEnum.TAOBAO_FLASH:
                    return "淘宝闪购";
                case (int)PosOrderChannelTypeEnum.LOCAL:
                    return "自营外卖";
                default:
                    return "通用";
            }
        }
    }

    /// <summary>
    /// Each part carries its own text and brush, so one line of text can mix colours. The
    /// descriptive part uses Color333 and the action word usually uses the main theme brush. A new
    /// list is built on every read.
    /// </summary>
    public List<CyMessagePart> EventMessage
    {
        get
        {
            // The service-mark branch needs both the flag and non-null data, and it runs before
            // the event-type switch, so a matching function code hides whatever EventType holds.
            if (IsServiceMark && ServiceMarkInfo != null)
            {
                // Enum.Parse is case-sensitive and throws if functionCode is null or is not a
                // FunctionCodeType name, so bad data from the message surfaces as an exception
                // here.
                var funcCode =
                    (FunctionCodeType)Enum.Parse(typeof(FunctionCodeType), ServiceMarkInfo.functionCode);


                switch (funcCode)
                {
                    case FunctionCodeType.FUNC_SMS:
                        return new List<CyMessagePart>
                        {
                            new CyMessagePart
                            {
                                Text = "您的短信余额不足 ", Color = CustomBrushes.Color333
                            },
                            new CyMessagePart
                            {
                                Text = " 去购买", Color = ResourceUtil.GetMainBrush()
                            }
                        };
                    case FunctionCodeType.FUNC_MALL:
                        return new List<CyMessagePart>
                        {
                            new CyMessagePart
                            {
                                Text = "自营商场服务即将到期 ", Color = CustomBrushes.Color333
                            },
                            new CyMessagePart
                            {
                                Text = " 去续费", Color = ResourceUtil.GetMainBrush()
                            }
                        };
                }

                // FUNC_ACTIVATE gets the same two-part, fragment-and-action shape as the switch
                // cases above.
                if (funcCode == FunctionCodeType.FUNC_ACTIVATE)
                {
                    return new List<CyMessagePart>
                    {
                        new CyMessagePart
                        {
                            Text = "您的激活码即将过期 ", Color = CustomBrushes.Color333
                        },
                        new CyMessagePart
                        {
                            Text = " 去购买", Color = ResourceUtil.GetMainBrush()
                        }
                    };
                }

                // This line is reached only for a parsed code other than SMS, MALL or ACTIVATE. It
                // sets the global flag on every such read and then falls through to the event-type
                // messages below.
                GlobalData.IsShowServiceMarkExipre = true;
            }

            switch (EventType)
            {
                case ThirdOrderEventType.PendingTakeOrderAlert:
                    return new List<CyMessagePart>
                    {
                        new CyMessagePart
                        {
                            // The count and channel label are interpolated; for example, OrderNum
                            // 2 with channel MT reads "您有2笔美团订单，" followed by the action fragment.
                            Text = $"您有{OrderNum}笔{OrderChannelStr}订单，", Color = CustomBrushes.Color333
                        },
                        new CyMessagePart
                        {
                            Text = $"待接单", Color = ResourceUtil.GetMainBrush()
                        }
                    };
                // Unlike the other alerts, the after-sale action fragment uses ColorF33B04 rather
                // than the main theme brush.
                case ThirdOrderEventType.AfterSalePendingAlert:
                    return new List<CyMessagePart>
                    {
                        new CyMessagePart
                        {
                            Text = $"您有{OrderNum}笔{OrderChannelStr}售后，", Color = CustomBrushes.Color333
                        },
                        new CyMessagePart
                        {
                            Text = $"待处理", Color = CustomBrushes.ColorF33B04
                        }
                    };
                case ThirdOrderEventType.VolumeNotTurnOn:
                    return new List<CyMessagePart>
                    {
                        new CyMessagePart
                        {
                            Text = $"设备处于静音状态", Color = CustomBrushes.Color333
                        },
                        new CyMessagePart
                        {
                            Text = $"去处理", Color = ResourceUtil.GetMainBrush()
                        }
                    };
                // The order count gets its own fragment here so that it can be drawn in the main
                // brush between two neutral fragments.
                case ThirdOrderEventType.PendingPayOrderCount:
                    return new List<CyMessagePart>
                    {
                        new CyMessagePart
                        {
                            Text = $"您有", Color = CustomBrushes.Color333
                        },
                        new CyMessagePart
                        {
                            Text = $"{OrderNum}", Color = ResourceUtil.GetMainBrush()
                        },
                        new CyMessagePart
                        {
                            Text = $"笔待收款订单，", Color = CustomBrushes.Color333
                        },
                        new CyMessagePart
                        {
                            Text = $"去处理", Color = ResourceUtil.GetMainBrush()
                        }
                    };
                case ThirdOrderEventType.PendingPayComplate:
                    return new List<CyMessagePart>
                    {
                        new CyMessagePart
                        {
                            Text = $"有待收款订单顾客已支付", Color = CustomBrushes.Color333
                        },
                        new CyMessagePart
                        {
                            Text = $"去查看", Color = ResourceUtil.GetMainBrush()
                        }
                    };
                // Any other event type shows only the enum's description text as one bold
                // fragment, with no action fragment.
                default:
                    return new List<CyMessagePart>
                    {
                        new CyMessagePart
                        {
                            Text = $"{EventType.GetDescription()}", Color = CustomBrushes.Color333, IsBold = true
                        }
                    };
            }
        }
    }

    /// <summary>
    /// Read only when IsServiceMark is true, and its functionCode must be parseable as a
    /// FunctionCodeType name.
    /// </summary>
    public MessageServiceMarkData ServiceMarkInfo { get; set; }

    /// <summary>
    /// Changes both the icon, where it ranks below the volume and pending-pay events, and the
    /// message, where it ranks above all event types.
    /// </summary>
    public bool IsServiceMark { get; set; }

    public bool IsShowCloseBtn { get; set; }

    public IotSharePayOrderInfoDto SharePayOrderInfoDto { get; set; }

    public string OrderNo { get; set; }
}
