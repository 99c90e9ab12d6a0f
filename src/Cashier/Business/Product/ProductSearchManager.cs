/*
 * Coordinates product search from the input box. Text changes start a debounced live search
 * through the wrapped searcher. Enter cancels any pending live search and runs an exact-first
 * search that may fall back to fuzzy matching. Enter also records its time, so text changes
 * arriving within 100 ms afterwards are dropped. Results of a confirmed search go to the caller's
 * callback on the UI thread, and outside scan-entry mode the current category's first page is
 * reloaded afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Invocation;
using Cashier.Main.ViewModels.Goods;
using Cashier.Model.Enums;
using Cashier.UIPro.Prompt;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using NLog;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

namespace Cashier.Business.Product;

/// <summary>
/// 商品搜索类(由SelectedGoodsSearcher封装 实时搜索,和回车搜索)
/// </summary>
public class ProductSearchManager
{
    private readonly Action<PosProductModelDto> _onSingleMatched;
    private readonly Action<List<PosProductModelDto>> _onMultiSpecMatched;
    private readonly Action<string, ProductSearchResultType, List<PosProductModelDto>> _onCommonMatched;
    //点击回车的时间
    private DateTime _lastEnterTime;
    //是否触发过Changed事件
    private DateTime _lastChanged;
    /// <summary>
    /// Milliseconds after Enter during which text changes are ignored.
    /// </summary>
    private const int ThinkTimeAfterEnter = 100;
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public ProductSearchManager(SelectedGoodsSearcher throttledProductSearcher, Action<string, ProductSearchResultType, List<PosProductModelDto>> onCommonMatched)
    {
        Searcher = throttledProductSearcher;
        _onCommonMatched = onCommonMatched;
    }

    public SelectedGoodsSearcher Searcher { get; private set; }

    public SelectGoodsViewModel ShowViewModel
    {
        get { return Searcher.SelectGoodsVm; }
    }

    /// <summary>
    /// 是否扫码录入模式
    /// </summary>
    public bool IsInScanPage => ShowViewModel.EnumShowMode == EnumShowMode.ScanGoods;

    #region Keyword Changed

    /// <summary>
    /// 输入框文本变化时调用
    /// </summary>
    /// <param name="keyword"></param>
    public void KeywordChangedAndSearch(string keyword)
    {
        // In scan-entry mode text changes never search; only Enter does.
        if (IsInScanPage) return;
        
        if (_logger.IsTraceEnabled)
        {
            _logger.Trace($"keyword changed to[{keyword}]");
        }

        // The interval is only traced and does not affect whether the search runs.
        if (_lastChanged != DateTime.MinValue)
        {
            var interval = (DateTime.Now - _lastChanged).TotalMilliseconds;
            if (_logger.IsTraceEnabled)
            {
                _logger.Trace($"两次TextChanged间隔：{interval}ms");
            }
        }
        _lastChanged = DateTime.Now;

        // Example: Enter at 0 ms and a change at 60 ms gives 60 < 100, so the change is dropped,
        // while a change at 150 ms reaches the searcher. Before any Enter, _lastEnterTime holds
        // its default, so the interval is huge and nothing is dropped.
        var toEnterInterval = (DateTime.Now - _lastEnterTime).TotalMilliseconds;
        //如果总终端机30秒，才触发一次Entry事件，但是却刷出来132ms前的keyword，所以原则上，在点击Enter事件之后的100ms内的Change都过滤掉
        if (toEnterInterval < ThinkTimeAfterEnter)
        {
            if (_logger.IsTraceEnabled)
            {
                _logger.Trace($"距上次触发Enter事件时间为{toEnterInterval}ms，不足{ThinkTimeAfterEnter}ms，故忽略本次Changed事件，当前keyword=[{keyword}]");
            }
            return;
        }
        //执行搜索
        Searcher.TryStartSearch(keyword);
    }

    #endregion

    /// <summary>
    /// 回车确认搜索
    /// </summary>
    /// <param name="keyword"></param>
    public void ConfirmSearchAsync(string keyword)
    {
        // The time is stored and the pending live search stopped first, so a delayed live search
        // cannot run after the confirmed one; errors are logged and shown as a toast.
        _lastEnterTime = DateTime.Now;
        Searcher.Stop();
        try
        {
            ConfirmSearchCore(keyword);
        }
        catch (Exception e)
        {
            ExceptionHandler.Handle(e);
            Toast.Show(e.ToString(), IconTypeEnum.Error);
        }
    }

    private void ConfirmSearchCore(string keyword)
    {
        InvocationHelper.ExecuteWithElapsedLog(() =>
        {
            if (keyword.IsNotNullAndEmpty())
            {
                var products = ShowViewModel.ShowProductsFirstPageExactFirst(keyword, out var searchResultType
                    , isConfirmMode: false
                    , fuzzyOnExactNotFound: true);
                // An exact single match that returns no products stops here without calling any
                // result callback.
                if (searchResultType == ProductSearchResultType.OnlyOneExact)
                {
                    if (products.Count == 0)
                    {
                        if (!IsInScanPage)
                        {
                            //此情况是因为输入了干扰字符，属于意外情况，仍然要通知视图刷新右侧结果数据
                            ShowViewModel.ReloadCurrentCategoryProductsFirstPage();
                        }
                        return;
                    }
                    else
                    {
                        InvocationHelper.DispatchInUiThread(() =>
                        {
                            _onSingleMatched?.Invoke(products.First());
                        });
                    }
                }
                else if (searchResultType == ProductSearchResultType.MultiSpecificationsExact)
                {
                    InvocationHelper.DispatchInUiThread(() =>
                    {
                        _onMultiSpecMatched?.Invoke(products);
                    });
                }
                // For every non-empty keyword that gets this far, the common callback receives the
                // keyword, the result type and the product list.
                InvocationHelper.DispatchInUiThread(() =>
                {
                    _onCommonMatched?.Invoke(keyword, searchResultType, products);
                });
            }
            // This also runs for an empty keyword, which skips searching and only reloads the
            // list.
            if (!IsInScanPage)
            {
                ShowViewModel.ReloadCurrentCategoryProductsFirstPage();
            }
        }, "搜索并录入商品");
    }
}
