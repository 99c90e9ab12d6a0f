/*
 * Turns a TakeOrderItem into the action buttons, tag labels and print options shown for it, and
 * wires each one to a command from the injected OperateCommandHandler. CreateButtons first reduces
 * OrderStatus to a display label, using FoodType as well for WaitSend. A second switch on that
 * label then chooses the buttons, so a label with no case yields an empty list.
 * CreateButtonsWithPrint expects orderModel.Buttons to have been filled beforehand, and it puts a
 * print button carrying the options from CreatePrintButtons in front of a copy of them.
 * CreateTagLabels works on its own and reads only the invoice flag, food type and reservation
 * type.
 */
using Cashier.Common;
using Cashier.Common.Util;
using Cashier.Common.Enums;
using Infrastructure.Enums;
using Order.Core.Enums;
using TemplatePrintType = Printer.Core.Enums.TemplatePrintType;
using Order.Main.Models.TakeOrder;
using Shared.Util;
using Shared.Util.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using Cashier.UIPro.Extensions;
using Prism.Ioc;
using Order.Main.Service;

namespace Order.Main.ViewModels.TakeOrder;

/// <summary>
/// Builds per-order buttons, tag labels and print options. Every command comes from the shared
/// OperateCommandHandler.
/// </summary>
public class OperateItemGenerator
{
    /// <summary>
    /// The same handler backs every order's buttons. Its commands take the order as their
    /// parameter, since no button built here stores an order number.
    /// </summary>
    private readonly OperateCommandHandler _commandHandler;

    public OperateItemGenerator(OperateCommandHandler commandHandler)
    {
        _commandHandler = commandHandler;
    }

