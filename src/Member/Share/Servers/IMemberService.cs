using Member.Share.Models;
using Member.Share.Models.Dto;
using System;
using System.Threading.Tasks;

namespace Member.Share.Servers
{
	/// <summary>
	/// Most calls return the payload as a string inside BaseResponsesModel, so callers must parse
	/// it into the matching Resp model. MemberPay instead returns a bool, a string and a parsed
	/// RespBalancePay. isShowLoading defaults to false. RequestMemberPointsDeductionView is the
	/// only synchronous member, and QuerySmsCount takes no arguments.
	/// </summary>
	public interface IMemberService
	{
		/// <summary>
		/// 01.xxx 带着脱敏请求，会员余额支付，在IMemberApiService的请求上隔一层方法
		/// </summary>
		/// <param name="req"></param>
		/// <param name="isShowLoading"></param>
		/// <returns></returns>
		Task<BaseResponsesModel<string>> MemberBalancePay(ReqBalancePay req, bool isShowLoading = false);

		/// <summary>
		/// 02.xxx 会员余额支付,直接返回元组数据
		/// </summary>
		/// <param name="reqBalancePay"></param>
		/// <param name="isShowLoading"></param>
		/// <returns></returns>
		Task<Tuple<bool, string, Models.Dto.RespBalancePay>> MemberPay(ReqBalancePay reqBalancePay, bool isShowLoading = false);
		
		/// <summary>
		/// 96.xxx 退款
		/// </summary>
		/// <param name="req"></param>
		/// <param name="isShowLoading"></param>
		/// <returns></returns>
		Task<BaseResponsesModel<string>> Refund(ReqBalanceRefund req, bool isShowLoading = false);
		
		/// <summary>
		/// 93.xxx
		/// </summary>
		/// <param name="req"></param>
		/// <param name="isShowLoading"></param>
		/// <returns></returns>
		Task<BaseResponsesModel<string>> QueryMember(ReqTerminalQueryMember req, bool isShowLoading = false);

		/// <summary>
		/// 140.xxx 会员充值统计报表（RestfulFul）
		/// </summary>
		/// <param name="req"></param>
		/// <param name="isShowLoading"></param>
		/// <returns></returns>
		Task<BaseResponsesModel<string>> GetMemberStatisticsRecharge(ReqRechargeStatistics req, bool isShowLoading = false);

		/// <summary>
		/// 145.xxx 请求会员积分抵扣界面
		/// </summary>
		/// <param name="regionName">会员中央区所在区域，通常使用会员资料界面的卡片</param>
		/// <param name="parameter">传递给卡片(会员积分消费界面)使用的会员对象</param>
		void RequestMemberPointsDeductionView(string regionName, object parameter = null);

		/// <summary>
		/// 147.xxx 获取已发送短信条数(RestfulFul)
		/// </summary>
		/// <returns></returns>
		Task<BaseResponsesModel<string>> QuerySmsCount();
	}
}
