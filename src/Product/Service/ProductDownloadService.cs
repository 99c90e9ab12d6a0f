/*
 * Keeps a local SQLite product database in step with CSV files published on a remote object store
 * for the logged-in tenant and store. A full sync (InitAsync) checks every mapped table's highest
 * local version concurrently. For each table it chooses the full CSV, the shared incremental CSV,
 * or a file the goods server is asked to build for that version. It then downloads the chosen
 * files in parallel and imports each one as it arrives, holding hourly inventory increments back
 * until the end. A push path (NotifyProductUpdateAsync) makes the same choice for the tables named
 * in a message, downloads the files together and imports the whole download folder. Both paths
 * share a static semaphore and the Downloads folder, and every import goes through reflection to a
 * generic CSV reader that writes 2000-row transactions with INSERT OR REPLACE.
 */
using CsvHelper;
using CsvHelper.Configuration;
using Dapper;
using Infrastructure;
using Infrastructure.Interfaces;
using Microsoft.Data.Sqlite;
using Mapster;
using Cashier.Common.Config;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Http.Excep;
using Cashier.Common.Share;
using Cashier.Dtos.Norify;
using Newtonsoft.Json;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Security;
using Product.Model;
using Product.Service.Http;
using Prism.Events;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Product.Data.Helper;
using Shared.Util;

namespace Product.Service
{
    /// <summary>
    /// Implements both the startup download service and the push-notification interface; the two
    /// entry points must not overlap, which the static _semaphore enforces.
    /// </summary>
    public class ProductDownloadService : IProductDownloadService, INotifyProductIncrInfo
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Performs remote existence checks, version lookups and downloads; InitAsync treats the
        /// string each download task returns as the local path to import.
        /// </summary>
        private readonly FileDownloader _fileDownloader;

        // 批量插入大小
        private const int BatchSize = 2000;


        /// <summary>
        /// Maps each local table name to the module name used in remote file names and push
        /// messages; ProcessTablesAsync starts one task per entry, and NotifyProductUpdateAsync
        /// searches it in reverse by value.
        /// </summary>
        private readonly Dictionary<string, string> _tableNameDic;

        private readonly DBHelper _db;
        private readonly ILsLogger _logger;

        /// <summary>
        /// Resolves a downloaded file's path to its entity type and its download kind; ImportCsv
        /// uses the first, WriteData the second.
        /// </summary>
        private readonly ProductFileMapping _productFileMapping;

        /// <summary>
        /// The one table that ProcessTableSafeAsync routes to ProcessInventory instead of the
        /// version-based logic.
        /// </summary>
        private const string Inventory = "pos_product_inventory";

        private readonly object _resultLock = new object();

        /// <summary>
        /// Flat folder for every download: GetLocalPath places files here by bare file name, and
        /// ClearDownLoads empties it before each batch of downloads.
        /// </summary>
        private readonly string DownLoadPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Downloads");

        /// <summary>
        /// Restarted by InitAsync and read by Comelete; ImportData also stops and reads it, so a
        /// push-driven import logs the time since InitAsync last restarted it.
        /// </summary>
        private Stopwatch _stopWatch = new Stopwatch();

        // 存储 WriteData 方法的 MethodInfo（非泛型）
        private static readonly MethodInfo _writeDataMethod = typeof(ProductDownloadService)
            .GetMethod(nameof(WriteData));

        // 缓存不同类型的 WriteData<T> 方法
        private static readonly ConcurrentDictionary<Type, MethodInfo> _writeDataGenericMethodCache
            = new ConcurrentDictionary<Type, MethodInfo>();

        // 存储类型对应的可插入属性列表
        private static readonly ConcurrentDictionary<Type, List<PropertyInfo>> _propertyCache =
            new ConcurrentDictionary<Type, List<PropertyInfo>>();

        public ProductDownloadService(ILsLogger logger, ProductFileMapping productFileMapping, DBHelper db,
            FileDownloader fileDownloader,
            HttpRequest httpRequest, IEventAggregator eventAggregator)
        {
            _db = db;
            _logger = logger;
            _productFileMapping = productFileMapping;
            _fileDownloader = fileDownloader;
            _eventAggregator = eventAggregator;

            // 表名与对应的模块名称字典-目的是为了对比数据库表的版本号
            _tableNameDic = new Dictionary<string, string>();

            _tableNameDic.Add("pos_product", "Product");
            _tableNameDic.Add("pos_product_brand", "ProductBrand");
            _tableNameDic.Add("pos_product_category", "ProductCategory");
            _tableNameDic.Add("pos_product_code", "ProductCode");
            _tableNameDic.Add("pos_product_contact", "ProductContact");
            _tableNameDic.Add("pos_product_extra", "ProductExtra");
            _tableNameDic.Add("pos_product_image", "ProductImage");
            _tableNameDic.Add("pos_product_spec", "ProductSpec");
            _tableNameDic.Add("pos_product_store_relation", "StoreProduct");
            _tableNameDic.Add("pos_product_unit", "ProductUnit");
            _tableNameDic.Add("product_category_relation", "ProductCategoryRelation");
            // In the startup path the inventory entry's module name is not used to build a URL;
            // ProcessInventory builds its own file names.
            _tableNameDic.Add(Inventory, "ProductInventory");
            _tableNameDic.Add("pos_supplier", "Supplier");
        }