    /// <summary>
    /// Maps the status to a display label first, then picks buttons by that label. A null or
    /// unlisted status gives "其他" and an empty list.
    /// </summary>
    public List<TakeOrderOperateButton> CreateButtons(TakeOrderItem orderModel)
    {
        // Stays false throughout this method, so 待备货 always gets 备货完成 with FinishedServeFoodCmd,
        // and no 再次叫号 button is ever added.
        bool isCalling = false; //是否正在叫号
        List<TakeOrderOperateButton> buttons = new List<TakeOrderOperateButton>();
        // One refund button instance is built per call. Each label case adds it at most once, and
        // 待接单 and 其他 leave it out.
        var refund = new TakeOrderOperateButton()
        {
            Content = "退货/退款",
            OperateCommand = _commandHandler.RefundOrderCmd,
            Background = Brushes.White,
            Foreground = CustomBrushes.Color333,
            BorderBrush = CustomBrushes.ColorAEBDCD,
            IsMainButton = false
        };

        // Default label. A null status, or a value matching none of the cases below, keeps it and
        // ends with no buttons.
        string showType = "其他";
        if (orderModel.OrderStatus != null)
        {
            switch ((OrderTakeStatus)orderModel.OrderStatus)
            {
                case OrderTakeStatus.WaitTake:
                    showType = "待接单";
                    break;
                case OrderTakeStatus.WaitPrep:
                    showType = "待备货";
                    break;
                case OrderTakeStatus.WaitSend:
                    // A null or unlisted FoodType falls to default and is labelled 待配送, the same
                    // as Delivery.
                    switch (orderModel.FoodType)
                    {
                        case (int)FoodType.DineIn or (int)FoodType.Takeaway:
                            showType = "待取餐";
                            break;
                        case (int)FoodType.Delivery:
                            showType = "待配送";
                            break;
                        case (int)FoodType.Pickup:
                            showType = "待自提";
                            break;
                        default:
                            showType = "待配送";
                            break;
                    }

                    break;
                case OrderTakeStatus.COMPLETED:
                    showType = "已完成";
                    break;
                case OrderTakeStatus.Canceled:
                    showType = "已取消";
                    break;
                case OrderTakeStatus.Dispatched: //已发起配送
                    showType = "配送中";
                    break;
            }
        }

        // Overrides the label set above: a WaitSend order with FoodType 平台配送 or 商家自送 gets the 待备货
        // buttons.
        if (orderModel.OrderStatus == (int)OrderTakeStatus.WaitSend) //已经接单
        {
            // Example: a WaitSend order with FoodType DineIn first gets 待取餐 from the switch above,
            // then this check turns it into 待备货, giving 退货/退款 plus 备货完成.
            if (orderModel.FoodType == (int)FoodType.DineIn || orderModel.FoodType == (int)FoodType.Takeaway)
            {
                showType = "待备货";
            }
        }

        // 已完成, 已取消 and 其他 have no case here, so those orders get an empty list.
        // CreateButtonsWithPrint still puts a print button in front for them.
        switch (showType)
        {
            case "待接单":
                buttons.Add(new TakeOrderOperateButton
                {
                    Content = "取消订单",
                    OperateCommand = _commandHandler.CancelOrderCmd,
                    Background = Brushes.White,
                    Foreground = CustomBrushes.Color333,
                    BorderBrush = CustomBrushes.ColorAEBDCD,
                    IsMainButton = false
                });
                buttons.Add(new TakeOrderOperateButton
                {
                    Content = "接单",
                    OperateCommand = _commandHandler.TakeOrderCmd,
                    Background = CustomBrushes.ColorF33B04,
                    Foreground = Brushes.White,
                    BorderBrush = Brushes.Transparent,
                    IsMainButton = true
                });
                break;
            case "待备货":
                // At most one of the two is set. btn1 is set only for a Delivery order whose
                // DeliveryStatus equals 5, and btn2 in every other case.
                TakeOrderOperateButton? btn1 = null;
                TakeOrderOperateButton? btn2 = null;
                // For 商家充值 the DeliveryStatus value decides between a lone cancel button and 备货完成.
                // Every other food type gets 备货完成.
                if (orderModel.FoodType == (int)FoodType.Delivery)
                {
                    // Only this exact DeliveryStatus value swaps 备货完成 for a cancel button. A null
                    // or any other value keeps 备货完成.
                    if (orderModel.DeliveryStatus == 5)
                    {
                        btn1 = new TakeOrderOperateButton
                        {
                            Content = "取消订单",
                            OperateCommand = _commandHandler.CancelOrderCmd,
                            Background = Brushes.White,
                            Foreground = CustomBrushes.Color333,
                            BorderBrush = CustomBrushes.ColorAEBDCD,
                            IsMainButton = false
                        };
                    }
                    else
                    {
                        btn2 = new TakeOrderOperateButton
                        {
                            Content = "备货完成",
                            OperateCommand = _commandHandler.FinishedServeFoodCmd,
                            Background = ResourceUtil.GetMainBrush(),
                            Foreground = Brushes.White,
                            BorderBrush = Brushes.Transparent,
                            IsMainButton = true
                        };
                    }
                }
                else
                {
                    btn2 = new TakeOrderOperateButton
                    {
                        Content = isCalling ? "备货叫号" : "备货完成",
                        OperateCommand = isCalling ? _commandHandler.CallNumServeFoodCmd : _commandHandler.FinishedServeFoodCmd,
                        Background = ResourceUtil.GetMainBrush(),
                        Foreground = Brushes.White,
                        BorderBrush = Brushes.Transparent,
                        IsMainButton = true
                    };
                }

                if (orderModel.FoodType == (int)FoodType.Pickup &&
                    !new List<int?> { 1, 3, 4, 6 }.Contains(orderModel.OrderChannel))
                {
                    if (btn1 != null)
                    {
                        buttons.Add(btn1);
                    }
                }
                else
                {
                    if (btn1 != null)
                    {
                        buttons.Add(btn1);
                    }
                }

                // Resulting order after the insert below: a Takeaway order gets [退货/退款, 备货完成], and
                // a Delivery order with DeliveryStatus 5 gets [退货/退款, 取消订单].
                if (btn2 != null)
                {
                    buttons.Add(btn2);
                }

                // Inserted at index 0 so refund comes before the cancel or finish button.
                buttons.Insert(0, refund);

                break;
            case "待取餐":
                if (isCalling)
                {
                    buttons.Add(new TakeOrderOperateButton
                    {
                        Content = "再次叫号",
                        OperateCommand = _commandHandler.CallNumberAgainCmd,
                        Background = Brushes.White,
                        Foreground = CustomBrushes.Color333,
                        BorderBrush = CustomBrushes.ColorAEBDCD,
                        IsMainButton = false
                    });
                }

                // With isCalling false the list here is [退货/退款, 已取餐]. 已取餐 runs PickupFoodCmd,
                // which picks the in-store or third-party path from IsTakeout and FoodType.
                buttons.Add(refund);

                buttons.Add(new TakeOrderOperateButton
                {
                    Content = "已取餐",
                    OperateCommand = _commandHandler.PickupFoodCmd,
                    Background = ResourceUtil.GetMainBrush(),
                    Foreground = Brushes.White,
                    BorderBrush = Brushes.Transparent,
                    IsMainButton = true
                });

                break;
            // Keyed on DeliveryType, not FoodType. Any other delivery type gets no buttons at all.
            case "待配送":
                // Matching orders get refund plus 发起配送. 发起配送 is flagged as the main button but
                // keeps the plain white styling.
                if (orderModel.DeliveryType == (int)DeliveryType.平台配送 ||
                    orderModel.DeliveryType == (int)DeliveryType.商家自送)
                {
                    buttons.Add(refund);

                    buttons.Add(new TakeOrderOperateButton
                    {
                        Content = "发起配送",
                        OperateCommand = _commandHandler.DispatchOrderCmd,
                        Background = Brushes.White,
                        Foreground = CustomBrushes.Color333,
                        BorderBrush = CustomBrushes.ColorAEBDCD,
                        IsMainButton = true
                    });
                }

                break;
            case "待自提":
                if (isCalling)
                {
                    buttons.Add(new TakeOrderOperateButton
                    {
                        Content = "再次叫号",
                        OperateCommand = _commandHandler.CallNumberAgainCmd,
                        Background = Brushes.White,
                        Foreground = CustomBrushes.Color333,
                        BorderBrush = CustomBrushes.ColorAEBDCD,
                        IsMainButton = false
                    });
                }

                // Orders from channels 自营 and 自营小程序 stop here, with no refund or confirm button.
                if (orderModel.OrderChannel == (int)OrderChannel.ZiYing || orderModel.OrderChannel == (int)OrderChannel.MiveDor)
                {
                    // Returns the list as it stands, which is empty here because isCalling is
                    // false.
                    return buttons;
                }

                buttons.Add(refund);

                // 确认取货 runs PickupFoodCmd. For a FoodType Pickup order that command takes the
                // in-store Pick path to COMPLETED whether or not IsTakeout is set.
                buttons.Add(new TakeOrderOperateButton
                {
                    Content = "确认取货",
                    OperateCommand = _commandHandler.PickupFoodCmd,
                    Background = ResourceUtil.GetMainBrush(),
                    Foreground = Brushes.White,
                    BorderBrush = Brushes.Transparent,
                    IsMainButton = false
                });

                break;
            case "配送中":
                buttons.Add(refund);

                // ConfirmDeliveryCmd requests DeliveryComplete, which maps to COMPLETED. After the
                // refresh the order falls into 已完成 and gets no buttons from this method.
                buttons.Add(new TakeOrderOperateButton
                {
                    Content = "确认送达",
                    OperateCommand = _commandHandler.ConfirmDeliveryCmd,
                    Background = Brushes.White,
                    Foreground = CustomBrushes.Color333,
                    BorderBrush = CustomBrushes.ColorAEBDCD,
                    IsMainButton = true
                });
                break;
        }

        return buttons;
    }

