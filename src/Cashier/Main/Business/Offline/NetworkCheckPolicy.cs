/*
 * Runs one network-check session at a time. The session is held in curCheckResult. Start opens it
 * with a connectivity snapshot and starts a stopwatch. The Check_ methods ping host names taken
 * from fixed URL lists and fall back to HTTP HEAD requests when no ping succeeds, appending every
 * attempt to the session's CheckDetail. End adds a closing snapshot and the elapsed time, signals
 * _signEvent, returns the AdaptClone result and clears the session. Cancel marks the session so
 * probe loops stop at their next attempt, then blocks until End signals. Calls must go Start,
 * checks, End.
 */
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using HandyControl.Data;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;

namespace Cashier.Main.Business.Offline
{
    public class NetworkCheckPolicy
    {
        private NetworkCheckPolicy()
        {
        }

        /// <summary>
        /// Created eagerly; the private constructor leaves Instance as the only way to reach it.
        /// </summary>
        private static readonly NetworkCheckPolicy _instance = new NetworkCheckPolicy();
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// One client serves every HTTP probe; each request gets its own two-second cancellation
        /// source instead of a client-wide timeout.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        public static NetworkCheckPolicy Instance
        {
            get { return _instance; }
        }

        // 服务器通
        private static readonly List<string> bussUrls = new List<string>() { "http://www.baidu.com/", "http://www.qq.com/", "http://www.paygateway.example/" };

        // 收款账户对应服务器地址
        private static readonly List<string> payUrls = new List<string>() { UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "open"), ApplicationConfig.Pay };
        /// <summary>
        /// Null means no session is running. Start refuses to begin while this is set, and End sets
        /// it back to null.
        /// </summary>
        private NetworkCheckResult curCheckResult;

        /// <summary>
        /// Cancel waits on this event and End sets it. Because it auto-resets, each End releases
        /// one waiting Cancel.
        /// </summary>
        private readonly AutoResetEvent _signEvent = new AutoResetEvent(false);

        private Stopwatch checkStopwatch = new Stopwatch();
        public NetworkCheckResult Start(NetworkCheckResult checkResult)
        {
            // A null return tells the caller that another session is active; CheckOnce treats it
            // as a reason to skip the check.
            if (curCheckResult != null)
            {
                _logger.Info("开启网络检测失败");
                return null;
            }
            checkStopwatch.Restart();
            // Clears a signal left by an earlier End that no Cancel consumed, so the next Cancel
            // really waits for this session's End.
            _signEvent.Reset();
            curCheckResult = checkResult;
            // The opening snapshot; End appends a second one, so a finished report holds a before
            // and after pair.
            curCheckResult.SysComNetworkRecord = new List<NetWorkStatusCom>()
            {
                new NetWorkStatusCom()
                {
                    IsConnected=NetworkMonitorManger.Instance.IsConnected,
                    IsConnectedToInternet=NetworkMonitorManger.Instance.IsConnectedToInternet,
                    NetworkDesc=NetworkMonitorManger.Instance.GetConnectivity().ToString(),
                    Time=DateTime.Now.ToString( "yyyyMMddHHmmssfff")
                }
            };
            curCheckResult.BeginTime = DateTime.Now.ToString( "yyyyMMddHHmmssfff");
            return curCheckResult;
        }

