/*
 * Keeps the current merchant's vice-screen ads in the local database in step with a remote
 * advertising service, and caches their media. GetAdvertisementsAsync and
 * UploadAdvertisementsAsync each post a signed JSON request, retry on an empty reply, and turn a
 * successful reply's ad items into PosViceScreenAd rows. They hand those rows to
 * ProcessViceAdvertisingList, which merges or replaces the stored rows according to the reply's
 * add status and then calls DownloadAdvertisements. The static _dal and the merchant number,
 * terminal number and login token in Global.UserInfo are shared by every method and are read fresh
 * on each call.
 */
using System;
using Cashier.Common.Model;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cashier.Data.DAL;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Model.DbEntity;
using Cashier.Model.ViceAdvertisingResponse;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Util;
using Cashier.Service;
using Cashier.Common;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Newtonsoft.Json;
using HttpMethod = System.Net.Http.HttpMethod;
using NLog;
using Cashier.Model.Order;

namespace Cashier.Service.Sys.Setting
{
    /// <summary>
    /// SaveAdvertisingData is the only method here that writes a single row; every other write
    /// deletes and reinserts the merchant's whole ad set.
    /// </summary>
    public class ViceScreenService : BaseService
    {

        /// <summary>
        /// Used only for the retry, give-up and parse-failure messages of the two network methods.
        /// </summary>
        private static readonly Logger s_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 用于与数据库进行交互的数据访问对象。
        /// </summary>
        private static readonly EntityBaseDAL<PosViceScreenAd> _dal = new EntityBaseDAL<PosViceScreenAd>();

        /// <summary>
        /// 从本地数据库获取广告列表
        /// </summary>
        /// <returns>本地广告列表</returns>
        public List<PosViceScreenAd> GetViceAdvertisingLocal()
        {
            // A failure is passed to ExceptionHandler and an empty list is returned, so callers
            // cannot tell a read error from a merchant that has no ads.
            try
            {
                List<PosViceScreenAd> resViceScreenAds = new List<PosViceScreenAd>();

                // The merchant number is placed into the condition text as it stands, without
                // quotes.
                string whereStr = "merchantNo = " + Global.UserInfo.merchantNo; //添加过滤条件
                resViceScreenAds = _dal.GetListByWhere(whereStr);
                return resViceScreenAds;
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, "获取本地数据库出错");
            }
            return new List<PosViceScreenAd>();
        }