    /// <summary>
    /// Returns an empty list when the order has no buttons yet, even for statuses that would get a
    /// print button. ToList copies, so the insert leaves orderModel.Buttons unchanged.
    /// </summary>
    public async Task<List<TakeOrderOperateButton>> CreateButtonsWithPrint(TakeOrderItem orderModel)
    {
        if (orderModel.Buttons == null)
        {
            return new List<TakeOrderOperateButton>();
        }
        // The copy is taken before the print button is inserted, so repeated calls each start from
        // the same stored buttons.
        var buttons = orderModel.Buttons.ToList();

        // Every status except WaitTake, null included, gets the print button in front. The button
        // has no command of its own; its options carry PrintCmd.
        if (orderModel.OrderStatus != (int)OrderTakeStatus.WaitTake)
        {
            var printButton = new TakeOrderOperateButton
            {
                Content = "打印小票",
                IsPrintButton = true,
                Background = Brushes.White,
                Foreground = CustomBrushes.Color333,
                BorderBrush = CustomBrushes.ColorAEBDCD
            };
            // CreatePrintButtons contains no await, so this completes synchronously and the
            // options are ready before the insert.
            printButton.PrintTypeItems = await CreatePrintButtons(orderModel);
            // Example: a 配送中 order ends as [打印小票, 退货/退款, 确认送达], while a WaitTake order keeps
            // [取消订单, 接单] unchanged.
            buttons.Insert(0, printButton);
        }
        return buttons;
    }