        /// <summary>
        /// 初始化下载
        /// </summary>
        /// <returns></returns>
        public async Task InitAsync()
        {
            // The semaphore is static, so this waits for any other sync in the process, the
            // push-driven one included; the finally block releases it even on early return or
            // exception.
            await _semaphore.WaitAsync();
            try
            {
                _stopWatch.Restart();

                var dic = new Dictionary<string, string>(); //保存需要下载的链接
                // Collects modules whose incremental file the server reported as still being
                // built; they are handled only after every other download and import.
                var waitBuildInfos = new List<WaitBuildInfo>();

                _logger.Info("开始下载商品数据");
                // Fills both collections; one table failing does not stop the others, because each
                // table task catches its own exceptions.
                await ProcessTablesAsync(dic, waitBuildInfos);


                _logger.Info($"循环确认版本共耗时{_stopWatch.ElapsedMilliseconds}ms");
                // Even when nothing needs downloading, completion is published so listeners still
                // receive the finished state.
                if (dic.Count == 0)
                {
                    Comelete();
                    return;
                }

                //清空下载目录
                ClearDownLoads();

                var tasks = new List<Task<string>>();

                foreach (var t in dic)
                {
                    // All downloads start together, keyed by remote URL with the local target path
                    // as value.
                    tasks.Add(_fileDownloader.DownloadFileAsync(t.Key, t.Value));
                }

                _logger.Info($"已添加{dic.Count}个下载任务");
                //开始同时下载文件，只要一个任务完成了就将对应的数据写入数据库，然后继续轮询未完成的下载任务
                while (tasks.Count > 0)
                {
                    // Awaiting the finished task again unwraps its result and rethrows if that
                    // download faulted, which jumps to the catch below and abandons the rest of
                    // the sync.
                    Task<string> completedTask = await Task.WhenAny(tasks);
                    string result = await completedTask;
                    _logger.Info("任务完成，结果：" + result);
                    // 从列表中移除已完成的任务
                    tasks.Remove(completedTask);

                    //如果返回的结果是空的，则说明该任务未下载任何文件
                    if (string.IsNullOrWhiteSpace(result))
                    {
                        _logger.Info("任务结果为空，跳过");
                        continue;
                    }

                    var fileName = Path.GetFileName(result);
                    // Hourly inventory increments carry a ten-digit hour key and are deferred so
                    // they land on top of the base inventory file; the base file name has no
                    // underscore, so it is imported here in the loop.
                    if (Regex.IsMatch(fileName, @"^ProductInventory_\d{10}\.csv$"))
                    {
                        _logger.Info(fileName + "是库存增量文件，跳过");
                        continue;
                    }

                    //写入数据库
                    ImportCsv(result);
                    _logger.Info(Path.GetFileName(result) + "导入成功");
                    //完成进度
                    var progress = (((dic.Count - tasks.Count) * 100) / dic.Count);

                    // Progress counts finished downloads: with 4 downloads, after the first
                    // completes tasks.Count is 3 and progress is (4 - 3) * 100 / 4 = 25. Blank or
                    // deferred results hit continue first, so those steps publish nothing.
                    _eventAggregator.GetEvent<DownLoadNotifyEvent>()
                        .Publish((complete: false, progress));
                }

                // ✅ 在循环结束后处理增量数据写入
                var incrInventoryFiles = Directory.GetFiles(DownLoadPath, "ProductInventory_*.csv")
                    .OrderBy(f => Path.GetFileNameWithoutExtension(f).Split('_').Last())
                    .ToArray();

                // All hour keys have ten digits, so sorting the suffix as text orders them oldest
                // first and later hours overwrite earlier rows through INSERT OR REPLACE; the
                // underscore in the search pattern keeps the base file from being imported twice.
                if (incrInventoryFiles.Length > 0)
                {
                    foreach (var file in incrInventoryFiles)
                    {
                        _logger.Info("开始处理库存增量文件：" + file);
                        ImportCsv(file); // 调用 writeData 写入数据库
                        _logger.Info(Path.GetFileName(file) + "导入成功");
                    }
                }

                // ✅ 最后统一处理等待版本（如主动要求生成的增量文件）
                await HandleWaitProcess(waitBuildInfos);

                Comelete();
            }
            catch (Exception ex)
            {
                // Any failure, including a faulted download, ends the sync here and still
                // publishes the same finished state as a normal completion.
                _logger.Error(ex, "初始化下载异常");
                _logger.Warn("由于初始化异常，因此直接关闭中断数据同步");
                _eventAggregator.GetEvent<DownLoadNotifyEvent>()
                    .Publish((complete: true, 100));
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Queues inventory files. limitTime starts three hours back as a yyyyMMddHH integer; if
        /// the base file exists, its version string replaces the limit and the base file is queued.
        /// If that string does not parse, TryParse leaves limitTime at zero, so the full three
        /// increments are queued. Then up to three hourly files are queued, counting back from the
        /// current hour key: limit H-5 and current H give total 5, capped to 3, so H, H-1 and H-2.
        /// A limit equal to or above the current key queues none.
        /// </summary>
        private async Task ProcessInventory(IDictionary<string, string> dic)
        {
            var nowDateTime = DateTime.Now;
            var baseFileName = GetInventoryBaseFileName();
           
            var limitTime = nowDateTime.ToString("yyyyMMddHH").ToInt() - 3;
            var basekExists = await _fileDownloader.ResourcesExists(baseFileName);
            if (basekExists)
            {
                (_, var TimeStrBase) = await _fileDownloader.GetVersion(baseFileName);
                int.TryParse(TimeStrBase, out limitTime);
                dic.Add(baseFileName, GetLocalPath(baseFileName));
            }
            else
            {
                _logger.Info("库存基础文件不存在");
            }

            // During the first 30 seconds of an hour, if the checked increment file is not found,
            // the previous hour is used as current, which shifts every queued increment back by
            // one.
            if (nowDateTime.Minute == 0 && nowDateTime.Second <= 30)
            {
                var _fileName = GetInventoryIncrFileName(nowDateTime.ToString("yyyyMMdd").ToInt());
                var exists = await _fileDownloader.ResourcesExists(_fileName);
                if (!exists) // 找不到就往推一个小时试试
                {
                    nowDateTime = nowDateTime.AddHours(-1);
                }
            }

            var dataNow = nowDateTime.ToString("yyyyMMddHH").ToInt();
            _logger.Info($"当前时间：{nowDateTime.ToString("yyyy-MM-dd HH:mm:ss")}，当前小时：{dataNow}");
            if (limitTime > dataNow)
            {
                return;
            }

            var total = dataNow - limitTime;
            var count = total >= 3 ? 3 : total;

            for (int i = 0; i < count; i++)
            {
                var fName = GetInventoryIncrFileName(dataNow - i);
                var local = GetLocalPath(fName);
                // GetLocalPath keeps only the file name of its argument, so passing the local path
                // gives the same result as passing the URL.
                dic.Add(fName, GetLocalPath(local));
            }
        }

        /// <summary>
        /// Base inventory URL for the current tenant and store; both ids go through Md5Util.Md5_16,
        /// as in every URL this class builds.
        /// </summary>
        private string GetInventoryBaseFileName()
        {
            var tenantIdMd5 = Md5Util.Md5_16(Global.UserInfo.user_info.tenantId.ToString());
            var storeIdMd5 = Md5Util.Md5_16(Global.UserInfo.user_info.storeId.ToString());
            return $"{ApplicationConfig.Goods_OSS_Address}{tenantIdMd5}/{storeIdMd5}/product/ProductInventory.csv";
        }

        /// <summary>
        /// Same folder as the base file with the number appended after an underscore; with a
        /// ten-digit hour key this is the form InitAsync's regex recognises.
        /// </summary>
        private string GetInventoryIncrFileName(int data)
        {
            var tenantIdMd5 = Md5Util.Md5_16(Global.UserInfo.user_info.tenantId.ToString());
            var storeIdMd5 = Md5Util.Md5_16(Global.UserInfo.user_info.storeId.ToString());

            return $"{ApplicationConfig.Goods_OSS_Address}{tenantIdMd5}/{storeIdMd5}/product/ProductInventory_{data.ToString()}.csv";
        }

        /// <summary>
        /// 并发循环批量查询数据库版本号
        /// </summary>
        private async Task ProcessTablesAsync(Dictionary<string, string> dic, List<WaitBuildInfo> waitBuildInfos)
        {
            // Table tasks write into thread-safe collections, which are copied into the caller's
            // plain collections only after every task has finished.
            var concurrentDic = new ConcurrentDictionary<string, string>();
            var concurrentWaitList = new ConcurrentBag<WaitBuildInfo>();

            // 构造并发任务
            var tasks = _tableNameDic.Select(dictionary =>
                ProcessTableSafeAsync(dictionary.Key, dictionary.Value, concurrentDic, concurrentWaitList)).ToArray();

            // This does not fault on table errors, because ProcessTableSafeAsync catches every
            // exception from its work.
            await Task.WhenAll(tasks);

            // 合并结果到原始字典
            foreach (var item in concurrentDic)
            {
                dic[item.Key] = item.Value;
            }

            waitBuildInfos.AddRange(concurrentWaitList);
        }

        /// <summary>
        /// NotFoundException is logged at info level with its message; any other exception is
        /// logged as an error. Neither reaches the caller.
        /// </summary>
        private async Task ProcessTableSafeAsync(string tableName,
            string moduleName,
            IDictionary<string, string> dic,
            ConcurrentBag<WaitBuildInfo> waitBuildInfos)
        {
            try
            {
                if (tableName.Equals(Inventory))
                {
                    // dic is the ConcurrentDictionary from ProcessTablesAsync; its IDictionary.Add
                    // is thread-safe and throws if the key is already present.
                    await ProcessInventory(dic);
                    return;
                }

                await ProcessSingleTableAsync(tableName, moduleName, dic, waitBuildInfos);
            }
            catch (Exception ex)
            {
                if (ex is NotFoundException)
                {
                    _logger.Info($"任务{tableName}操作失败,"+ex.Message);
                    return;
                }
                _logger.Error("任务" + tableName + "操作失败", ex);
            }
        }

        /// <summary>
        /// Chooses what to fetch for one table from its highest local version v and the pair read
        /// from the module's incremental file, versions as lower bound and timestamp as upper. A v
        /// of 0 takes the full CSV, lower &lt;= v &lt; upper takes the shared incremental CSV, v
        /// &lt; lower asks the server to build a file, and v above upper only logs. Example: lower
        /// 100, upper 200 gives the incremental file for v 150 and a build request for v 50; v
        /// exactly 200 matches no branch, so nothing is queued.
        /// </summary>
        private async Task ProcessSingleTableAsync(
            string tableName,
            string moduleName,
            IDictionary<string, string> dic, ConcurrentBag<WaitBuildInfo> waitBuildInfos
        )
        {
            //首先查询本地是否存在数据，如果存在数据，则版本号基于本地数据库版本号，不存在则基于0，此时直接访问全量数据资源地址进行下载
            await _dbQuerySemaphore.WaitAsync();
            long version;
            try
            {
                // Only this local query is serialised; the remote calls below run concurrently
                // with other tables.
                version = GetCurrentVersion(tableName);
            }
            finally
            {
                // 立即释放许可，不持有连接
                _dbQuerySemaphore.Release();
            }

            if (version == 0) //全量下载上传
            {
                var downUrl = GetDownUrl(DownLoadType.Csv, moduleName);
                var localPath = GetLocalPath(downUrl);
                dic.Add(downUrl, localPath);
            }
            else
            {
                //检查OSS数据是否符合条件
                var incrCsvDataUrl = GetDownUrl(DownLoadType.IncrCsv, moduleName);

                //获取远程文件的增量数据
                var (versions, timestamp) = await _fileDownloader.GetVersion(incrCsvDataUrl);
                // A blank value in either part skips the table for this run without queuing
                // anything.
                if (string.IsNullOrWhiteSpace(versions) || string.IsNullOrWhiteSpace(timestamp))
                {
                    _logger.Info(tableName + "获取version失败");
                    return;
                }


                if (version >= versions.ToLong(0) && version < timestamp.ToLong(0)) //收集增量地址
                {
                    //当前版本号在增量CSV文件中间,则收集增量csv，下载。
                    var localPath = GetLocalPath(incrCsvDataUrl);
                    dic.Add(incrCsvDataUrl, localPath);
                }
                else if (version < versions.ToLong(0))
                {
                    //本地数据库版本比增量文件的版本还低，则主动请求生成增量csv更新
                    var result = await BuildDataIncrAsync(version, moduleName);
                    // A response with Success false leaves the table untouched and logs nothing.
                    if (result.Success)
                    {
                        if (result.ActualData == null)
                        {
                            _logger.Info("主动请求增量文件IncrDataResult返回空");
                            return;
                        }

                        if (result.ActualData.IncrDataResult.Count == 0)
                        {
                            _logger.Info("主动请求增量文件IncrDataResult返回无元素");
                            return;
                        }

                        // Only the first result is read, matching the single module sent in the
                        // request.
                        var incr = result.ActualData.IncrDataResult.FirstOrDefault();
                        //01 表示请求生成增量文件
                        if (incr.ResultCode == "01")
                        {
                            // The file name is built from the server's response fields rather than
                            // moduleName, so the download follows the module and version range the
                            // server reports.
                            var incrDataUrl = GetDownUrl(DownLoadType.IncrDataCsv, incr.DownloadDataType,
                                incr.CurrVersion,
                                incr.LatestVersion);
                            var localPath = GetLocalPath(incrDataUrl);

                            dic.Add(incrDataUrl, localPath);
                        }
                        else if (incr.ResultCode == "02")
                        {
                            _logger.Info("主动请求增量文件返回无更新");
                        }
                        else if (incr.ResultCode == "03")
                        {
                            // Code 03 defers the module to HandleWaitProcess, which runs after all
                            // other downloads and imports; Now records when the deferral happened.
                            waitBuildInfos.Add(new WaitBuildInfo
                            {
                                Version = version,
                                ModuleName = moduleName,
                                Now = DateTime.Now
                            });
                        }
                        else
                        {
                            _logger.Info("主动请求增量文件返回状态码" + incr.ResultCode + "没有对应实现");
                        }
                    }
                }
                else if (version > timestamp.ToLong(0))
                {
                    _logger.Info($"出现了不应该的逻辑，Version :{version}，latest={timestamp}");
                }
            }
        }

        /// <summary>
        /// For each deferred module reached within 2000 ms of its Now, waits one second and then
        /// makes up to five build requests. A response of 01 downloads and imports the file at
        /// once, 03 waits two more seconds and retries, and any other code ends the attempts.
        /// Entries reached later than 2000 ms get no request at all, and a response with Success
        /// false uses up an attempt with no delay.
        /// </summary>
        private async Task HandleWaitProcess(List<WaitBuildInfo> waitBuildInfos)
        {
            if (!waitBuildInfos.Any())
            {
                return;
            }

            for (int i = 0; i < waitBuildInfos.Count; i++)
            {
                var dateTime = DateTime.Now;
                var info = waitBuildInfos[i];
                if (dateTime.Subtract(info.Now).TotalMilliseconds < 2000)
                {
                    await Task.Delay(1000);
                    //主动请求增量文件
                    for (int j = 0; j < 5; j++)
                    {
                        var result = await BuildDataIncrAsync(info.Version, info.ModuleName);
                        if (result.Success)
                        {
                            if (result.ActualData == null)
                            {
                                _logger.Info("轮询-主动请求增量文件IncrDataResult返回空");
                                break;
                            }

                            if (result.ActualData.IncrDataResult.Count == 0)
                            {
                                _logger.Info("轮询-主动请求增量文件IncrDataResult返回无元素");
                                break;
                            }

                            var incr = result.ActualData.IncrDataResult.FirstOrDefault();
                            if (incr.ResultCode == "02")
                            {
                                _logger.Info("轮询-主动请求增量文件，返回无更新");
                                break;
                            }
                            else if (incr.ResultCode == "03") //继续等待，然后再次请求
                            {
                                _logger.Info("轮询-中主动请求增量文件,发现还在生成中，因此继续等待");
                                await Task.Delay(2000);
                            }
                            else if (incr.ResultCode == "01") //请求下载
                            {
                                var url = GetDownUrl(DownLoadType.IncrDataCsv, incr.DownloadDataType, incr.CurrVersion,
                                    incr.LatestVersion);
                                var path = GetLocalPath(url);
                                var task = _fileDownloader.DownloadFileAsync(url, path);
                                // The single download is awaited directly and its returned path
                                // imported, without the progress events InitAsync publishes.
                                var completedTask = await task;

                                Console.WriteLine($"轮询-任务完成，结果：{result}");
                                ImportCsv(completedTask);
                                _logger.Info(Path.GetFileName(path) + "导入成功");
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Publishes the finished state (true, 100) and logs the time since InitAsync restarted the
        /// stopwatch.
        /// </summary>
        private void Comelete()
        {
            _eventAggregator.GetEvent<DownLoadNotifyEvent>()
                .Publish((true, 100));
            var time = _stopWatch.ElapsedMilliseconds;
            _logger.Info($"所有商品文件导入成功，商品下载、加载共计耗时{time}ms");
        }

        /// <summary>
        /// 根据本地数据词典中的属性版本方式，请求IOT给于增量更新
        /// </summary>
        /// <param name="version"></param>
        /// <param name="moduleName"></param>
        public async Task<IncrProductResponseData> BuildDataIncrAsync(long version, string moduleName)
        {
            //定义字典
            var dic = new Dictionary<string, string>
            {
                { "Authorization", Global.UserInfo.loginToken }
            };
            // Sends a one-item data array carrying the module name and local version, with the
            // login token in the Authorization header. The response is read as
            // IncrProductResponseData, whose first IncrDataResult entry callers check for codes
            // 01, 02 and 03.
            var body = new
            {
                tenantId = Global.UserInfo.user_info.tenantId.ToString(),
                data = new[]
                {
                    new
                    {
                        version = version,
                        incrDataName = moduleName
                    }
                }
            };

            //传参
            var str = JsonConvert.SerializeObject(body);
            var response = await MiveDorHttpClient.SendAsync(HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/api/incr/productData"), str
                , dic);
            return response.GetObject<IncrProductResponseData>();
        }

        /// <summary>
        /// Deletes only top-level files in Downloads. Directory.GetFiles throws if the folder is
        /// missing, but both callers reach this only after queuing at least one path through
        /// GetLocalPath, which creates it.
        /// </summary>
        private void ClearDownLoads()
        {
            //清空下载目录
            string[] files = Directory.GetFiles(DownLoadPath);
            foreach (string file in files)
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Clears thirteen tables in one multi-statement call, including pos_product_OrderList,
        /// which is not among the tables this class syncs.
        /// </summary>
        public void DeleteAllData()
        {
            string query = @"
                delete from pos_product;
                delete from pos_product_brand;
                delete from pos_product_category;
                delete from pos_product_code; 
                delete from pos_product_contact;
                delete from pos_product_extra;
                delete from pos_product_image;
                delete from pos_product_spec;
                delete from pos_product_store_relation;
                delete from pos_product_unit;
                delete from product_category_relation;
                delete from pos_product_OrderList;
                delete from pos_supplier; 
        ";

            _db.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Called by WriteData before a full import, with the table name DBHelper.GetTableName
        /// gives for the entity type.
        /// </summary>
        public void DeleteData(string tableName)
        {
            string query = "delete from " + tableName;
            _db.ExecuteNonQuery(query);
        }

        #region IOT下载推送商品文件写入数据库

        /// <summary>
        /// Imports every file now in Downloads in the order Directory.GetFiles returns them, which
        /// is not guaranteed to be sorted. Each file's failure is logged so the rest still run;
        /// afterwards the shared stopwatch is stopped and the two refresh events are published. No
        /// progress event is sent on this path.
        /// </summary>
        private void ImportData()
        {
            string[] files = Directory.GetFiles(DownLoadPath);
            if (files.Length == 0)
            {
                _logger.Info("没有需要导入的数据");
                return;
            }

            for (int i = 0; i < files.Length; i++)
            {
                try
                {
                    ImportCsv(files[i]);
                }
                catch (Exception e)
                {
                    _logger.Error(files[i] + "导入失败", e);
                }

                var _ = (((i + 1) * 100) / (files.Length + 1));
            }

            _stopWatch.Stop();
            _logger.Info($"IOT推送商品同步执行完成，{files.Length}个文件导入成功，商品下载、加载共计耗时{_stopWatch.ElapsedMilliseconds}ms");

            //2024-04-20 当推送库存变化时，推送所有商品更新，目的是为了兼容wpf老版本的商品sku刷新机制，库存变化就会导致sku变化，因此需要更新sku
            _eventAggregator.GetEvent<RefreshProductListEvent>().Publish(true);
            _eventAggregator.GetEvent<RefreshProductEvent>().Publish("IOT推送");
        }

        private void ImportCsv(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }

            // The closed WriteData<T> is built once per entity type and cached, because T is known
            // only from the file mapping at run time. _writeDataMethod comes from
            // Type.GetMethod(string), which finds only public methods and fails on overloads, so
            // WriteData must stay public and single. Failures are logged with their message and
            // not rethrown.
            try
            {
                // 1. 获取文件对应的实体类型
                Type entityType = _productFileMapping.GetRegisteredType(fileName);

                // 2. 获取或创建 WriteData<T> 的泛型方法
                MethodInfo genericMethod = _writeDataGenericMethodCache.GetOrAdd(
                    entityType,
                    t => _writeDataMethod.MakeGenericMethod(t)
                );

                // 3. 动态调用泛型方法
                genericMethod.Invoke(this, parameters: new object[] { fileName });
            }
            catch (Exception ex)
            {
                // 可选：记录日志
                _logger.Error($"读取Csv写入到数据库（反射调用）失败：{ex.Message}");
            }
        }

        /// <summary>
        /// 读取文件，并插入数据库 - 关键源码
        /// </summary>
        /// <param name="fileName"></param>
        public void WriteData<T>(string fileName) where T : class
        {
            // Streams the CSV into batches of BatchSize (2000) records, and BatchInsert writes
            // each batch in its own transaction. With the validation callbacks set to null,
            // headers or fields missing from the file do not throw. A full (Csv) file first clears
            // the table in a separate statement outside the batch transactions; incremental files
            // merge into existing rows through INSERT OR REPLACE.
            try
            {
                var config = new CsvConfiguration(CultureInfo.InvariantCulture)
                {
                    Encoding = Encoding.UTF8, HeaderValidated = null,
                    MissingFieldFound = null, HasHeaderRecord = true
                };

                if (_productFileMapping.GetDownLoadType(fileName) == DownLoadType.Csv)
                {
                    var tableType = typeof(T);
                    string tableName = _db.GetTableName(tableType);
                    //先清空原有数据
                    DeleteData(tableName);
                }

                using (var reader = new StreamReader(fileName))
                using (var csv = new CsvReader(reader, config))
                {
                    // An empty field is written as NULL, which the typed readers (bool, DateTime) leave at their default.
                    csv.Context.TypeConverterOptionsCache.GetOptions<string>().NullValues.Add(string.Empty);
                    var batch = new List<T>();
                    while (csv.Read())
                    {
                        try
                        {
                            // A row that fails to convert is logged and dropped, and reading
                            // continues with the next row.
                            var record = csv.GetRecord<T>();
                            batch.Add(record);

                            // 每 BatchSize 条提交一次事务
                            if (batch.Count >= BatchSize)
                            {
                                BatchInsert(batch);
                                batch.Clear();
                            }
                        }
                        catch (Exception e)
                        {
                            // The logged number is the position within the current batch: once
                            // 2000 rows have been flushed, a failure on file row 2003 is reported
                            // as 3.
                            _logger.Error($"读取数据失败，当前数据行：{batch.Count + 1}", e);
                        }
                    }

                    // 提交剩余数据
                    if (batch.Count > 0)
                    {
                        // This flushes the final partial batch, such as the last 500 rows of a
                        // 4500-row file.
                        BatchInsert(batch);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(fileName + "导入失败", ex);
            }
        }

        #endregion IOT下载推送商品文件写入数据库

        /// <summary>
        /// Writes one batch through one connection, one transaction and one parameterised command,
        /// rebinding parameter values for each record. Any error rolls back the whole batch and is
        /// logged without rethrowing, so WriteData moves on to the next batch. A null record or
        /// null property value is written as DBNull.
        /// </summary>
        private void BatchInsert<T>(IList<T> datas) where T : class
        {
            if (datas.Count == 0)
            {
                return;
            }

            var type = typeof(T);
            string tableName = _db.GetTableName(type);

            // 2. 获取可插入的属性（带缓存）
            var properties = GetInsertableProperties(type);
            _logger.Info($"开始批量插入{tableName}，共{datas.Count}条记录");
            using (var connection = _db.CreteConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // Column names are the property names, so every insertable property of T
                        // must match a column in its table.
                        using (var cmd = new SqliteCommand(BuildInsertCommand(type, properties).Item1,
                                   connection,
                                   transaction))
                        {
                            // 展开SQL语句，得到INSERT OR REPLACE INTO pos_product_contact(contactCompany,contactName,...) VALUES(@contactCompany,@contactName,...)
                            cmd.Prepare();

                            foreach (var property in properties)
                            {
                                // Parameters are created once with DBNull values; only their Value
                                // changes per row.
                                cmd.Parameters.AddWithValue("@" + property.Name, DBNull.Value);
                                //添加参数
                            }


                            //属性赋值
                            foreach (var t in datas)
                            {
                                foreach (var prop in properties) //可写属性
                                {
                                    object value = DBNull.Value;
                                    if (t != null)
                                    {
                                        value = prop.GetValue(t);
                                    }

                                    cmd.Parameters["@" + prop.Name].Value = value ?? DBNull.Value;
                                }

                                cmd.ExecuteNonQuery();
                            }
                        }

                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        transaction.Rollback();
                        _logger.Error(e, "批量插入" + tableName + "失败");
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        private (string, IEnumerable<PropertyInfo>) BuildInsertCommand(Type type, List<PropertyInfo> properties)
        {
            var columns = new StringBuilder();
            var values = new StringBuilder();

            foreach (var prop in properties)
            {
                columns.Append($"{prop.Name},");
                values.Append($"@{prop.Name},");
            }

            columns.Length--;
            values.Length--;
            var sql =
                $"INSERT OR REPLACE INTO {_db.GetTableName(type)} ({columns}) VALUES ({values})";
            return (sql, properties);
        }

        /// <summary>
        /// 缓存每种类型的可写属性，避免重复反射
        /// </summary>
        private List<PropertyInfo> GetInsertableProperties(Type type)
        {
            // Keeps public instance properties whose type is not IEnumerable, so lists and byte
            // arrays are left out, while string is kept even though it implements IEnumerable. The
            // list is cached per type in a static dictionary shared by every instance.
            return _propertyCache.GetOrAdd(type, t =>
                t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p =>
                        !typeof(System.Collections.IEnumerable).IsAssignableFrom(p.PropertyType) ||
                        p.PropertyType == typeof(string)
                    )
                    .ToList());
        }

        /// <summary>
        /// Builds the remote URL under the hashed tenant and store folders. For module Product, Csv
        /// gives Product.csv, IncrCsv gives Product_incrData.csv, and IncrDataCsv with versions 5
        /// and 9 gives Product_5_9.csv. A blank name, or blank versions for IncrDataCsv, throws
        /// ArgumentNullException; any other type throws NotImplementedException.
        /// </summary>
        public string GetDownUrl(DownLoadType downLoadType, string fileName, string currVersion = "",
            string latestVersion = "")
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            if (downLoadType == DownLoadType.IncrDataCsv)
            {
                if (string.IsNullOrWhiteSpace(currVersion))
                {
                    throw new ArgumentNullException(nameof(currVersion));
                }

                if (string.IsNullOrWhiteSpace(latestVersion))
                {
                    throw new ArgumentNullException(nameof(latestVersion));
                }
            }


            var tenantIdMd5 = Md5Util.Md5_16(Global.UserInfo.user_info.tenantId.ToString());
            var storeIdMd5 = Md5Util.Md5_16(Global.UserInfo.user_info.storeId.ToString());

            // {tenantId}/{storeId}/product/
            if (downLoadType == DownLoadType.Csv)
            {
                return $"{ApplicationConfig.Goods_OSS_Address}{tenantIdMd5}/{storeIdMd5}/product/{fileName}.csv";
            }

            if (downLoadType == DownLoadType.IncrCsv)
            {
                return $"{ApplicationConfig.Goods_OSS_Address}{tenantIdMd5}/{storeIdMd5}/product/{fileName}_incrData.csv";
            }

            if (downLoadType == DownLoadType.IncrDataCsv)
            {
                return
                    $"{ApplicationConfig.Goods_OSS_Address}{tenantIdMd5}/{storeIdMd5}/product/{fileName}_{currVersion}_{latestVersion}.csv";
            }

            throw new NotImplementedException("未实现的下载类型");
        }

        /// <summary>
        /// Returns the table's highest version, or 0 by way of ToLong(0). ProcessSingleTableAsync
        /// answers a 0 with a full download.
        /// </summary>
        public long GetCurrentVersion(string tableName)
        {
            string query = $"select version from {tableName} order by version desc limit 1";

            var val = _db.ExecuteScalar(query);
            return val.ToLong(0);
        }

        /// <summary>
        /// Only the last URL segment is kept, so two URLs ending in the same file name share one
        /// local path. The folder is created here if missing.
        /// </summary>
        private string GetLocalPath(string url)
        {
            var name = Path.GetFileName(url);
            string localpath = Path.Combine(DownLoadPath, name);

            if (!Directory.Exists(Path.GetDirectoryName(localpath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(localpath));
            }

            return localpath;
        }

        /// <summary>
        /// Static, so it serialises InitAsync and NotifyProductUpdateAsync across all instances in
        /// the process; it is not reentrant, so calling either method from inside the other would
        /// wait forever.
        /// </summary>
        private static SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        // 限制同一时间只有一个查询使用DB连接
        private static readonly SemaphoreSlim _dbQuerySemaphore = new SemaphoreSlim(1, 1);

        #region 局部增量更新

        /// <summary>
        /// 收到mq消息推送，会在线程里调用此方法
        /// </summary>
        /// <param name="incrInfos"></param>
        /// <returns></returns>
        public async Task NotifyProductUpdateAsync(List<IotNotifyProductIncrInfoDto> incrInfos)
        {
            // Continuations here run without capturing the caller's synchronisation context.
            await _semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                _logger.Info("收到mq消息推送，准备增量更新商品信息");
                if (!incrInfos.IsNotNullAndEmpty())
                {
                    _logger.Info("没有增量更新商品信息");
                    return;
                }

                var dic = new Dictionary<string, string>();
                var stopWatch = Stopwatch.StartNew();
                foreach (var incrInfo in incrInfos) //循环列表
                {
                    // Finds the table whose module name matches the message tag; that name is then
                    // used to query the local version.
                    var name = _tableNameDic
                        .Where(item => item.Value == incrInfo.downloadDataTagName)
                        .Select(item => item.Key)
                        .FirstOrDefault();

                    //查询当前本地商品表的版本号
                    var version = GetCurrentVersion(name);

                    //如果本地版本号在 min 至 latest之间，则下载这个增量文件
                    if (version >= incrInfo.minVersion && version <= incrInfo.latestVersion)
                    {
                        // Here the upper bound is inclusive, so a local version equal to
                        // latestVersion still downloads the shared incremental file.
                        var url = GetDownUrl(DownLoadType.IncrCsv, incrInfo.downloadDataTagName);
                        //获取本地地址
                        var localPath = GetLocalPath(url);
                        dic.Add(url, localPath);
                        continue;
                    }

                    //如果本地版本号在 min 前，则请求iot服务器生成增量文件，iot回复后在下载那个增量文件
                    //如果本地版本号比latest还大，属于不可能出现的情况
                    if (version < incrInfo.minVersion)
                    {
                        _logger.Info(incrInfo.fileName + "当前本地版本低于csv版本，即将准备请求生成增量csv更新");
                        // The module name sent to the server is the pushed file name minus
                        // "_incrData.csv", so Product_incrData.csv gives Product.
                        var moduleName = incrInfo.fileName.Replace("_incrData.csv", "");
                        var result = await BuildDataIncrAsync(version, moduleName).ConfigureAwait(false);
                        // A null or failed response, or one with no results, skips this tag
                        // without logging.
                        if (result is not null && result.Success && result.ActualData?.IncrDataResult?.Count > 0)
                        {
                            var incr = result.ActualData.IncrDataResult.FirstOrDefault();
                            //01 表示请求生成增量文件
                            if (incr.ResultCode == "01")
                            {
                                var incrDataUrl = GetDownUrl(DownLoadType.IncrDataCsv, incr.DownloadDataType,
                                    incr.CurrVersion,
                                    incr.LatestVersion);
                                var localPath = GetLocalPath(incrDataUrl);
                                dic.Add(incrDataUrl, localPath);
                            }
                            else if (incr.ResultCode == "02")
                            {
                                _logger.Info("iot主动请求增量" + incrInfo.fileName + "文件返回无更新");
                            }
                            else if (incr.ResultCode == "03")
                            {
                                var waits = new List<WaitBuildInfo>();
                                waits.Add(new WaitBuildInfo
                                {
                                    Version = version,
                                    ModuleName = moduleName,
                                    Now = DateTime.Now
                                });
                                // The wait entry is handled at once with a fresh timestamp, so it
                                // passes HandleWaitProcess's 2000 ms check; that download is
                                // imported immediately and never enters dic.
                                await HandleWaitProcess(waits).ConfigureAwait(false);
                            }
                            else
                            {
                                _logger.Info(incrInfo.fileName + "主动请求增量文件返回状态码" + incr.ResultCode + "没有对应实现");
                            }
                        }
                    }
                    else
                    {
                        //本地版本比增量文件的版本还高，按理不会出现这种情况
                        _logger.Info(
                            $"iot出现了不应该的逻辑，{incrInfo.fileName}本地比增量文件大，本地Version :{version}，latest={incrInfo.latestVersion}");
                    }
                }

                // When every tag was skipped or handled through a wait, this returns before
                // ImportData, so the refresh events are not published.
                if (dic.Count == 0)
                {
                    _logger.Info("iot推送的列表中没有符合条件的数据");
                    return;
                }

                //清空下载目录
                ClearDownLoads();

                //开始下载-这个接口会自动去处理下载重试的问题
                await _fileDownloader.DownloadFilesAsync(dic).ConfigureAwait(false);

                //写入数据库
                stopWatch.Stop();
                // ImportData reads the whole Downloads folder rather than dic, so the
                // ClearDownLoads call above keeps older files out of this import.
                ImportData();
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed; the finally block releases the semaphore so the
                // next sync can start.
                _logger.Error(e, "iot下载商品数据失败，" + e.Message);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        #endregion 局部增量更新
    }
}
