/*
 * Holds the one member attached to the cashier session and keeps it in step with the member
 * service. Initialize must run before Instance is read; SetMember looks a member up and stores it,
 * RefresMemberAsync re-queries it by phone, and LogOutMember drops it. Both queries share a
 * single-permit static semaphore and a last-success timestamp, so a refresh is skipped while a
 * query runs or within 0.5 s of a success. GetScore and GetScoreAmt convert between points and an
 * amount through a points ratio.
 */
using Member.Share.Helper;
using Member.Share.Models;
using Member.Share.Models.Dto;
using Member.Share.Servers;
using NLog;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Member.Share
{
    public class MemberManager
    {
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set only by Initialize; a second Initialize call is ignored and the first service stays
        /// in use.
        /// </summary>
        private static MemberManager _instance;
        private readonly IMemberService _memberService;

        /// <summary>
        /// Null when no member is attached; LogOutMember and an empty or unsuccessful query reply
        /// reset it to null.
        /// </summary>
        private MemberDetail CurrentMember = null;

        public bool IsUseMemberRight { get; set; } = true;

        // 定义请求锁，确保一次只有一个请求能执行
        private static readonly SemaphoreSlim _refreshSemaphore = new SemaphoreSlim(1, 1);

        // 记录上次刷新时间
        private DateTime _lastRefreshTime = DateTime.MinValue;

        // 最小刷新间隔（防止频繁重复操作）
        private static readonly TimeSpan _minRefreshInterval = TimeSpan.FromSeconds(0.5);

        // 构造函数注入 MemberService
        private MemberManager(IMemberService memberService)
        {
            _memberService = memberService;
        }

        // 初始化方法，确保单例实例只创建一次
        public static void Initialize(IMemberService memberService)
        {
            if (_instance == null)
            {
                _instance = new MemberManager(memberService);
            }
        }

        // 获取单例实例
        public static MemberManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    throw new InvalidOperationException("MemberManager 尚未初始化，请先调用 Initialize 方法");
                }
                return _instance;
            }
        }

        public MemberDetail GetMember()
        {
            return CurrentMember;
        }

        // 客户信息-清除
        public void LogOutMember()
        {
            _logger.Info($"会员登出：{CurrentMember?.member_card_no}");
            CurrentMember = null;

            IsUseMemberRight = false;
        }

        // 刷新
        public async Task RefresMemberAsync()
        {
            if (CurrentMember == null)
            {
                return;
            }

            //刷新限制
            if (DateTime.Now - _lastRefreshTime < _minRefreshInterval)
            {
                // The timestamp is that of the last successful query: a call 0.2 s after it has
                // 0.2 < 0.5, so it is dropped.
                _logger.Debug("刷新频率过高，忽略本次请求");
                return;
            }

            // 尝试获取锁，如果已有请求在运行则直接返回
            if (!await _refreshSemaphore.WaitAsync(0))
            {
                // WaitAsync(0) does not wait; it returns false at once while SetMember or another
                // refresh holds the permit.
                _logger.Debug("已有刷新任务正在进行中，忽略本次请求");
                return;
            }

            // Returns above this point hold no permit, while returns below pass through finally,
            // which releases it. The window is rechecked because another query may finish and
            // stamp the time before the permit is taken.
            try
            {
                // 再次检查时间窗口
                if (DateTime.Now - _lastRefreshTime < _minRefreshInterval)
                    return;

                _logger.Info($"开始刷新会员：{CurrentMember?.member_card_no}");

                // Snapshot compared after the await, because LogOutMember does not take the permit
                // and may clear or replace CurrentMember meanwhile.
                var member = CurrentMember;
                var req = new ReqTerminalQueryMember();
                req.UserId = CurrentMember.phone;
                req.UserIdType = "PHONE";

                var postData = await _memberService.QueryMember(req, true);
                // A changed reference means the reply belongs to a member no longer attached, so
                // it is discarded without touching state.
                if (!ReferenceEquals(CurrentMember, member))
                {
                    return;
                }
                // A missing, unsuccessful or empty reply detaches the member rather than keeping
                // stale data.
                if (postData == null || postData.Success == false || postData.Data == null)
                {
                    _logger.Warn($"查询会员失败：{postData?.Message}");
                    CurrentMember = null;
                    IsUseMemberRight = false;
                    return;
                }
                var resp = Newtonsoft.Json.JsonConvert.DeserializeObject<RespTerminalQueryMember>(postData.Data);
                CurrentMember = CommonMemberHelper.MapToMemberDetail(resp);

                // Stamped only on success; an exception leaves CurrentMember unchanged and lets
                // the next call retry at once.
                _lastRefreshTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "刷新会员异常");
            }
            finally
            {
                // 释放锁
                _refreshSemaphore.Release();
            }
        }

        //补录-客户信息
        public async Task<bool> SetMember(string keyValue, string UserIdType = "AUTO")
        {
            // An empty key returns false before the permit is taken, leaving the current member
            // untouched.
            if (string.IsNullOrEmpty(keyValue))
            {
                return false;
            }

            // Unlike refresh, this waits for the permit, so it queues behind a running refresh
            // instead of being skipped.
            await _refreshSemaphore.WaitAsync();

            try
            {
                _logger.Info($"设置会员：{keyValue}");

                var req = new Share.Models.Dto.ReqTerminalQueryMember();
                req.UserId = keyValue;
                // Keys beginning with "LC" are sent as DYNAMICCODE whatever UserIdType was passed.
                if (keyValue.StartsWith("LC"))
                {
                    req.UserIdType = "DYNAMICCODE";
                }
                else
                {
                    req.UserIdType = UserIdType;  //AUTO
                }

                var postData = await _memberService.QueryMember(req, true);
                if (postData == null || postData.Success == false || postData.Data == null)
                {
                    _logger.Warn($"查询会员信息异常：{postData?.Message}");

                    if (!string.IsNullOrEmpty(postData?.Message))
                    {
                        Cashier.Common.Toast.Toast.Show($"{postData?.Message}");
                    }

                    CurrentMember = null;
                    IsUseMemberRight = false;
                    return false;
                }
                var resp = Newtonsoft.Json.JsonConvert.DeserializeObject<RespTerminalQueryMember>(postData.Data);
                var data = CommonMemberHelper.MapToMemberDetail(resp);
                // A disabled member returns false but leaves the previously attached member and
                // IsUseMemberRight as they were.
                if (data.member_status == Enums.MemberStatus.Disabled.ToInt())
                {
                    Cashier.Common.Toast.Toast.Show(Shared.Language.Helper.LocalizationHelper.GetString("Member_Login_ErrorMsg"));
                    return false;
                }

                CurrentMember = data;
                IsUseMemberRight = true;
                // Stamping here turns a RefresMemberAsync within 0.5 s of a successful SetMember
                // into a no-op.
                _lastRefreshTime = DateTime.Now;

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "设置会员异常");
                return false;
            }
            finally
            {
                _refreshSemaphore.Release();
            }
        }

        public int GetScore(decimal scoreAmt, decimal pointRatio)
        {
            if (pointRatio <= 0)
            { return 0; }

            // The amount is divided by the ratio, e.g. 10 / 0.5 = 20, before ToInt converts it.
            return (scoreAmt / pointRatio).ToInt();
        }

        public decimal GetScoreAmt(int score, decimal pointRatio)
        {
            if (pointRatio <= 0)
            { return 0; }

            // Inverse of GetScore: 20 points at ratio 0.5 give 20 * 0.5 = 10.
            return score * pointRatio;
        }
    }
}
