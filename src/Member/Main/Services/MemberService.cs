/*
 * Client for the member back end, used by the POS. Most operations build a URL from a configured
 * base address plus a fixed path, turn the request object into a JSON body and headers through
 * RequestBuilder, and post it through the base SendPostRequestAsync. Replies come back as
 * BaseResponsesModel<string>, whose Data is still a JSON string that callers deserialize
 * themselves. A null reply means the call threw and the base already logged it. Member, balance,
 * management and statistics calls go to ApplicationConfig.Member, while physical-card and SMS
 * calls go to ApplicationConfig.CoreAddress. GetQuerySmsCount wraps QuerySmsCount and turns its
 * reply into a count and colour ready for display.
 */
#pragma warning disable CS8600 // 将 null 字面量或可能为 null 的值转换为非 null 类型。
#pragma warning disable CS8604 // 引用类型参数可能为 null。
#pragma warning disable CS8625 // 无法将 null 字面量转换为非 null 的引用类型。
using System.Net.Http;
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Helper;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Infrastructure.Interfaces;
using Member.Main.Models;
using Member.Main.Properties;
using Member.Main.Services.Base;
using Member.Share.Servers;
using Prism.Ioc;
using Prism.Regions;
using Newtonsoft.Json;
using Member.Share.Models;
using Member.Share.Models.Dto;
using System.Windows.Media;

namespace Member.Main.Services
{
    /// <summary>
    /// Implements IMemberService. Apart from navigation, each member is a stateless request
    /// wrapper, so calls can be made in any order.
    /// </summary>
    public class MemberService : MemberBaseService, IMemberService
    {
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// Used only by RequestMemberPointsDeductionView to move a region to the points-deduction
        /// view.
        /// </summary>
        private readonly INavRegionManager _navRegionManager;

        /// <summary>
        /// The logger is passed to the base class, where it records failed requests and, through
        /// the public _logger field, the warnings in MemberPay.
        /// </summary>
        public MemberService(IRegionManager regionManager, INavRegionManager navRegionManager, ILsLogger logger) : base(logger)
        {
            _regionManager = regionManager;
            _navRegionManager = navRegionManager;
        }
        #region 会员相关

