/*
 * Debounces live product search. Each new keyword replaces a single 100 ms DispatcherTimer that
 * carries the keyword in its Tag, so only a keyword left unchanged for that long is searched. The
 * tick clears the timer and runs the search on the dispatcher thread, where the view model shows
 * the first page of exact-first results. A shared lock guards the timer and the last keyword
 * between TryStartSearch and ClearTimer.
 */
using Infrastructure.DTO.Product;
using System;
using Cashier.Common;
using Cashier.Service.Common;
using HardwareDevice.BarcodeScale;
using NLog;
using System.Windows.Threading;
using Cashier.Common.Event;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Main.ViewModels.Goods;
using Cashier.Model.Enums;
using Infrastructure.Enums;
using Prism.Events;

namespace Cashier.Business.Product
{
    /// <summary>
    /// 实时搜查商品
    /// </summary>
    public class SelectedGoodsSearcher
    {
        private DispatcherTimer _timer;
        private const int SearchDelay = 100;
        private readonly IEventAggregator _ea;
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public SelectGoodsViewModel SelectGoodsVm { get; private set; }

        private readonly object _lockObject = new object();
        /// <summary>
        /// This is the last keyword handed to TryStartSearch; Stop does not reset it, so the same
        /// text right after Stop is still skipped.
        /// </summary>
        private string _lastKeyword = "";

        public SelectedGoodsSearcher(IEventAggregator ea, SelectGoodsViewModel selectGoodsVm)
        {
            _ea = ea;
            SelectGoodsVm = selectGoodsVm ?? throw new ArgumentNullException(nameof(selectGoodsVm));
        }

        public bool IsLastResultEmpty { get; set; }

        #region Start

        /// <summary>
        /// 尝试开始搜索：一般此方法有由视图层的文本框Change事件调用
        /// </summary>
        /// <param name="keyword"></param>
        public void TryStartSearch(string keyword)
        {
            // Example: typing "ab" and then "abc" 50 ms later clears the first timer, and "abc" is
            // searched about 100 ms after its change.
            lock (_lockObject)
            {
                //如果本次与上次商品关键字是同一个，直接跳过（输入文本未曾发生变化）
                if (keyword == _lastKeyword)
                    return;
                _lastKeyword = keyword;
                CreateTimer(keyword);
            }
        }

        #endregion

        public void Stop()
        {
            ClearTimer();
        }

        #region 创建新的timer

        /// <summary>
        /// ClearTimer takes the same lock again, which works because C# locks are reentrant on the
        /// same thread.
        /// </summary>
        private void CreateTimer(string keyword)
        {
            if (_timer != null)
            {
                ClearTimer();
            }
            _timer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(SearchDelay),
                Tag = keyword
            };
            _timer.Tick += _timer_Tick;
            _timer.Start();
            if (_logger.IsTraceEnabled)
            {
                _logger.Trace("创建新timer");
            }
        }

        #endregion

        #region Timer Tick

        private void _timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // DispatcherTimer repeats until stopped, so clearing it first makes each timer
                // fire only once.
                ClearTimer();

                if (sender is DispatcherTimer timer)
                {
                    var keyword = timer.Tag as string;
                    Search(keyword);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "实时查询商品发生错误");
            }
        }

        #endregion

        private void ClearTimer()
        {
            lock (_lockObject)
            {
                if (_timer != null)
                {
                    _timer.Stop();
                    _timer = null;
                    if (_logger.IsTraceEnabled)
                    {
                        _logger.Trace($"销毁timer");
                    }
                }
            }
        }

        private void Search(string keyword)
        {
            var analyzeType = CodeHelper.ResolveCodeType(keyword, BarcodeScaleManager.Instance.ScaleRules);
            // In scan-entry mode only codes resolved as products are searched; other code types
            // are just logged.
            if (analyzeType == EnumAnalyzeCodeType.Product//如果输入是券码、文本 则继续查询商品
                || SelectGoodsVm.EnumShowMode != EnumShowMode.ScanGoods )//输入模式不为扫码录入 则继续查询商品
            {
                if (keyword.IsNotNullAndEmpty())
                {
                    // There is no fuzzy fallback here, so IsLastResultEmpty reports whether the
                    // exact-first lookup found nothing. An empty keyword instead publishes a
                    // product refresh and leaves the flag unchanged.
                    var products = SelectGoodsVm.ShowProductsFirstPageExactFirst(keyword, out _, isConfirmMode: false, fuzzyOnExactNotFound: false);
                    IsLastResultEmpty = products.Count == 0;
                }
                else
                {
                    _ea.GetEvent<RefreshProductEvent>().Publish("实时搜索关键字为空");
                }
            }
            else
            {
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug($"不符合搜索条件，不用执行搜索。关键字：[{keyword}]，关键字内容类型：{analyzeType.GetDescription()}");
                }
            }
        }
    }
}
