/*
 * Applies a merchant network-access result to the most recent saved login record and to
 * Global.UserInfo. Results that are null or have accessStatus 0 are dropped before the try block,
 * so nothing runs for them, not even the token refresh in finally. Status 1 copies the terminal
 * and merchant fields, derives the session token into PosInfo.Token, stores it re-encrypted, and
 * saves the row. Any other status saves only when the merchant number or name differs from the
 * stored one. After the guards pass, the finally block refreshes loginToken and fcToken on
 * Global.UserInfo whether or not an update happened.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Data.DAL;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Model.Login;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using System;
using NLog;


namespace Cashier.Main.Assests
{
    /// <summary>
    /// 支付入网辅助
    /// </summary>
    public class AccessHelper
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private static readonly UserService _userService = new UserService();

        /// <summary>
        /// Writes the edited login row back by id, so the row from GetLastLoginHistory must be
        /// updated in place rather than replaced.
        /// </summary>
        private static readonly EntityBaseDAL<pos_user_login_data> _userLoginHistoryDal = new EntityBaseDAL<pos_user_login_data>();

        private AccessHelper()
        { }

        /// <summary>
        /// 更新入网登录信息
        /// </summary>
        public static void UpdateLogionInfo(MerchantAccessResultData merchantAccess)
        {
            if (merchantAccess == null)
                return;

            if (merchantAccess.accessStatus == 0)
                return;

            try
            {
                var userLoginData = _userService.GetLastLoginHistory();
                if (userLoginData != null)
                {
                    // user_data holds the user as JSON; a null result returns early, but the
                    // finally block still runs.
                    var userInfo = userLoginData.user_data.ToObject<UserInfo>();
                    if (userInfo == null)
                        return;

                    // The new status is persisted only if one of the branches below runs;
                    // otherwise this deserialized copy is discarded.
                    userInfo.accessStatus = merchantAccess.accessStatus;
                    if (merchantAccess.accessStatus == 1)
                    {
                        userInfo.terminalNo = merchantAccess.terminalNo;
                        userInfo.merchantNo = merchantAccess.merchantNo;
                        userInfo.accountName = merchantAccess.merchantName;
                        // PosInfo.PosToken and the terminal token from the access result give the
                        // plain session token kept in PosInfo.Token.
                        PosInfo.Token = new CommonMethods().AESDecrypt(PosInfo.PosToken, merchantAccess.terminalToken);
                        // The saved JSON keeps the token encrypted with the user's loginToken, not
                        // in plain form.
                        userInfo.terminalToken = new CommonMethods().AESEncrypt(userInfo.loginToken, PosInfo.Token);
                        userLoginData.user_data = userInfo.ToJson();
                        // Global.UserInfo is replaced before the database write, so if UpdateById
                        // throws, memory already holds the new merchant data while the row does
                        // not.
                        Global.UserInfo = userInfo;
                        _userLoginHistoryDal.UpdateById(userLoginData);

                        _logger.Info("入网成功，更新登录信息：商户号 " + userInfo.merchantNo + "，终端号 " + userInfo.terminalNo);
                    }
                    else if ((merchantAccess.merchantNo ?? string.Empty) != (userInfo.merchantNo ?? string.Empty)
                        || (merchantAccess.merchantName ?? string.Empty) != (userInfo.accountName ?? string.Empty))
                    {
                        userInfo.terminalNo = merchantAccess.terminalNo;
                        userInfo.merchantNo = merchantAccess.merchantNo;
                        userInfo.accountName = merchantAccess.merchantName;
                        userLoginData.user_data = userInfo.ToJson();
                        Global.UserInfo = userInfo;
                        _userLoginHistoryDal.UpdateById(userLoginData);

                        _logger.Info("入网预审成功，更新登录信息：商户号 " + userInfo.merchantNo + "，终端号 " + userInfo.terminalNo);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; the caller gets no signal that the update
                // failed.
                _logger.Error("入网更新参数出错", ex);
            }
            finally
            {
                // Runs after either branch, after the catch, and after the early return above, so
                // it always acts on whatever Global.UserInfo holds at that point.
                Global.UserInfo.loginToken = _userService.BussToken();
                Global.UserInfo.fcToken = _userService.FcToken();
            }
        }
    }
}