        /// <summary>
        /// Posts the create request to the terminal registerMember path. The new member's data is
        /// returned unparsed in Data.
        /// </summary>
        public async Task<BaseResponsesModel<string>> RegisterMember(ReqMemberCreate req, bool isShowLoading = false)
        {

            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/terminal/registerMember");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }

        /// <summary>
        /// Wraps just the keyword in a ReqPosQueryMember, so callers pass plain text. A null or
        /// empty keyword is sent as it is, because nothing here checks it.
        /// </summary>
        public async Task<BaseResponsesModel<string>> QueryMemberList(string keyword, bool isShowLoading = false)
        {
            var req = new ReqPosQueryMember();
            req.KeyWord = keyword;

            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/query");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }

        /// <summary>
        /// Unlike QueryMemberList, takes a ready-made ReqTerminalQueryMember and posts it to the
        /// terminal querymember path.
        /// </summary>
        public async Task<BaseResponsesModel<string>> QueryMember(ReqTerminalQueryMember req, bool isShowLoading = false)
        {
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/terminal/querymember");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        #endregion


        #region 会员支付（余额支付）

        /// <summary>
        /// 会员支付
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> MemberBalancePay(ReqBalancePay req, bool isShowLoading = false)
        {
            // Same endpoint as the obsolete MemberPay, but the raw response is handed back for the
            // caller to check Success and parse Data.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/balance/pay");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        #endregion

        #region 会员退款（余额退款）
        public async Task<BaseResponsesModel<string>> Refund(ReqBalanceRefund req, bool isShowLoading = false)
        {
            // Balance refunds use the sibling /balance/refund path. Whatever ReqBalanceRefund
            // carries goes through RequestBuilder unchanged.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/balance/refund");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        #endregion

        #region 会员管理
        /// <summary>
        /// 统计
        /// </summary>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> MemberStatistical(bool isShowLoading = false)
        {
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/manage/memberStatistical");
            // This endpoint takes no parameters, so BuildRequest gets null. GetLevel,
            // GetMemberRuleRecharge and QuerySmsCount do the same.
            var (requestJson, headers) = RequestBuilder.BuildRequest(null);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 获取会员列表
        /// </summary>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> GetMemberManageList(MemberManageReq req, bool isShowLoading = false)
        {
            // One of several /pos/member/manage paths, along with detail, summary, stop, enable
            // and edit.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/manage/get/list");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 会员详情
        /// </summary>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> GetMemberManageDetail(ReqMemberInfo req, bool isShowLoading = false)
        {
            // Detail, summary, stop and enable all take the same ReqMemberInfo, so one request
            // object built for a member can be reused across them.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/manage/detail");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 获取会员等级数量
        /// </summary>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> GetLevel(bool isShowLoading = false)
        {
            // Lives under /pos/member/trade rather than /manage, and sends no request object.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/trade/get/level/nums");
            var (requestJson, headers) = RequestBuilder.BuildRequest(null);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 会员详情统计
        /// </summary>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> GetMemberManageSummary(ReqMemberInfo req, bool isShowLoading = false)
        {
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/manage/summary");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 会员管理冻结
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> StopMember(ReqMemberInfo req, bool isShowLoading = false)
        {
            // Freezing and unfreezing (EnableMember) are separate endpoints with the same request
            // type. Only the path differs.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/manage/stop");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 会员管理解冻
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> EnableMember(ReqMemberInfo req, bool isShowLoading = false)
        {
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/manage/enable");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 人工充值(扣款)
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> MemberBalanceManualPay(ReqRechargeManual req, bool isShowLoading = false)
        {
            // Shares ReqRechargeManual with MemberBalanceManualRecharge. The two differ only in
            // the path, pay/manual against recharge/manual.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/balance/pay/manual");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 人工充值
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> MemberBalanceManualRecharge(ReqRechargeManual req, bool isShowLoading = false)
        {
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/balance/recharge/manual");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 会员账户编辑
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> MemberManageEdit(ReqEditMember req, bool isShowLoading = false)
        {
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/manage/edit");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 获取会员充值规则
        /// </summary>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> GetMemberRuleRecharge(bool isShowLoading = false)
        {
            // Recharge rules take no parameters, so BuildRequest gets null.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/rule/recharge");
            var (requestJson, headers) = RequestBuilder.BuildRequest(null);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 充值条码支付
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> MemberBalanceRechargeBarcodePay(ReqRechargeBarcodePay req, bool isShowLoading = false)
        {
            // Barcode-paid recharge. Its status can be checked afterwards through QueryRecharge,
            // which uses the sibling queryRecharge path.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/balance/recharge/barcodePay");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 查询充值状态
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> QueryRecharge(ReqQueryRecharge req, bool isShowLoading = false)
        {
            // Status lookup for a recharge. The meaning of the reply is left to the caller, which
            // parses Data.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/balance/recharge/queryRecharge");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 充值现金支付
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> MemberBalanceRechargeCashPay(ReqRechargeCashPay req, bool isShowLoading = false)
        {
            // Cash-paid recharge, posted to the cashPay path beside barcodePay.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/balance/recharge/cashPay");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        #endregion

        #region 统计
        /// <summary>
        /// 会员储值交易列表
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> GetMemberRechargeTradeList(ReqRechargeTradeList req, bool isShowLoading = false)
        {
            // The statistics calls below differ only in path and request type. Stored-value trades
            // come from /trade/rechargeTradeList.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/trade/rechargeTradeList");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 会员余额交易列表
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> GetMemberBalanceTradeList(ReqBalanceTradeList req, bool isShowLoading = false)
        {
            // Balance movements come from /trade/balanceTradeList.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/trade/balanceTradeList");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 会员积分明细
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> GetMemberScoreList(ReqScoreList req, bool isShowLoading = false)
        {
            // Points history comes from /trade/scoreList.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/trade/scoreList");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 会员储值统计
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> GetMemberStatisticsRecharge(ReqRechargeStatistics req, bool isShowLoading = false)
        {
            // Stored-value totals come from /statistics/recharge rather than /trade.
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/statistics/recharge");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        #endregion
        /// <summary>
        /// Posts to the same balance/pay path as MemberBalancePay, but unpacks the reply into a
        /// (success, message, model) tuple.
        /// </summary>
        [Obsolete("废弃")]
        public async Task<Tuple<bool, string, RespBalancePay>> MemberPay(ReqBalancePay req, bool isShowLoading = false)
        {
            var url = UrlHelper.CreateUrl(ApplicationConfig.Member, $"/pos/member/balance/pay");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            var response = await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
            // A null response means the base caught and logged an exception. The tuple is then
            // (false, null, null), because response?.Message is null here.
            if (response == null)
            {
                return new Tuple<bool, string, RespBalancePay>(false, response?.Message, null);
            }
            else if (!response.Success || response.Data == null)
            {
                // Reached when the server answered with Success false or with no Data. The server
                // message is logged and returned as (false, message, null).
                _logger.Warn("[会员]会员支付失败！" + response?.Message);
                return new Tuple<bool, string, RespBalancePay>(false, response?.Message, null);
            }
            // Only a successful reply with Data gets here. Data is parsed into RespBalancePay and
            // returned with an empty message.
            var model = JsonConvert.DeserializeObject<RespBalancePay>(response.Data);
            return new Tuple<bool, string, RespBalancePay>(true, "", model);
        }
        /// <summary>
        /// 请求会员优惠页面
        /// </summary>
        /// <param name="regionName"></param>
        /// <param name="parameter"></param>
        public void RequestMemberPointsDeductionView(string regionName, object parameter = null)
        {
            // Always navigates to the MemberPointsDeductionView view in the given region and
            // leaves the other route arguments empty. The parameter is cast to
            // NavigationParameters: the default null passes through as null, while an object of
            // any other type throws InvalidCastException.
            _navRegionManager.NavProductRegion(regionName, "", "MemberPointsDeductionView", "", "", (NavigationParameters)parameter);
        }


        #region 实体卡
        /// <summary>
        /// 会员实体卡发行
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> MemberPhysicalCardIssue(ReqPhysicalCardIssue req, bool isShowLoading = false)
        {
            // Physical-card calls go to CoreAddress under /open rather than to the member service
            // address.
            var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, $"/open/physicalCard/issue");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }

        /// <summary>
        /// 补卡
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> MemberPhysicalCardReplace(ReqPhysicalCardReplace req, bool isShowLoading = false)
        {
            // Card replacement uses the same pattern with its own request type.
            var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, $"/open/physicalCard/replace");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        /// <summary>
        /// 挂失，解绑实体卡
        /// </summary>
        /// <param name="req"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> MemberPhysicalCardUnBindOrLoss(ReqPhysicalCardUnBindOrLoss req, bool isShowLoading = false)
        {
            // Reporting a card lost and unbinding a card share one endpoint and one request type.
            var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, $"/open/physicalCard/unBindOrLoss");
            var (requestJson, headers) = RequestBuilder.BuildRequest(req);
            return await SendPostRequestAsync<BaseResponsesModel<string>>(url, requestJson, headers, isShowLoading);
        }
        #endregion
        #region 短信
        /// <summary>
        /// 查询剩余短信数量
        /// </summary>
        /// <returns></returns>
        public async Task<BaseResponsesModel<string>> QuerySmsCount()
        {
            var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, $"/open/function/querySmsCount");
            // Takes no parameters, so BuildRequest gets null.
            var (requestJson, headers) = RequestBuilder.BuildRequest(null);
            // Calls MiveDorHttpClient.SendAsync directly instead of going through
            // SendPostRequestAsync, so there is no try/catch here. Exceptions reach the caller,
            // and GetQuerySmsCount catches them.
            var strResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestJson, headers);
            return strResult.GetObject<BaseResponsesModel<string>>();
        }
        #endregion

        /// <summary>
        /// Always returns an SmsCountInfo. It starts with count 0 and grey, then fills in the
        /// values from the server reply. For example, a count of 20 shows red (#F33B04), while 21
        /// shows grey (#666666).
        /// </summary>
        public async Task<SmsCountInfo> GetQuerySmsCount()
        {
            var info = new SmsCountInfo();
            // These defaults are what the caller gets when an exception is caught or the parsed
            // reply is null: count 0, grey, no ProductSpuCode and BuyFlag 0.
            info.SmsCount = 0;
            info.SmsNumForeground = new SolidColorBrush((System.Windows.Media.Color)(ColorConverter.ConvertFromString("#666666")));
            try
            {
                var querySmsCountModel = await QuerySmsCount();

                // A parsed count is used only when the call succeeded and Data is non-empty. Every
                // other non-throwing reply goes to the red fallback below.
                if (querySmsCountModel != null && querySmsCountModel.Success && !string.IsNullOrEmpty(querySmsCountModel.Data))
                {
                    var querySmsCountResp = JsonConvert.DeserializeObject<QuerySmsCountResp>(querySmsCountModel.Data);

                    if (querySmsCountResp != null)
                    {
                        // The count is taken from the reply field count as it stands, so a zero or
                        // negative value is kept and also falls into the red branch.
                        info.SmsCount = querySmsCountResp.count;

                        // The threshold is inclusive, so a count of 20 or fewer is shown in red.
                        if (info.SmsCount <= 20)
                        {
                            info.SmsNumForeground = new SolidColorBrush((System.Windows.Media.Color)(ColorConverter.ConvertFromString("#F33B04")));
                        }
                        else
                        {
                            info.SmsNumForeground = new SolidColorBrush((System.Windows.Media.Color)(ColorConverter.ConvertFromString("#666666")));
                        }

                        // ProductSpuCode and BuyFlag are copied only on this path. The fallback
                        // branch leaves ProductSpuCode null.
                        info.ProductSpuCode = querySmsCountResp.productSpuCode;
                        info.BuyFlag = querySmsCountResp.buyFlag;
                    }
                }
                else
                {
                    // A null reply, Success false or empty Data is shown as red with count 0,
                    // unlike an exception, which keeps the grey default.
                    info.SmsNumForeground = new SolidColorBrush((System.Windows.Media.Color)(ColorConverter.ConvertFromString("#F33B04")));
                    info.SmsCount = 0;
                    info.BuyFlag = 0;
                }
            }
            catch (Exception)
            {

            }

            // Whichever branch ran, including an exception caught above, the info built up to that
            // point is returned.
            return info;
        }
    }
}