    /// <summary>
    /// Tags are added in a fixed order: invoice, immediate delivery, reservation. 立即送达 shows only
    /// for 商家充值 orders, while 预订单 shows for any food type.
    /// </summary>
    public List<TakeOrderTagLabel> CreateTagLabels(TakeOrderItem item)
    {
        // A fresh list per call. An order matching none of the three conditions gets an empty
        // list, never null.
        var result = new List<TakeOrderTagLabel>();
        if (item.NeedInvoice)
        {
            result.Add(new TakeOrderTagLabel
            {
                Content = "开发票",
                Background = CustomBrushes.ColorE0F5EE,
                Foreground = CustomBrushes.Color00AD72,
                BorderBrush = CustomBrushes.Color00AD72
            });
        }

        // Both conditions are needed. A 立即送达 order of any FoodType other than Delivery gets no
        // tag.
        if (item.FoodType == (int)FoodType.Delivery && item.ReservationType == (int)ReservationType.立即送达)
        {
            result.Add(new TakeOrderTagLabel
            {
                Content = "立即送达",
                Background = CustomBrushes.ColorF5F5F5,
                Foreground = CustomBrushes.Color666,
                BorderBrush = CustomBrushes.ColorAEBDCD
            });
        }

        // Checked without regard to FoodType, so an order of any food type may carry 预订单.
        if (item.ReservationType == (int)ReservationType.预定单)
        {
            result.Add(new TakeOrderTagLabel
            {
                Content = "预订单",
                Background = CustomBrushes.ColorECF8FF,
                Foreground = ResourceUtil.GetMainBrush(),
                BorderBrush = ResourceUtil.GetMainBrush()
            });
        }

        return result;
    }

    /// <summary>
    /// Always two options: order info, always enabled, and refund receipt, enabled unless
    /// RefundStatus is None. Both carry the order status so PrintCmd can choose its print flag. An
    /// exception returns whatever was added before it.
    /// </summary>
    public async Task<List<PrintTypeItem>> CreatePrintButtons(TakeOrderItem order)
    {
        // The list is created outside the try, so it is still returned after a failure.
        var list = new List<PrintTypeItem>();
        try
        {
            var item = new PrintTypeItem();
            item.Type = TemplatePrintType.订单信息;
            item.OrderNo = order.OrderNo;
            item.OperateCommand = _commandHandler.PrintCmd;
            // GetDescription supplies the label text from the enum member. If it throws here,
            // nothing has been added yet and the catch returns an empty list.
            item.Content = TemplatePrintType.订单信息.GetDescription();
            item.Enable = true;
            // The status is copied when the options are built, and PrintCmd reads this copy. The
            // print flag therefore follows the status at build time until the options are rebuilt.
            item.OrderStatus = order.OrderStatus;

            list.Add(item);

            var refundReceiptItem = new PrintTypeItem();
            refundReceiptItem.Type = TemplatePrintType.退款小票;
            refundReceiptItem.OrderNo = order.OrderNo;
            refundReceiptItem.OperateCommand = _commandHandler.PrintCmd;
            refundReceiptItem.Content = TemplatePrintType.退款小票.GetDescription();
            // Example: RefundStatus None leaves the refund receipt listed but disabled. Any other
            // value enables it, including the Success status that the cancel path writes.
            refundReceiptItem.Enable = order.RefundStatus != (int)RefundStatusEnum.None;
            refundReceiptItem.OrderStatus = order.OrderStatus;

            list.Add(refundReceiptItem);
        }
        catch (Exception)
        {
        }

        // Callers always receive two options unless an exception cut the build short, in which
        // case they receive fewer.
        return list;
    }
}