        /// <returns>取消成功的报告，取消失败时返回null</returns>
        public NetworkCheckResult Cancel()
        {
            // Works on a local copy because End can set the field to null on another thread while
            // this runs.
            var cur = curCheckResult;
            if (cur == null)
            {
                return null;
            }
            cur.IsCancel = true;

            _logger.Info("取消网络检测");
            // Blocks until End runs. Setting IsCancel first makes the Ping and CheckByHttp loops
            // return early, so End is reached sooner.
            _signEvent.WaitOne();//等到最后一个网络环境记录
            NetworkCheckResult r = cur.AdaptClone();
            _logger.Info("取消网络检测成功");
            return r;
        }
        public NetworkCheckResult End()
        {
            // Precondition: Start returned a non-null session, since result and curCheckResult are
            // dereferenced below.
            checkStopwatch.Stop();

            var result = curCheckResult;

            (result.SysComNetworkRecord ??= []).Add(new NetWorkStatusCom()
            {
                IsConnected = NetworkMonitorManger.Instance.IsConnected,
                IsConnectedToInternet = NetworkMonitorManger.Instance.IsConnectedToInternet,
                NetworkDesc = NetworkMonitorManger.Instance.GetConnectivity().ToString(),
                Time = DateTime.Now.ToString("yyyyMMddHHmmssfff")
            });
            // Covers the whole session, from Restart in Start to here.
            curCheckResult.TotalMs = checkStopwatch.ElapsedMilliseconds;
            // Signalled before the report is logged and the field cleared, so a waiting Cancel can
            // clone the finished result.
            _signEvent.Set();
            if (!curCheckResult.IsCancel)
            {
                _logger.Info($"网络检测报告:{curCheckResult.ToIgnoreJsn()}");
            }

            var report = curCheckResult.AdaptClone();
            // Clearing the field lets the next Start be accepted.
            curCheckResult = null;
            return report;
        }



        /// <summary>
        /// 检测登陆地址
        /// </summary>
        public bool Check_BussnessServerConnect(ref NetworkCheckResult checkResult)
        {
            // Pings need host names. A URL that is empty or fails to parse yields "" and is
            // dropped at the next step.
            var lstTemp = new List<string>();
            bussUrls.ForEach(x => lstTemp.Add(GetDomain(x)));

            lstTemp.RemoveAll(x => string.IsNullOrEmpty(x));

            checkResult.UserCheckResult ??= new UserNetworkCheckInfo();

            // Each host is pinged 10 times, and all attempts finish before Any checks them. With
            // three hosts and the two-second timeout, this step can take about a minute in the
            // worst case. Outside an active session Ping returns an empty list, so this is false.
            if (Ping(lstTemp.ToList(), 10).Any(x => x.IsSucess))
            {
                checkResult.UserCheckResult.IsNetConnected = true;
                return true;
            }

            // The HTTP fallback uses the full URLs rather than the host names, and one successful
            // HEAD out of all attempts is enough.
            if (CheckByHttp(bussUrls.ToList(), 10).Any(x => x.IsSucess))
            {
                checkResult.UserCheckResult.IsNetConnected = true;
            }
            else
            {
                checkResult.UserCheckResult.IsNetConnected = false;
            }
            // Returns the flag just written, so the return value and UserCheckResult always agree.
            return checkResult.UserCheckResult.IsNetConnected;
        }

        /// <summary>
        /// 检测收款服务器地址
        /// </summary>
        public bool Check_PayServerConnect(ref NetworkCheckResult checkResult)
        {
            if (checkResult == null)
            {
                return false;
            }
            var lstTemp = new List<string>();
            payUrls.ForEach(x => lstTemp.Add(GetDomain(x)));

            lstTemp.RemoveAll(x => string.IsNullOrEmpty(x));

            checkResult.UserCheckResult ??= new UserNetworkCheckInfo();

            // Same ping-then-HTTP order and 10 attempts per address as the business check, but the
            // result goes to IsPayConnected.
            if (Ping(lstTemp.ToList(), 10).Any(x => x.IsSucess))
            {
                checkResult.UserCheckResult.IsPayConnected = true;
                return true;
            }

            if (CheckByHttp(payUrls.ToList(), 10).Any(x => x.IsSucess))
            {
                checkResult.UserCheckResult.IsPayConnected = true;
            }
            else
            {
                checkResult.UserCheckResult.IsPayConnected = false;
            }
            return checkResult.UserCheckResult.IsPayConnected;
        }

