/*
 * Keeps the promotion data a cashier needs for the signed-in tenant and store, and runs discount
 * calculations through a V8 script engine. Activities are fetched from the market service, saved
 * as JSON in the dictionary config under a tenant-and-store key, and held in a static dictionary
 * shared by all instances; labels and holiday ranges are cached in a similar way.
 * UpdatePromotionAsync drives a full refresh: activities and labels, then an encrypted script
 * location, an MD5-checked script download, holiday data, an engine restart and cache reloads. The
 * calculation methods start the engine lazily and turn every failure into an unsuccessful
 * DiscountResult. Activity lookups and label loading first call EnsureActivityCacheOwner, which
 * empties the shared caches when the tenant or store changes.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Infrastructure.Helper;
using Cashier.Model.Promotion;
using Cashier.Service.Interface;
using Cashier.Service.Sys;
using Infrastructure.DTO.Product;
using Infrastructure.Product;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using Prism.Ioc;
using Promotion.Business;
using Promotion.Enum;
using Promotion.Interface;
using Shared.Language.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace Cashier.Service.Promotion
{
    public class PromotionService : IPromotionService
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Held only by SaveActivityAsync, with a zero wait, so a second sync that starts while one
        /// is running is skipped rather than queued.
        /// </summary>
        private static readonly SemaphoreSlim _syncLock = new SemaphoreSlim(1, 1);
        private const string jsFileName = "discount-bundle.js";

        /// <summary>
        /// Static, so every instance reads and replaces the same activity map. The whole dictionary
        /// is swapped on reload instead of being edited in place, and readers on the unlocked fast
        /// path see either the old map or the new one.
        /// </summary>
        private static Dictionary<string, PromotionActivity> _activityDicCache = new Dictionary<string, PromotionActivity>();
        private static readonly object _activityDicLock = new object();
   
        /// <summary>
        /// Starts with two fixed entries, keyed "8" and "10", that stay in place unless the server
        /// sends labels with the same Type. EnsureActivityCacheOwner and UpdatePromotionAsync
        /// rebuild the same two entries whenever they reset the labels.
        /// </summary>
        private static Dictionary<string, ActivityLabelItem> _labelDicCache = new Dictionary<string, ActivityLabelItem>
        {
            { "8", new ActivityLabelItem { Type = "8", Desc = LocalizationHelper.GetStringByValue("改价") } },
            { "10", new ActivityLabelItem { Type = "10", Desc = "VIP" } }
        };

        /// <summary>
        /// Stays false until a label request succeeds, so a failed request is retried on the next
        /// GetActivityLabels call instead of being cached.
        /// </summary>
        private static bool _labelCacheLoaded = false;

        /// <summary>
        /// Folder next to the executable that holds the discount script; both InitV8 and
        /// DownloadFileAsync build the script path from it.
        /// </summary>
        private string JsDir =>
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");

        /// <summary>
        /// Joins tenant and store ids with an underscore, so tenant 12 and store 3 give "12_3".
        /// With no user signed in, both parts are empty and the key is "_".
        /// </summary>
        private string CurrentActivityCacheOwnerKey
        {
            get
            {
                var info = Global.UserInfo;
                return $"{info?.user_info?.tenantId}_{info?.user_info?.storeId}";
            }
        }

        /// <summary>
        /// Each tenant-and-store pair keeps its saved activity list in its own config entry, so
        /// switching stores never loads another store's list.
        /// </summary>
        private string CurrentActivityCacheConfigKey
        {
            get { return "促_" + CurrentActivityCacheOwnerKey; }
        }

        /// <summary>
        /// Double-checked: the unlocked comparison handles the common case cheaply, and the second
        /// comparison under the lock stops two threads from both resetting the caches. A reset only
        /// empties the activities, restores the default labels and marks the labels as not loaded;
        /// refilling the activities is left to LoadLocalCache or SaveLocalCache.
        /// </summary>
        private void EnsureActivityCacheOwner()
        {
            var owner = CurrentActivityCacheOwnerKey;
            if (_activityCacheOwnerKey == owner)
            {
                return;
            }

            lock (_activityDicLock)
            {
                if (_activityCacheOwnerKey == owner)
                {
                    return;
                }

                // The owner key is an instance field while the caches are static, so a new
                // instance starts with an empty key and its first check replaces the shared
                // caches.
                _activityDicCache = new Dictionary<string, PromotionActivity>();
                _activityCacheOwnerKey = owner;
                _labelDicCache = new Dictionary<string, ActivityLabelItem>
                {
                    { "8", new ActivityLabelItem { Type = "8", Desc = "改价" } },
                    { "10", new ActivityLabelItem { Type = "10", Desc = "会员价" } }
                };
                // Without this reset, GetActivityLabels would keep returning labels loaded for the
                // previous store.
                _labelCacheLoaded = false;
            }
        }

        private JsonSerializerSettings _jsonSettings = new JsonSerializerSettings()
        {
            Formatting = Formatting.None,
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>
        /// Per instance and filled lazily by IsHolidayTime from the saved "Holiday" config.
        /// </summary>
        private List<HolidayTime> _holidayTimeCache = new List<HolidayTime>();
        private readonly DictionaryService _dictionaryService;
        private readonly IContainerProvider _containerProvider;
        private readonly object _labelDicLock = new object();
        /// <summary>
        /// MinValue never equals DateTime.Today, so the first holiday check always scans the
        /// ranges.
        /// </summary>
        private DateTime _lastCheckDate = DateTime.MinValue;
        private bool _lastCheckResult;
        private string _activityCacheOwnerKey = string.Empty;

        public PromotionService(IContainerProvider containerProvider,
            DictionaryService dictionaryService)
        {
            _containerProvider = containerProvider;
            _dictionaryService = dictionaryService;
            // Fills the activity cache from config for whoever is signed in at construction; with
            // nobody signed in, that is the "_" key.
            LoadLocalCache();
        }
        private void LoadLocalCache()
        {
            try
            {
                // Called first so the key used just below belongs to the same owner the cache was
                // reset for.
                EnsureActivityCacheOwner();
                var json = _dictionaryService.GetConfigValue(CurrentActivityCacheConfigKey);
                if (!string.IsNullOrEmpty(json))
                {
                    // ToDictionary throws on a duplicate or null ActivityId; the catch logs it and
                    // the cache stays as it was. An empty config value leaves the cache unchanged.
                    _activityDicCache = JsonConvert.DeserializeObject<List<PromotionActivity>>(json)
                                        ?.ToDictionary(x => x.ActivityId, x => x)
                                     ?? new Dictionary<string, PromotionActivity>();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "LoadLocalCache 加载本地促销活动缓存失败");
            }
        }

        /// <summary>
        /// Writes the list to config and then swaps the in-memory map. Because the config is
        /// written before the dictionary is built, duplicate ids keep the saved list on disk while
        /// memory keeps its previous content. A null list is saved as an empty array.
        /// </summary>
        private void SaveLocalCache(List<PromotionActivity> list)
        {
            try
            {
                EnsureActivityCacheOwner();
                list = list ?? new List<PromotionActivity>();
                var json = JsonConvert.SerializeObject(list);
                _dictionaryService.SaveConfig(CurrentActivityCacheConfigKey, json);
                _activityDicCache = list.ToDictionary(x => x.ActivityId, x => x);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "SaveLocalCache 保存本地促销活动缓存失败");
            }
        }

        #region 促销计算

        /// <summary>
        /// 是否存在促销活动
        /// </summary>
        public bool IsHasPromotionActive => _activityDicCache.IsNotNullAndEmpty() && File.Exists(Path.Combine(JsDir, jsFileName));

        /// <summary>
        /// 初始化V8引擎
        /// </summary>
        /// <returns></returns>
        public bool InitV8()
        {
            // The stopwatch only feeds the startup log line.
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var jsFile = Path.Combine(JsDir, jsFileName);
                if (!File.Exists(jsFile))
                {
                    _logger.Warn("折扣计算脚本未找到:" + jsFile);
                    return false;
                }
                // Stops any running engine so that it is rebuilt on the script that is on disk
                // now, which matters after UpdatePromotionAsync has downloaded a new file.
                CalculateManager.Dispose();




                // The text is read here only to log its length; the engine itself is given the
                // file path.
                var jsCode = File.ReadAllText(jsFile);
                CalculateManager.Config(new PromotionLogger(), new PromotionJsonConvert());
                CalculateManager.InitV8Engine(jsFile);
                sw.Stop();
                _logger.Info("V8 引擎启动成功 | 耗时: {ElapsedMs}ms | 脚本大小: {Size}B", sw.ElapsedMilliseconds, jsCode.Length);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "初始化 V8 失败");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 促销活动计算
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public async Task<DiscountResult> V8EngineCalculate(DiscountInput input)
        {
            var success = true;
            // Starts the engine on first use, or again after it has stopped. The status is checked
            // a second time because InitV8 can return true while the engine still reports
            // NotRunning.
            if (CalculateManager.V8Status == V8Status.NotRunning)
            {
                success = InitV8();
            }
            if (!success || CalculateManager.V8Status == V8Status.NotRunning)
            {
                return new DiscountResult() { IsSuccess = false };
            }
            var retJson = string.Empty;
            try
            {
                retJson = await CalculateManager.CalculateAsync(input);
                // An empty reply from the script counts as a failure, not as a zero discount.
                if (string.IsNullOrEmpty(retJson))
                {
                    return new DiscountResult() { IsSuccess = false };
                }
                return new DiscountResult()
                {
                    IsSuccess = true,
                    Output = JsonConvert.DeserializeObject<DiscountOutput>(retJson, _jsonSettings)
                };
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【促销】计算返回数据异常");
            }
            return new DiscountResult() { IsSuccess = false };
        }

        /// <summary>
        /// 计算适应商品
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public DiscountResult V8EngineAvailableProducts(DiscountInput input)
        {
            // Same lazy start and failure mapping as V8EngineCalculate, but the script call here
            // is synchronous and returns the candidate products instead of a priced result.
            var success = true;
            if (CalculateManager.V8Status == V8Status.NotRunning)
            {
                success = InitV8();
            }
            if (!success || CalculateManager.V8Status == V8Status.NotRunning)
            {
                return new DiscountResult() { IsSuccess = false };
            }
            var retJson = string.Empty;
            try
            {
                retJson = CalculateManager.CulateCandidate(input);
                if (string.IsNullOrEmpty(retJson))
                {
                    return new DiscountResult() { IsSuccess = false };
                }
                return new DiscountResult()
                {
                    IsSuccess = true,
                    Output = JsonConvert.DeserializeObject<DiscountOutput>(retJson, _jsonSettings)
                };
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【促销】计算适应商品异常");
            }
            return new DiscountResult() { IsSuccess = false };
        }
        #endregion

        #region 促销活动获取
        /// <summary>
        /// 获取促销活动
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        public List<PromotionActivity> GetPromotionActivitys(List<string> idList = null)
        {
            // The fast path reads without the lock; only an empty cache takes the lock and tries
            // the saved config again. A null idList returns every activity, an empty idList
            // returns none. The list is new but its items are the cached objects themselves.
            EnsureActivityCacheOwner();
            if (_activityDicCache != null && _activityDicCache.Count > 0)
            {
                if (idList != null)
                {
                    return _activityDicCache.Values.Where(x => idList.Contains(x.ActivityId)).ToList();
                }
                return _activityDicCache.Values.ToList();
            }

            lock (_activityDicLock)
            {
                // Checked again under the lock because another thread may have loaded the cache
                // while this one waited.
                if (_activityDicCache == null || _activityDicCache.Count == 0)
                {
                    LoadLocalCache();
                }
                if (idList != null)
                {
                    return _activityDicCache.Values.Where(x => idList.Contains(x.ActivityId)).ToList();
                }
                return _activityDicCache.Values.ToList();
            }
        }
        /// <summary>
        /// 获取促销活动
        /// </summary>
        /// <param name="actId"></param>
        /// <returns></returns> 
        public PromotionActivity GetPromotionActivity(string actId)
        {
            // Returns a deep copy made by a JSON round trip, so callers can change it without
            // touching the cached activity. A null actId makes TryGetValue throw.
            EnsureActivityCacheOwner();
            PromotionActivity act = null;
            if (_activityDicCache != null && _activityDicCache.TryGetValue(actId, out act))
            {
                return JsonConvert.DeserializeObject<PromotionActivity>(JsonConvert.SerializeObject(act));
            }
            return null;
        }
        /// <summary>
        ///  节假日
        /// </summary>
        /// <returns></returns> 
        public bool IsHolidayTime()
        {
            try
            {
                // An empty list is never kept as the loaded state, so when the config holds no
                // holidays, every call reads and parses it again.
                if (_holidayTimeCache.Any())
                {
                    return TodayIsHoliday();
                }
                else
                {
                    var localHoliday = _dictionaryService.GetConfigValue("Holiday");
                    var holidayTimeCache = JsonConvert.DeserializeObject<List<HolidayTime>>(localHoliday) ?? new List<HolidayTime>();
                    // Checked again in case another call filled the list while the config was
                    // being read.
                    if (_holidayTimeCache.Count == 0)
                    {
                        _holidayTimeCache = holidayTimeCache;
                    }
                    return TodayIsHoliday();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "IsHolidayTime 执行出错");
            }
            // Any failure to read or parse the holiday config is logged and treated as not a
            // holiday.
            return false;
        }
        #endregion

        #region 促销活动与JS文件与其他同步
        /// <summary>
        /// 店铺登录成功后或者手动更新
        /// </summary>
        /// <returns></returns>
        public async Task UpdatePromotionAsync()
        {
            // The order matters. Activities and labels are synced first, then the script and
            // holidays are downloaded, then the engine restarts on whatever script is now on disk.
            // Only after that are the in-memory caches refreshed: activities reload from the config
            // that was just written, holidays are dropped so the next check reads the saved config,
            // and labels are fetched again. SaveActivityAsync rethrows, so a failed activity sync
            // also skips the script, holiday and engine steps.
            try
            {
                // When another sync already holds the lock, SaveActivityAsync returns without
                // throwing, so the steps below still run.
                await SaveActivityAsync();
                await GetPromotionJsFile();
                await GetPromotionHolidayTime();
                InitV8();
                LoadLocalCache();
                _holidayTimeCache.Clear();
                // SaveActivityAsync already called GetActivityLabels and marked the labels as
                // loaded, so without this reset and the flag cleared below, the call at the end
                // would return the cached set instead of asking the server.
                _labelDicCache = new Dictionary<string, ActivityLabelItem>
                            {
                                { "8", new ActivityLabelItem { Type = "8", Desc = "改价" } },
                                { "10", new ActivityLabelItem { Type = "10", Desc = "会员价" } }
                            };
                _labelCacheLoaded = false;
                await GetActivityLabels();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "UpdatePromotionAsync 执行出错");
            }
        }

        /// <summary>
        /// 保存活动
        /// </summary>
        /// <returns></returns>
        public async Task SaveActivityAsync()
        {
            // A zero timeout makes WaitAsync a try-acquire that returns false at once when another
            // sync holds the lock.
            if (!await _syncLock.WaitAsync(TimeSpan.FromSeconds(0)))
            {
                // 如果 0 秒内拿不到锁，说明正在运行中
                _logger.Warn("检测到促销活动同步任务正在运行，跳过本次执行以避免并发冲突。");
                return;
            }
            try
            {
                var activityList = await QueryPromotionActivity();
                // Null means the query failed, so the saved list is kept; an empty list from a
                // successful query does overwrite it.
                if (activityList != null)
                {
                    SaveLocalCache(activityList);
                    _logger.Info("促销活动同步成功");
                }
                await GetActivityLabels();
            }
            catch (Exception ex)
            {
                // Rethrown so that UpdatePromotionAsync stops before downloading the script; the
                // finally block still releases the lock.
                _logger.Error(ex, "促销活动同步失败"); throw;
            }
            finally
            {
                _syncLock.Release();
            }
        }
        /// <summary>
        /// 下载促销规则脚本并更新
        /// </summary>
        /// <returns></returns>
        public async Task GetPromotionJsFile()
        {
            try
            {
                var url = UrlHelper.CreateUrl(ApplicationConfig.MarketUrl, $"open/activity/calUrl");
                var (json, baseHeaders) = RequestBuilder.BuildRequest(new Dictionary<string, object> { { "industryId", 0 } }, "100");
                var result = await MiveDorHttpClient.SendAsync(
                    HttpMethod.Post,
                    url,
                    json,
                    baseHeaders
                );

                var discountCalRet = JsonConvert.DeserializeObject<ResponseBase>(result);
                // Data holds a JSON-encoded string, so the string deserialization below removes
                // the quoting. What is left is a base64 payload decrypted with the POS token into
                // a JSON object with md5 and url fields.
                if (discountCalRet != null && discountCalRet.Success && !string.IsNullOrEmpty(discountCalRet.Data))
                {
                    var base64CalUrl = JsonConvert.DeserializeObject<string>(discountCalRet.Data);
                    var decryptUrl = new CommonMethods().AESDecrypt(PosInfo.PosToken, base64CalUrl);

                    if (string.IsNullOrEmpty(decryptUrl))
                    {
                        _logger.Error("获取计算js文件失败");
                        return;
                    }
                    var jsObj = JsonConvert.DeserializeObject<JObject>(decryptUrl);
                    // Missing fields become empty strings; DownloadFileAsync then rejects the
                    // download because the expected MD5 is empty.
                    await DownloadFileAsync(jsObj["md5"]?.ToString() ?? "", jsObj["url"]?.ToString() ?? "");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "GetPromotionJsFile 执行出错");
            }
        }
        /// <summary>
        /// 获取促销节假日
        /// </summary>
        /// <returns></returns>
        public async Task<List<HolidayTime>> GetPromotionHolidayTime()
        {
            try
            {
                // A plain GET with no body or headers for a static JSON file under the OSS path.
                var url = UrlHelper.CreateUrl(Cashier.Common.OemParameters.Instance.OSSPath, $"activity_ls/i18/holidayTime_CN.json");

                var actRet = await MiveDorHttpClient.SendAsync(
                     HttpMethod.Get, url, null, null
                 );
                var holidayTimeList = JsonConvert.DeserializeObject<List<HolidayTime>>(actRet);
                if (holidayTimeList != null)
                {
                    // Only the config is written here; the in-memory holiday list picks up the new
                    // data after the caller clears it.
                    _dictionaryService.SaveConfig("Holiday", JsonConvert.SerializeObject(holidayTimeList));
                }
                return holidayTimeList != null ? holidayTimeList : new List<HolidayTime>();
            }
            catch (Exception ex)
            {

                _logger.Error(ex, "GetPromotionHolidayTime 执行出错");
            }
            return new List<HolidayTime>();
        }

        /// <summary>
        /// 查询活动
        /// </summary>
        /// <returns></returns> 
        public async Task<List<PromotionActivity>> QueryPromotionActivity()
        {
            // Stays null on any failure or when the service does not report success, which
            // SaveActivityAsync reads as "keep the saved list".
            List<PromotionActivity> actList = null;
            try
            {
                var url = UrlHelper.CreateUrl(ApplicationConfig.MarketUrl, $"open/activity/query");
                var (json, baseHeaders) = RequestBuilder.BuildRequest(null, "100");
                var actRet = await MiveDorHttpClient.SendAsync(
                        HttpMethod.Post,
                        url,
                        json,
                        baseHeaders
                    );

                var actData = JsonConvert.DeserializeObject<ActivityRespData>(actRet);
                if (actData != null && actData.Success)
                {
                    actList = actData.ActualData?.list ?? new List<PromotionActivity>();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "QueryPromotionActivity 执行出错");
            }
            return actList;
        }
        /// <summary>
        ///  拉取会员促销信息
        /// </summary>
        /// <param name="memberNo"></param>
        /// <returns></returns> 
        public async Task<List<MemberPromotionAct>> QueryPromotionMemberUse(string memberNo)
        {
            var list = new List<MemberPromotionAct>();
            try
            {
                // Asks only about the activities in the local cache; with none cached, no request
                // is sent and an empty list comes back.
                var acts = GetPromotionActivitys();
                if (acts.Count == 0)
                {
                    return list;
                }
                var activityIdList = acts.Select(x => x.ActivityId).ToList();
                var url = UrlHelper.CreateUrl(
                    ApplicationConfig.MarketUrl,
                    "open/activity/member/use/query"
                );
                var (json, baseHeaders) = RequestBuilder.BuildRequest(new QueryActivityMemberDetaiReq()
                {
                    memberNo = memberNo,
                    activityIdList = activityIdList
                }, "100");

                var result = await MiveDorHttpClient.SendAsync(
                    HttpMethod.Post,
                    url,
                    json,
                    baseHeaders
                );

                var data = JsonConvert.DeserializeObject<ActivityMemberDetailRespData>(result);
                // Any of the three conditions counts as success. The method never returns null, so
                // callers can enumerate the result directly.
                if (data != null && (data.Success || data.Code == 0 || data.Code == 200))
                {
                    if (data.ActualData != null)
                    {
                        list = data.ActualData.list ?? new List<MemberPromotionAct>();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "QueryPromotionMemberUse 执行出错");
            }
            return list ?? new List<MemberPromotionAct>();
        }

        /// <summary>
        /// 获取营销标签数据（供后续查询 label 名称时缓存使用）
        /// </summary>
        public async Task<List<ActivityLabelItem>> GetActivityLabels()
        {
            // Runs before the loaded check so that a store change resets the labels first and this
            // call then fetches the new store's set.
            EnsureActivityCacheOwner();
            lock (_labelDicLock)
            {
                if (_labelCacheLoaded)
                {
                    return _labelDicCache.Values.ToList();
                }
            }

            try
            {
                // Global.LableTypes is reset to the two defaults before the request, so after a
                // failed request it holds only those defaults.
                Global.LableTypes = new Dictionary<string, string> { { "8", "改价" }, { "10", "会员价" } };
                var url = UrlHelper.CreateUrl(ApplicationConfig.MarketUrl, "open/activity/label/all");

                var (json, baseHeaders) = RequestBuilder.BuildRequest(new Dictionary<string, object> { { "industryId", 0 } }, "100");
                var result = await MiveDorHttpClient.SendAsync(
                    HttpMethod.Post,
                    url,
                    json,
                    baseHeaders
                );

                var response = JsonConvert.DeserializeObject<ActivityLabelResponse>(result);
                if (response != null && response.Success && response.DataLabels != null)
                {
                    lock (_labelDicLock)
                    {
                        foreach (var item in response.DataLabels)
                        {
                            // Server items replace entries by Type; defaults the server does not
                            // send stay. The flag is set and the list built under the same lock so
                            // readers never see a half-filled set.
                            _labelDicCache[item.Type] = item;
                            Global.LableTypes[item.Type] = item.Desc;
                        }
                        _labelCacheLoaded = true;
                        return _labelDicCache.Values.ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "GetActivityLabels 执行出错");
            }
            // A failed or unsuccessful request returns an empty list, not the defaults, and leaves
            // the flag false so the next call asks again.
            return new List<ActivityLabelItem>();
        }


        /// <summary>
        /// 根据标签类型获取标签描述
        /// </summary>
        public string GetLabelDesc(string type)
        {
            // Reads only the cache and never starts a load, so before GetActivityLabels succeeds,
            // only the two default types resolve; null, empty and unknown types all give "".
            if (string.IsNullOrEmpty(type))
                return "";
            lock (_labelDicLock)
            {
                return _labelDicCache.TryGetValue(type, out var item) ? item.Desc : "";
            }
        }

        /// <summary>
        /// 批量加载赠品商品信息
        /// </summary>
        /// <param name="productIds">商品 ID 列表</param>
        /// <returns>赠品候选项；加载失败时返回空列表</returns>
        public List<GiftProductItem> GetGiftProducts(IEnumerable<long> productIds)
        {
            var result = new List<GiftProductItem>();
            if (productIds == null)
            {
                return result;
            }

            // Duplicate and non-positive ids are dropped, so {5, 5, 0, -1} queries only product 5.
            var idList = productIds.Distinct().Where(x => x > 0).ToList();
            if (idList.Count == 0)
            {
                return result;
            }

            try
            {
                // The product service is resolved from the container on each call.
                var productService = _containerProvider.Resolve<IProductService>();
                if (productService == null)
                {
                    _logger.Warn("IProductService 未注册，无法加载赠品商品");
                    return result;
                }

                var productInfos = productService.GetProductByIds(idList);
                if (productInfos == null || productInfos.Count == 0)
                {
                    return result;
                }

                foreach (var info in productInfos)
                {
                    // Null entries are skipped. An exception partway through the loop is caught
                    // below, so the products added so far are still returned.
                    if (info == null) continue;
                    result.Add(new GiftProductItem
                    {
                        ProductId = info.ProductId > 0 ? info.ProductId : info.Id,
                        SpecId = info.SpecId,
                        ProductName = !string.IsNullOrEmpty(info.pName) ? info.pName : string.Empty,
                        ShortName = !string.IsNullOrEmpty(info.ShowName) ? info.ShowName : info.pName,
                        BarCode = info.BarCode,
                        MnemonicCode = info.MnemonicCode,
                        UnitName = info.puName,
                        SalePrice = info.SalePrice,
                        CategoryId = info.CategoryId,
                        Image = info.CoverImageAddress,
                        StockQty = info.invQuantity.ToString("0.##"),
                        ProductType = info.pType,
                        SelectedNum = 0
                    });
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "GetGiftProducts 加载赠品商品失败");
            }

            return result;
        }

        #endregion


        #region 辅助方法
        /// <summary>
        /// 获取文件MD5
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetContentMD5(string fileName)
        {
            // Base64 of the raw MD5 digest, so the md5 value from the server must use the same
            // base64 form for the comparisons in DownloadFileAsync to match.
            using (var md5 = MD5.Create())
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var hash = md5.ComputeHash(stream);
                return Convert.ToBase64String(hash);
            }
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="md5"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        private async Task DownloadFileAsync(string md5, string url)
        {
            var jsFile = Path.Combine(JsDir, jsFileName);
            // An existing script with a matching hash skips the download. With an empty expected
            // hash this never matches, so a download runs and is then rejected.
            if (File.Exists(jsFile) && md5 == GetContentMD5(jsFile))
            {
                return;
            }
            try
            {
                // A fresh client with a 15-second timeout is created for each download.
                using (var httpClient = new HttpClient())
                {
                    httpClient.Timeout = TimeSpan.FromSeconds(15);
                    var fileBytes = await httpClient.GetByteArrayAsync(url);
                    string downloadedMd5;
                    using (var hasher = MD5.Create())
                    {
                        downloadedMd5 = Convert.ToBase64String(hasher.ComputeHash(fileBytes));
                    }
                    // The hash is compared ordinally, so a hex digest or a different letter case
                    // counts as a mismatch. On a mismatch the file on disk is left untouched, and
                    // InitV8 keeps using the old script.
                    if (string.IsNullOrEmpty(md5) || !string.Equals(md5, downloadedMd5, StringComparison.Ordinal))
                    {
                        _logger.Error("计算js文件MD5校验不一致，已放弃写入");
                        return;
                    }
                    if (!Directory.Exists(JsDir))
                    {
                        Directory.CreateDirectory(JsDir);
                    }
                    // The file is written only after the hash check passes, so a bad download
                    // never replaces a working script.
                    await Task.Run(() => { File.WriteAllBytes(jsFile, fileBytes); });
                    _logger.Info("计算js文件下载完成");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "计算js文件下载出错");
            }
        }

        /// <summary>
        /// 今日是节假日
        /// </summary>
        /// <returns></returns>
        private bool TodayIsHoliday()
        {
            DateTime today = DateTime.Today;
            // The result is kept for the whole day, so holiday data reloaded later the same day
            // does not change it until the date changes.
            if (today == _lastCheckDate)
            {
                return _lastCheckResult;
            }
            foreach (var h in _holidayTimeCache)
            {
                // Both ends are inclusive and are compared against midnight today, so a range
                // whose StartTime and EndTime are both today's midnight matches today.
                if (today >= h.StartTime && today <= h.EndTime)
                {
                    _lastCheckDate = today;
                    _lastCheckResult = true;
                    return true;
                }
            }
            _lastCheckDate = today;
            _lastCheckResult = false;
            return false;
        }
        #endregion

    }


    #region 内部类
    /// <summary>
    /// Envelope for the script-location reply; Data carries the encrypted payload as a JSON string.
    /// </summary>
    class ResponseBase
    {
        public bool Success { set; get; }
        public string Data { set; get; }

        public string Message { set; get; }
    }

    class ActivityLabelResponse
    {
        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("data")]
        public JToken Data { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// Only code 0 counts as success for label replies.
        /// </summary>
        public bool Success => Code == 0;

        /// <summary>
        /// Accepts data either as a JSON array of labels or as a string holding that array, for
        /// example "[{...}]". It is parsed again on each read, and a null Data gives null.
        /// </summary>
        public List<ActivityLabelItem> DataLabels
        {
            get
            {
                if (Data == null) return null;
                if (Data.Type == JTokenType.String)
                {
                    return JsonConvert.DeserializeObject<List<ActivityLabelItem>>(Data.Value<string>());
                }
                return Data.ToObject<List<ActivityLabelItem>>();
            }
        }
    }
    #endregion
}