        /// <summary>
        /// 处理接收到的广告列表，根据指定的 addStatus 更新本地数据库
        /// </summary>
        /// <param name="resViceScreenAds">接收到的广告列表。</param>
        /// <param name="addStatus">更新状态码。</param>
        public void ProcessViceAdvertisingList(List<PosViceScreenAd> resViceScreenAds, string addStatus)
        {
            // Any exception in a step below skips the rest, including the media download at the
            // end.
            try
            {
                // A null list changes nothing, but an empty list still runs: with status "0" every
                // stored ad is dropped, and with "1" the table is cleared for this merchant.
                if (resViceScreenAds is null)
                {
                    return;
                }

                // If this read fails it yields an empty list, and the merge then treats every
                // reply item as new.
                List<PosViceScreenAd> actuallyAdListInDb = GetViceAdvertisingLocal();

                //把接口返回的转为词典方便查询
                Dictionary<string, PosViceScreenAd> resDictionary = new Dictionary<string, PosViceScreenAd>();
                foreach (var ad in resViceScreenAds)
                {
                    // If two reply items share an adId, the later one wins here, while the add
                    // loop below inserts the first of them.
                    resDictionary[ad.adId] = ad;
                }
                //根据 addStatus 的值执行不同的操作

                if (addStatus == "0" || addStatus.IsNullOrEmpty())
                {
                    // Walks backwards so that RemoveAt does not shift rows that have not been
                    // visited yet.
                    for (int i = actuallyAdListInDb.Count - 1; i >= 0; i--)
                    {
                        var actualAd = actuallyAdListInDb[i];
                        if (resDictionary.TryGetValue(actualAd.adId, out PosViceScreenAd newAd))
                        {
                            // The server's preQuantity is ignored for an ad that is already
                            // stored. The remaining plays are carried over instead: stored
                            // preQuantity 10 with playQuantity 3 becomes preQuantity 7 with
                            // playQuantity 0.
                            actuallyAdListInDb[i] = new PosViceScreenAd
                            {
                                adId = newAd.adId,
                                title = newAd.title,
                                OperateType = newAd.OperateType,
                                images = newAd.images,
                                mediaType = newAd.mediaType,
                                remainTime = newAd.remainTime,
                                merchantNo = Global.UserInfo.merchantNo,
                                preQuantity = actuallyAdListInDb[i].preQuantity - actuallyAdListInDb[i].playQuantity,
                                playQuantity = 0
                            };
                        }
                        else
                        {
                            // An ad that is no longer in the reply is removed from the set to be
                            // saved.
                            actuallyAdListInDb.RemoveAt(i);
                        }
                    }

                    // 将接口返回的，实际列表中没有的，加入列表
                    foreach (var resAd in resViceScreenAds)
                    {
                        // A linear search against the merged list; new ads keep the server's
                        // preQuantity and a playQuantity of 0.
                        bool found = false;
                        foreach (var actualAd in actuallyAdListInDb)
                        {
                            if (actualAd.adId == resAd.adId)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            // The reply object itself is added, not a copy.
                            actuallyAdListInDb.Add(resAd);
                        }
                    }

                    {
                        // Deletes all of this merchant's rows and inserts the merged list in their
                        // place.
                        string whereStr = $" merchantNo = {Global.UserInfo.merchantNo}"; // 添加过滤条件
                        _dal.DeleteByWhere(whereStr);
                        _dal.BatchInsert(actuallyAdListInDb);
                    }
                }

                // Status "1" replaces the stored rows with the reply as sent, with no carry-over
                // of counts. Any status other than "0", empty or "1" leaves the database unchanged
                // but still downloads media.
                if (addStatus == "1")
                {
                    string whereStr = "merchantNo = " + Global.UserInfo.merchantNo; //添加过滤条件
                    _dal.DeleteByWhere(whereStr);
                    _dal.BatchInsert(resViceScreenAds);
                }

                // 确保媒体文件存在于本地缓存中
                DownloadAdvertisements();
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, "更新本地广告列表出错");
            }
        }

        /// <summary>
        /// 异步拉取底屏广告，并处理响应结果
        /// </summary>
        /// <returns>一个表示异步操作的任务。</returns>
        public async Task GetAdvertisementsAsync()
        {
            // No request is sent while the terminal number is unset.
            if (Global.UserInfo.terminalNo.IsNullOrEmpty())
            {
                return;
            }

            // One retry gives at most two requests. The one-second pause follows only a failed
            // retry, so the loop ends right after it.
            int maxRetryCount = 1;
            int retryCount = 0;
            List<PosViceScreenAd> resViceScreenAds = new List<PosViceScreenAd>();
            //发送请求
            string response = await SendQueryListRequestAsync();

            // 重试逻辑
            while (string.IsNullOrEmpty(response) && retryCount < maxRetryCount)
            {
                retryCount++;
                response = await SendQueryListRequestAsync();
                if (string.IsNullOrEmpty(response))
                {
                    s_logger.Info($"请求失败，重试{retryCount}次...");
                    await Task.Delay(1000);
                }
            }

            if (string.IsNullOrEmpty(response))
            {
                s_logger.Info($"超过{maxRetryCount}尝试次数");
                return;
            }

            // A reply that cannot be parsed is logged and dropped.
            var result = response.GetObject<ViceAdvertisingResponse>();
            if (result is null)
            {
                s_logger.Info($"解析失败");
                return;
            }

            // Both codes must be "01"; any other reply is ignored without logging.
            if (result.ReturnCode == "01" && result.ResultCode == "01")
            {
                foreach (AdItem adItem in result.AdList)
                {
                    // Items whose PreQuantity is not an integer are skipped; the type and
                    // remaining seconds go through ToInt.
                    if (int.TryParse(adItem.PreQuantity, out int preQuantity))
                    {
                        resViceScreenAds.Add(new PosViceScreenAd()
                        {
                            playQuantity = 0,
                            adId = adItem.AdId,
                            OperateType = adItem.OperateType,
                            images = adItem.AdLinkUrl,
                            preQuantity = preQuantity,
                            mediaType = adItem.AdType.ToInt(),
                            remainTime = adItem.RemainSecond.ToInt(),
                            title = adItem.AdTitle,
                            merchantNo = Global.UserInfo.merchantNo
                        });
                    }
                }

                // The reply's AddStatus decides between merge and full replace.
                ProcessViceAdvertisingList(resViceScreenAds, result.AddStatus);
            }
        }

        /// <summary>
        /// 上传已播放广告并检查响应
        /// </summary>
        /// <param name="upLoadAD">要上传到服务器的上架广告对象。</param>
        /// <returns>一个表示异步操作的任务。</returns>
        public async Task UploadAdvertisementsAsync(List<PosViceScreenAd> upLoadAD)
        {
            // Same terminal-number precondition as the query method.
            if (Global.UserInfo.terminalNo.IsNullOrEmpty()) { return; }

            List<PosViceScreenAd> resViceScreenAds = new List<PosViceScreenAd>();
            // Two retries allow up to three upload requests, and each one carries the same list.
            int maxRetryCount = 2;
            int retryCount = 0;
            string response = await SendUploadRequestAsync(upLoadAD);

            while (string.IsNullOrEmpty(response) && retryCount < maxRetryCount)
            {
                retryCount++;
                response = await SendUploadRequestAsync(upLoadAD);
                if (string.IsNullOrEmpty(response))
                {
                    s_logger.Info($"请求失败，重试{retryCount}次...");
                    await Task.Delay(1000);
                }
            }

            if (string.IsNullOrEmpty(response))
            {
                s_logger.Info($"超过{maxRetryCount}尝试次数");
                return;
            }

            //解析响应，如果成功，更新本地
            var result = response.GetObject<ViceAdvertisingResponse>();
            if (result is null)
            {
                s_logger.Info($"解析失败");
                return;
            }

            // A successful upload reply also carries an ad list, which refreshes local rows the
            // same way as a query.
            if (result.ReturnCode == "01" && result.ResultCode == "01")
            {
                //返回上架列表
                foreach (AdItem adItem in result.AdList)
                {
                    if (int.TryParse(adItem.PreQuantity, out int preQuantity))
                    {
                        resViceScreenAds.Add(new PosViceScreenAd()
                        {
                            playQuantity = 0,
                            adId = adItem.AdId,
                            OperateType = adItem.OperateType,
                            images = adItem.AdLinkUrl,
                            preQuantity = preQuantity,
                            mediaType = adItem.AdType.ToInt(),
                            remainTime = adItem.RemainSecond.ToInt(),
                            title = adItem.AdTitle,
                            merchantNo = Global.UserInfo.merchantNo
                        });
                    }
                }

                ProcessViceAdvertisingList(resViceScreenAds, result.AddStatus);
            }
        }

        /// <summary>
        /// 下载所有广告的图片或视频到本地缓存
        /// </summary>
        public void DownloadAdvertisements()
        {
            //确保广告存在于本地
            var ads = _dal.GetAll();
            // Nothing is removed in this loop, so its direction has no effect. It runs over every
            // row in the table, not only those of the current merchant.
            for (int i = ads.Count - 1; i >= 0; i--)
            {
                // The images field holds one or more URLs separated by commas.
                var split = ads[i].images.Split(',');
                foreach (var image in split)
                {
                    // The return value is not used here.
                    MediaCache.GetCacheOrRemote(image);
                }
            }
        }

        /// <summary>
        /// 将广告数据保存到本地数据库并处理保存结果
        /// </summary>
        /// <param name="viceScreenAd">要保存的广告数据模型。</param>
        public void SaveAdvertisingData(PosViceScreenAd viceScreenAd)
        {
            // A failed update is handed to ExceptionHandler and not rethrown.
            try
            {
                // Writes the whole object over the row with the same id.
                _dal.UpdateById(viceScreenAd);
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, "更新广告播放次数出错");
            }
        }

        /// <summary>
        /// 发送请求以获取广告列表，并返回响应字符串
        /// </summary>
        /// <returns>服务器响应的广告列表。</returns>

        private async Task<string> SendQueryListRequestAsync()
        {
            // 创建请求参数字典
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "version_no", "100" },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "merchant_no", Global.UserInfo.merchantNo },
                { "terminal_no", Global.UserInfo.terminalNo },
                { "device_model", "SAAS" }
            };

            //加签
            parameters.Add("key_sign", KeySign(parameters, PosInfo.Token));

            // 将请求参数序列化为 JSON 字符串
            string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(parameters);

            // The login token is sent unchanged as the Authorization header.
            var headers = new Dictionary<string, string>
            {
                {"Authorization",Global.UserInfo.loginToken }
            };
            // The endpoint path is joined to the configured advertising address, and the reply
            // body is returned as a string.
            return await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.AdvertisingAddress, "adsense/ad/device/queryList"), jsonString, headers);
        }

        /// <summary>
        /// 发送上传请求，将已使用的广告信息上传到服务器，并返回服务器的响应
        /// </summary>
        /// <param name="upLoadAD">包含已使用广告信息的列表。</param>
        /// <returns>服务器返回的响应字符串。</returns>
        private async Task<string> SendUploadRequestAsync(List<PosViceScreenAd> upLoadAD)
        {
            // Only the id, media type and play count are copied, so the other fields stay at their
            // defaults in the uploaded entries.
            var usedAds = new List<PosViceScreenAd>();
            foreach (var ad in upLoadAD)
            {
                usedAds.Add(new PosViceScreenAd
                {
                    adId = ad.adId,
                    mediaType = ad.mediaType,
                    playQuantity = ad.playQuantity
                });
            }

            // 创建请求参数字典
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "version_no", "100" },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "merchant_no", Global.UserInfo.merchantNo },
                { "terminal_no", Global.UserInfo.terminalNo },
                { "device_model", "SAAS" },
                { "upload_list", usedAds.ToJson().Replace("\r\n", "").Trim() }
            };

            // 添加签名
            parameters.Add("key_sign", KeySign(parameters, PosInfo.Token));

            // 将请求参数序列化为 JSON 字符串
            string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(parameters);

            // Each attempt builds a new trace_no, so every retry is signed and sent as a different
            // request.
            var headers = new Dictionary<string, string>
            {
                {"Authorization",Global.UserInfo.loginToken}
            };
            // 发送 HTTP 请求
            return await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.AdvertisingAddress, "adsense/ad/device/uploadAllQuantity"), jsonString, headers);
        }
    }
}