        /// <summary>
        /// Returns one NetworkCheckInfo per attempt: host by host, count attempts each, with no
        /// stop after a success. A cancel returns the attempts made so far without adding them to
        /// CheckDetail.
        /// </summary>
        private List<NetworkCheckInfo> Ping(List<string> lst, int count)
        {
            List<NetworkCheckInfo> rs = [];
            if (lst.IsNullOrEmpty() || curCheckResult == null || curCheckResult.IsCancel)
            {
                return rs;
            }

            curCheckResult.CheckDetail ??= [];
            using (Ping pingSender = new Ping())
            {
                // One stopwatch is restarted for each attempt so TotalMs measures only that ping.
                Stopwatch st = new Stopwatch();
                for (var i = 0; i < lst.Count; ++i)
                {
                    for (var j = 0; j < count; j++)
                    {
                        // 是否取消
                        if (curCheckResult.IsCancel)
                        {
                            return rs;
                        }
                        bool res = false;
                        NetworkCheckInfo networkCheck = new NetworkCheckInfo()
                        {
                            CheckType = NetWorkCheckType.Ping,
                            Domain = lst[i],
                            StartTime = DateTime.Now.ToString("HHmmssfff"),
                        };
                        try
                        {
                            st.Restart();
                            // Waits at most 2000 ms for a reply.
                            var pingReply = pingSender.Send(lst[i], 2000);
                            if (pingReply.Status == IPStatus.Success)
                            {
                                res = true;
                            }
                            else
                            {
                                res = false;
                                // A non-success reply records its IPStatus name as the message.
                                networkCheck.Message = pingReply.Status.ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            res = false;
                            // Exceptions, such as an unresolvable host, are recorded as failed
                            // attempts instead of ending the loop.
                            networkCheck.Message = ex.Message;
                        }
                        finally
                        {
                            st.Stop();
                            // Times are kept as HHmmssfff, time of day only, unlike the session's
                            // full timestamps.
                            networkCheck.EndTime = DateTime.Now.ToString("HHmmssfff");
                            networkCheck.TotalMs = (int)st.ElapsedMilliseconds;
                            networkCheck.IsSucess = res;
                            rs.Add(networkCheck);
                        }
                    }
                }
            }


            curCheckResult.CheckDetail.AddRange(rs);
            return rs;
        }

        /// <summary>
        /// Mirrors Ping for HTTP. Each URL gets count HEAD requests, every attempt is recorded, and
        /// a cancel returns early without touching CheckDetail.
        /// </summary>
        private List<NetworkCheckInfo> CheckByHttp(List<string> lst, int count)
        {
            List<NetworkCheckInfo> rs = [];
            if (lst.IsNullOrEmpty() || curCheckResult == null || curCheckResult.IsCancel)
            {
                return rs;
            }

            curCheckResult.CheckDetail ??= [];
            Stopwatch st = new Stopwatch();
            for (var i = 0; i < lst.Count; ++i)
            {
                for (var j = 0; j < count; j++)
                {
                    bool res = false;
                    // 是否取消
                    if (curCheckResult.IsCancel)
                    {
                        return rs;
                    }
                    NetworkCheckInfo networkCheck = new NetworkCheckInfo()
                    {
                        CheckType = NetWorkCheckType.Http,
                        Domain = lst[i],
                        StartTime = DateTime.Now.ToString("HHmmssfff"),
                    };
                    try
                    {
                        st.Restart();
                        // The source cancels itself after 2000 ms. SendAsync then throws, and the
                        // catch below records it as a failure.
                        using var linkedCts = new CancellationTokenSource(2000);
                        var request = new HttpRequestMessage(HttpMethod.Head, lst[i]);
                        // Waits synchronously, so the caller's thread is held for the whole
                        // request; CheckOnce runs this on a background task.
                        var response = _httpClient.SendAsync(request, linkedCts.Token)
                                      .ConfigureAwait(false)
                                      .GetAwaiter()
                                      .GetResult();
                        // Only a 2xx status counts as reachable; any other status name is stored
                        // as the message.
                        if (response.IsSuccessStatusCode)
                        {
                            res = true;
                        }
                        else
                        {
                            networkCheck.Message = response.StatusCode.ToString();
                        }

                    }
                    catch (Exception ex)
                    {
                        res = false;
                        networkCheck.Message = ex.Message;
                    }
                    finally
                    {
                        st.Stop();
                        networkCheck.EndTime = DateTime.Now.ToString("HHmmssfff");
                        networkCheck.TotalMs = (int)st.ElapsedMilliseconds;
                        networkCheck.IsSucess = res;
                        rs.Add(networkCheck);
                    }
                }
            }

            curCheckResult.CheckDetail.AddRange(rs);
            return rs;
        }


        private string GetDomain(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return "";
            }
            try
            {
                var uri = new Uri(url);
                return uri.Host;
            }
            catch
            {

            }
            return "";
        }





    }
}
