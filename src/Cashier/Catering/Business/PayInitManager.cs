/*
 * Builds the quick-pay button lists for the cashier page and the custom-pay settings page from
 * PayConfigService. LoadOnlinePayMethod merges the master pay-mode list with the saved settings
 * and renumbers the order. LoadCartPayMethod keeps the shown items, appends a trailing more-pay
 * button through CreateLastButton, and gives every button an equal width from GetItemWidths. The
 * service is a shared instance, and nothing is cached here, so each call reads current settings.
 */
using Cashier.Common.Enums;
using Cashier.Common.Model;
using Cashier.Service.Sys;
using System.Collections.Generic;
using System.Linq;

namespace Cashier.Catering.Business
{
    /// <summary>
    /// 快捷支付按钮：加载收银页与"自定义支付"设置页的支付方式，末尾的"更多支付"按钮和按钮宽度
    /// </summary>
    public class PayInitManager
    {
        /// <summary>
        /// 设置页预览区的总宽度
        /// </summary>
        private const double SettingTotalWidth = 560;

        /// <summary>
        /// 收银页支付按钮区的总宽度
        /// </summary>
        private const double CartTotalWidth = 420;

        /// <summary>
        /// 按钮间距
        /// </summary>
        private const double ItemSpacing = 8;

        /// <summary>
        /// Settings and pay modes are read from this shared service on every call.
        /// </summary>
        private readonly PayConfigService _payConfigService = PayConfigService.Instance;

        /// <summary>
        /// 本地保存的快捷支付设置；isReset 为 true 时忽略保存的设置，按支付方式列表重新生成默认值
        /// </summary>
        public List<PaySettingItem> LoadSettingPayMethod(bool isReset)
        {
            return _payConfigService.GetSettingPayItems(isReset);
        }

        /// <summary>
        /// 当前可用的全部支付方式，按本地保存的设置取是否显示与顺序：
        /// 本地设置中没有的支付方式排在最后且不显示；本地保存的自定义按钮保留。
        /// 返回的列表按顺序重新编号 Sort 为 1..n
        /// </summary>
        public List<PaySettingItem> LoadOnlinePayMethod()
        {
            // A null saved list becomes an empty one, so every pay mode falls back to hidden and
            // sorted last.
            var saved = _payConfigService.GetSettingPayItems() ?? new List<PaySettingItem>();
            var items = new List<PaySettingItem>();
            foreach (var payMode in _payConfigService.GetAllPayMasterList())
            {
                // The N7 entry is added by PayConfigService with Id PmSignType.N7 and no real sign.
                var paymentType = payMode.Id == (long)PmSignType.N7 ? PmSignType.N7 : payMode.PmSign.PmsignToPaymentType();
                var savedItem = saved.FirstOrDefault(x => x.Id == payMode.Id);
                items.Add(new PaySettingItem
                {
                    Id = payMode.Id,
                    Name = payMode.PmName,
                    PaymentType = paymentType,
                    PayModel = payMode,
                    IsShow = savedItem?.IsShow ?? false,
                    Sort = savedItem?.Sort ?? int.MaxValue,
                    IsGroupBuy = paymentType.IsGroupBuy(),
                    GroupBuyIdList = savedItem?.GroupBuyIdList ?? new List<long>()
                });
            }
            // Saved custom buttons have no master pay mode, so they are carried over from the
            // saved settings as they are.
            items.AddRange(saved.Where(x => x.PaymentType == PmSignType.Custom));

            // OrderBy is stable, so new methods keep the master list's order behind the saved ones.
            items = items.OrderBy(x => x.Sort).ToList();
            for (int i = 0; i < items.Count; i++)
            {
                // Renumbering closes the int.MaxValue gaps. For example, saved sorts 3 and 7 plus
                // one new mode become 1, 2 and 3.
                items[i].Sort = i + 1;
            }
            return items;
        }

        /// <summary>
        /// 收银页的快捷支付按钮：显示的支付方式按顺序排列，末尾加"更多支付"按钮，并算好宽度
        /// </summary>
        /// <param name="isReset">为 true 时使用默认设置而不是本地保存的设置</param>
        public List<PaySettingItem> LoadCartPayMethod(bool isReset)
        {
            var source = isReset ? LoadSettingPayMethod(true) : LoadOnlinePayMethod();
            // Only shown items are kept. On reset, the defaults' own IsShow and Sort values
            // decide.
            var showItems = source.Where(x => x.IsShow).OrderBy(x => x.Sort).ToList();
            // The more-pay button is added after filtering, so it is always shown and counted in
            // the width split.
            showItems.Add(CreateLastButton(showItems));

            var itemWidths = GetItemWidths(false, showItems.Count);
            for (int i = 0; i < showItems.Count; i++)
            {
                showItems[i].Width = itemWidths[i];
            }
            return showItems;
        }

        /// <summary>
        /// 末尾的"更多支付"按钮，排在 showItems 之后
        /// </summary>
        public PaySettingItem CreateLastButton(List<PaySettingItem> showItems)
        {
            // Null or empty input gives Sort 1. Otherwise the Sort is one past the largest, so
            // sorts 1 to 4 give 5.
            var lastSort = showItems != null && showItems.Any() ? showItems.Max(x => x.Sort) : 0;
            return new PaySettingItem
            {
                Name = "更多支付",
                PaymentType = PmSignType.Custom,
                IsMorePay = true,
                IsShow = true,
                Sort = lastSort + 1
            };
        }

        /// <summary>
        /// count 个按钮平分所在区域的宽度（扣除按钮间距）
        /// </summary>
        /// <param name="isSetting">true 为设置页预览区，false 为收银页</param>
        /// <param name="count">按钮个数（含末尾按钮）</param>
        public List<double> GetItemWidths(bool isSetting, int count)
        {
            var widths = new List<double>();
            if (count <= 0)
            {
                return widths;
            }

            var totalWidth = isSetting ? SettingTotalWidth : CartTotalWidth;
            // With 5 cart buttons, each is (420 - 8 * 4) / 5 = 77.6 wide. There is no lower bound,
            // so a very large count gives a tiny or negative width.
            var width = (totalWidth - ItemSpacing * (count - 1)) / count;
            for (int i = 0; i < count; i++)
            {
                widths.Add(width);
            }
            return widths;
        }
    }
}
