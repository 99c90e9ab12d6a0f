/*
 * Masks the middle of an identifier string with four asterisks, and turns a terminal member query
 * response into a member detail. The detail gets its masked display identifier through
 * MemberDataHelper, which calls back into the masking routine. It also gets a point ratio and a
 * point cash value, both derived from the deduction settings.
 */
using System;
using System.Linq;
using System.Text;

namespace Member.Share.Helper
{
	public class CommonMemberHelper
	{
		/// <summary>
		/// 手机号中间替换***字符。
		/// </summary>
		/// <param name="mobile"></param>
		/// <returns></returns>
		public static string MobileReplace(string mobile)
		{
			if (string.IsNullOrEmpty(mobile))
			{
				return "";
			}
			// Input that already holds four asterisks is returned as is, so masking a value twice
			// leaves it unchanged.
			if (mobile.Contains("****"))
			{
				return mobile;
			}
			int length = mobile.Length;
			if (length <= 4)
			{
				// Input is non-empty here, so "1234" becomes "1**"; only the first character
				// survives.
				return $"{mobile[0]}**";
			}

			int keptLength = length - "****".Length;
			int leadingCount = 0;
			int trailingCount = 0;
			// An 11-character value keeps 3 leading and 4 trailing characters, so "13812345678"
			// becomes "138****5678".
			if (length == 11)
			{
				leadingCount = 3;
				trailingCount = 4;
			}
			else
			{
				// Other lengths split the characters not replaced, rounding up at the front,
				// capped at 3 front and 4 back. Length 6 gives "a****f", length 5 gives "a****",
				// and length 15 keeps 3 and 4.
				leadingCount = Math.Min((int)Math.Ceiling((double)keptLength * 1.0 / 2.0), 3);
				trailingCount = Math.Min(keptLength - leadingCount, 4);
			}

			var stringBuilder = new StringBuilder();
			if (leadingCount > 0)
			{
				stringBuilder.Insert(0, mobile.Substring(0, leadingCount));
			}

			stringBuilder.Append("****");
			if (trailingCount > 0)
			{
				stringBuilder.Append(mobile.Substring(length - trailingCount));
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// 会员数据转换为 MemberDetail
		/// </summary>
		/// <param name="member"></param>
		/// <returns></returns>
		public static Models.MemberDetail MapToMemberDetail(Models.Dto.RespTerminalQueryMember member)
		{
			var detail = new Models.MemberDetail
			{
				Id = member.Id,
				member_no = member.MemberNo,
				member_card_no = member.MemberCardNo,
				phone = member.Phone,
				member_status = member.MemberStatus,
				nick_name = member.NickName,
				sex = member.Sex,
				score = member.Score,
				level = member.Level,
				level_desc = member.LevelDesc,
				balance = member.Balance,
				birthday = member.Birthday,
				register_time = member.RegisterTime,
				update_time = member.UpdateTime,

				/*积分抵扣相关*/
				UseThreshold = member.UseThreshold,
				AmtValue = member.AmtValue,
				ScoreUseLimit = member.ScoreUseLimit,
				SuperposeLimit = member.SuperposeLimit,
				Threshold = member.Threshold,
				GiveScore = member.GiveScore,

				/*经验积分相关*/
				ExperienceSuperposeLimit = member.ExperienceSuperposeLimit,
				ExperienceThreshold = member.ExperienceThreshold,
				GiveExperience = member.GiveExperience,

				PhysicalCardNo = member.PhysicalCardNo,
			};

			// Runs after the object is built because the masking reads phone and member_no from
			// the detail; the nickname is not used.
			detail.MaskedUniqueNo = MemberDataHelper.MaskMemberIdentityAuto(detail, false);

			// 初始化积分比例与积分金额
			detail.PointRatio = detail.UseThreshold == 0
				? 0.00M
				: detail.AmtValue / detail.UseThreshold;
			// A zero UseThreshold yields 0 and avoids a decimal divide by zero. With UseThreshold
			// 100, AmtValue 1 and score 250, the ratio is 0.01 and the amount is 2.50.
			detail.PointAmt = detail.UseThreshold == 0
				? 0.00M
				: Math.Round((decimal)detail.score / (decimal)detail.UseThreshold * detail.AmtValue, 2, MidpointRounding.AwayFromZero);

			return detail;
		}
	}
}
