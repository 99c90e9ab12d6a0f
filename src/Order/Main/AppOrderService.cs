using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Models;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Cashier.Dtos.Order;
using Cashier.Dtos.Param;
using Cashier.Dtos.Pay;
using Cashier.Dtos.Statistics;
using Dapper;
using Infrastructure;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Mapster;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Order.Core.Extensions;
using Order.Core.Interfaces;
using Order.Core.Models.OrderEntitys;
using Order.Core.Models.Response;
using DBHelper = Order.Data.Helper.DBHelper;
using Order.Main.Http;
using Order.Main.Models.Http.Request;
using Order.Main.Models.Http.Response;
using Order.Main.Service;
using Order.Service;
using Prism.Events;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Order.Main
{
    public partial class AppOrderService : IAppOrderService
    {
        /// <summary>
        /// Many methods below catch exceptions and report them here instead of rethrowing, so the
        /// log is often the only trace of a failure.
        /// </summary>
        private readonly ILsLogger _logger;
        /// <summary>
        /// Event bus; SetMobilePaySuccess publishes OrderFlowChangeEvent on it once the local flow
        /// has been written.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Runs every SQL string built in this class against the local order database, from the
        /// creation script to the pruning and statistics queries.
        /// </summary>
        private readonly DBHelper _dBHelper;
        /// <summary>
        /// Reads the embedded creation and upgrade scripts found under ResourceModule.
        /// </summary>
        private readonly IResourceService _resourceService;
        private readonly Order.Model.DAL.EntityBaseDAL<DictionaryTable> _dictionaryTableDal;
        /// <summary>
        /// Owner of the current in-memory order (header, extension, details, flows and discounts);
        /// most members here forward to it or read its state.
        /// </summary>
        private readonly OrderService _orderService;
        /// <summary>
        /// Receipt printing; Print, SharePayPrePrint and PrintOrderInfoByServiceData forward to it.
        /// </summary>
        private readonly OrderPrintService _orderPrintService;
        /// <summary>
        /// Payment channel queries used by IsOrderPaySuccess: school pay, N7 pre-pay or the normal
        /// query.
        /// </summary>
        private readonly PayService _payService;
        /// <summary>
        /// Used in QueryOrderSourceList to resolve OrderDetailsService at call time rather than
        /// through the constructor.
        /// </summary>
        private readonly IContainerProvider _containerProvider;
        /// <summary>
        /// Sends the warning raised when cart items arrive while the current order is being paid.
        /// </summary>
        private readonly IWaringNotice _waringNotice;

        /// <summary>
        /// The constructor only stores the injected services; the database is not touched until
        /// PrepareDb or another member runs.
        /// </summary>
        public AppOrderService(ILsLogger logger, IContainerProvider containerProvider, IEventAggregator eventAggregator, DBHelper dBHelper, IResourceService resourceService, Order.Model.DAL.EntityBaseDAL<DictionaryTable> dictionaryTableDal, OrderService orderService, OrderPrintService orderPrintService, PayService payService, IWaringNotice waringNotice)
        {
            _waringNotice = waringNotice;
            _logger = logger;
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _dBHelper = dBHelper;
            _resourceService = resourceService;
            _dictionaryTableDal = dictionaryTableDal;
            _orderService = orderService;
            _orderPrintService = orderPrintService;
            _payService = payService;
        }
        /// <summary>
        /// Path relative to Global.LocalAppDataPath; PrepareDb tests it for existence and Backup
        /// copies it.
        /// </summary>
        public const string OrderDataFilePath = "data/db/order.db";
        public const string ResourceModule = "Order.Infrastructure";
        /// <summary>
        /// Resource path of the script InitDataBase runs to create a new database.
        /// </summary>
        public const string OrderDataSqlPath = "Resources.init.order_init.sql";
        /// <summary>
        /// Resource folder listed by Upgrade; GetSqlFilesForUpgrade reads each script's version
        /// from its name.
        /// </summary>
        public const string UpgradeSqlPath = "Resources.upgrade";
        /// <summary>
        /// Backup folder under Global.LocalAppDataPath, created by Backup on first use; it is
        /// joined with a backslash.
        /// </summary>
        public const string BackupPath = @"data\backup";

        /// <summary>
        /// 订单特殊売卖操作时使用的锁
        /// </summary>
        private static readonly object _addProductLock = new object();

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubles every single quote so the value can sit inside a single-quoted SQL literal,
            // so a'b becomes a''b. Null stays null, and an interpolated null adds no text, so the
            // literal becomes ''.
            return value?.Replace("'", "''");
        }

        #region 数据库
        /// <summary>
        /// 准备数据库订单数据
        /// </summary>
        public void PrepareDb()
        {
            // An existing file is upgraded in place on the calling thread. A missing file is
            // created by the script on a background task, so the caller returns before the
            // database exists.
            try
            {
                //应用全局共享数据库是否存在
                bool IsDbCoomonNoExist = FileUtil.NotExists(Path.Combine(Global.LocalAppDataPath, OrderDataFilePath));
                // IsDbCoomonNoExist is true when the file is missing, so the negated test selects
                // the existing-database path.
                if (!IsDbCoomonNoExist)
                {
                    Upgrade();
                    DataTransfer();
                }
                else
                {
                    //异步预加载数据库
                    Task.Run(() =>
                    {
                        // The creation script and DataTransfer run inside the task. An exception
                        // thrown there does not reach the catch below, which covers only the
                        // synchronous code.
                        InitDataBase();

                        // 历史数据迁移
                        DataTransfer();
                    });
                }
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so start-up goes on even if the database
                // could not be prepared.
                _logger.Error("准备data/db/order.db数据库出错", e);
            }
            finally
            {
                // Runs on both paths. On the new-database path the task is not awaited, so this
                // can run before or during the creation script.
                _dBHelper.ExecuteOptimize();
            }
        }
        /// <summary>
        /// 历史数据迁移
        /// </summary>
        public void DataTransfer()
        {
        }
        /// <summary>
        /// Turns a version label into an int by dropping v, V and dots and parsing the digits that
        /// are left. For example, "v1.0.5" becomes "105", which is 105.
        /// </summary>
        private int GetVersionNum(string versionName)
        {
            // A blank label counts as version 0.
            if (string.IsNullOrWhiteSpace(versionName))
            {
                return 0;
            }
            // Only the digits survive, so two labels compare as the integers formed by joining
            // their digits.
            versionName = versionName.Replace("v", "").Replace("V", "").Replace(".", "");
            return versionName.ToInt();
        }
        /// <summary>
        /// 首次创建数据库
        /// </summary>
        protected void InitDataBase()
        {
            // 读入创建脚本
            string sql = _resourceService.ReadTextResource(ResourceModule, OrderDataSqlPath);
            // The whole creation script goes to ExecuteNonQuery in one call with no version check;
            // PrepareDb calls this only when the database file is missing.
            _logger.Info("【订单】准备执行sql创建数据库");
            // 执行创建脚本
            int result = _dBHelper.ExecuteNonQuery(sql, null);
            // The value logged is whatever ExecuteNonQuery reported for the whole batch.
            _logger.Info($"【订单】数据库创建成功，sql执行结果：{result}");
        }
        /// <summary>
        /// 执行升级前先备份原数据库文件
        /// </summary>
        protected void Backup()
        {
            // Any failure is logged and swallowed, so Upgrade goes on running scripts even when no
            // backup was made.
            try
            {
                // The source is the live database file the upgrade scripts are about to change.
                var origin = Path.Combine(Global.LocalAppDataPath, OrderDataFilePath);
                // The file name carries the local time down to the second
                // (order_yyyy-MM-dd_HHmmss.db), so backups taken in different seconds get
                // different names.
                var dest = Path.Combine(Global.LocalAppDataPath,
                    $"{BackupPath}\\order_{DateTime.Now.ToString("yyyy-MM-dd_HHmmss")}.db");

                var backupDir = Path.Combine(Global.LocalAppDataPath, BackupPath); //目录
                // The backup folder is created on the first backup.
                if (!Directory.Exists(backupDir))
                {
                    Directory.CreateDirectory(backupDir);
                }

                // Overwrite is on, so a second backup within the same second replaces the first
                // instead of throwing.
                System.IO.File.Copy(origin, dest, true);

                _logger.Info($"成功备份数据库至：{dest}");
            }
            catch (Exception e)
            {
                _logger.Error("备份数据库出错：" + e.Message);
            }
        }

        /// <summary>
        /// Reads SQLite's user_version header value; GetSqlFilesForUpgrade keeps only scripts whose
        /// version is above it.
        /// </summary>
        protected int GetDbVersion()
        {
            return _dBHelper.ExecuteScalar("PRAGMA USER_VERSION").ToInt();
        }

        /// <summary>
        /// 排序升级资源文件
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        protected List<string> GetSqlFilesForUpgrade(List<string> list)
        {
            // Collects (resource name, parsed version) pairs for scripts newer than the database.
            var newerFiles = new List<Tuple<string, int>>();
            // Every listed resource goes through the same name reduction, even one that does not
            // follow the naming pattern.
            foreach (var item in list)
            {
                // Reduces a resource name to its version label. A name such as
                // Order.Infrastructure.Resources.upgrade.order_v1.0.5.sql loses ".sql", the
                // module-and-folder prefix and ".order_", which leaves v1.0.5. With no backslash,
                // LastIndexOf gives -1, so the whole name is used.
                var file = item.Substring(item.LastIndexOf('\\') + 1)
                    .Replace(".sql", "")
                    .Replace("Order.Infrastructure.Resources.upgrade", "")
                    .Replace(".order_", "")
                    ;
                // For the example name, the parsed version is 105.
                var version = GetVersionNum(file);
                // GetDbVersion is queried again for each file. A script whose version is equal to
                // or below the database version is skipped, so running Upgrade again does not
                // reapply it.
                if (version > GetDbVersion())
                {
                    newerFiles.Add(Tuple.Create(item, version));
                }
            }

            // Scripts are sorted by version in ascending order (103 runs before 105), whatever
            // order the resource list had.
            return newerFiles.OrderBy(o => o.Item2).Select(o => o.Item1).ToList();
        }
        /// <summary>
        /// 升级数据库
        /// </summary>
        protected void Upgrade()
        {
            // This value is read only for the log line; the selection below reads the version
            // again per file.
            int dbVersion = GetDbVersion();
            List<string> subFiles = _resourceService.GetFileList(ResourceModule, UpgradeSqlPath);
           
            // An empty script folder ends the upgrade here, before any backup is taken.
            if (subFiles.Count == 0)
            {
                _logger.Info("当前数据库已是最新，无需升级");
                return;
            }

            // Only scripts newer than the database remain, oldest first.
            var upgradeFiles = GetSqlFilesForUpgrade(subFiles);
            // No newer scripts means no backup and no log entry.
            if (upgradeFiles.Count <= 0)
            {
                return;
            }

            // The log records the starting version, how many resources were found and the scripts
            // chosen.
            var log =
                $"准备升级数据库，升级前Db版本：{dbVersion},从升级脚本目录[{UpgradeSqlPath}]共读取到了{subFiles.Count}个文件,升级文件为{string.Join(",", upgradeFiles)}";
            _logger.Info(log);

            // 备份，以防万一，执行升级
            Backup();
            // A failing script is logged and the upgrade stops there.
            foreach (var file in upgradeFiles)
            {
                try
                {
                    // Strips the module prefix so the path is relative to ResourceModule:
                    // Order.Infrastructure.Resources.upgrade.x.sql becomes
                    // Resources.upgrade.x.sql.
                    string resourcePath = file.Replace("Order.Infrastructure.", "");
                    // If reading the resource throws, the outer handler logs it and the loop moves
                    // on to the next script.
                    string sql = _resourceService.ReadTextResource(ResourceModule, resourcePath);
                    _logger.Info($"开始执行数据升级脚本[{resourcePath}]");

                    try
                    {
                        // Each script runs as one batch through ExecuteNonQuery.
                        _dBHelper.ExecuteNonQuery(sql);
                        _logger.Info($"执行数据升级脚本[{file}]成功");
                    }
                    catch (Exception e)
                    {
                        _logger.Error($"以ADO方式执行升级脚本[{resourcePath}]失败", e);
                        // Returning here skips the remaining scripts and the completion log line;
                        // scripts already run stay applied, and the backup holds the earlier
                        // state.
                        return;
                    }
                }
                catch (Exception e)
                {
                    _logger.Error($"升级数据库，执行升级脚本[{file}]出错", e);
                }
            }
            // Reached when no script failed to execute.
            _logger.Info($"数据库升级完毕");
        }
        /// <summary>
        /// 订单数据只保存最近3个月的
        /// </summary>
        public void ClearOrderData()
        {
            // The whole cleanup runs in one try. Rows deleted by earlier batches stay deleted if a
            // later step throws.
            try
            {
                // The newest order by createDate is the reference point, not the current clock. If
                // the newest order was created at time T, orders before T minus 90 days are
                // removed.
                string sqlMax = $"select * from symedor_order order by createDate desc limit 1";
                var orderModel = _dBHelper.SelectOne<SymeDorOrder>(sqlMax);
                // An empty order table leaves nothing to prune.
                if (orderModel == null)
                {
                    return;
                }
                // Convert.ToDateTime throws on unreadable text, and the catch below then ends the
                // cleanup.
                DateTime time = Convert.ToDateTime(orderModel.CreateDate);
                // The cutoff is formatted by ToDateTimeString and placed into the queries below as
                // a quoted literal.
                string time90 = time.AddDays(-90).ToDateTimeString();
                //获取三个月之前的订单号
                string sql = $@"select orderNo from symedor_order where createDate<'{time90}' and storeId='{Global.UserInfo.user_info.storeId}'";
                // Only order numbers of the signed-in user's store are selected; the deletes then
                // match on those numbers.
                List<SymeDorOrderDto> orderList = _dBHelper.SelectList<SymeDorOrderDto>(sql);
                if (orderList != null && orderList.Any())
                {
                    // Order numbers are deleted in batches of 10. With 25 old orders, batches
                    // start at 0, 10 and 20, the last holding 5, so three delete statements run.
                    int skip = 10;
                    for (int i = 0; i < orderList.Count; i += skip)
                    {
                        //分页处理
                        var oriSubList = orderList.Skip(i).Take(skip).ToList();
                        //拼接查询条件
                        string orderNoList = string.Join(",", oriSubList.Select(o => "'" + SqlEscape(o.OrderNo) + "'"));
                        //订单标识符
                        string create = $"and createDate < '{time90}'";
                        //删除订单的语句
                        StringBuilder builderSqlStr = new StringBuilder();
                        // Child tables are cleared before symedor_order. symedor_order_ext rows are
                        // deleted by order number alone, with no date condition.
                        builderSqlStr.Append($"delete from t_member_score where orderNo in({orderNoList}) {create};");
                        // Each child table is matched on the batch's order numbers plus its own
                        // date guard.
                        builderSqlStr.Append($"delete from ls_order_take_view where orderNo in({orderNoList}) {create};");
                        builderSqlStr.Append($"delete from symedor_order_ext where orderNo in({orderNoList});");
                        // The discount and flow tables use createTime rather than createDate for
                        // the cutoff.
                        builderSqlStr.Append($"delete from symedor_order_discount where orderNo in({orderNoList}) and createTime < '{time90}';");
                        builderSqlStr.Append($"delete from symedor_order_flow where orderNo in({orderNoList}) and createTime < '{time90}';");
                        builderSqlStr.Append($"delete from symedor_order_detail where orderNo in({orderNoList}) {create};");
                        // The header rows go last in each batch, after every child table.
                        builderSqlStr.Append($"delete from symedor_order where orderNo in({orderNoList}) {create};");
                        // There is one ExecuteNonQuery per batch. If a batch throws, control jumps
                        // to the catch and later batches are not run.
                        _dBHelper.ExecuteNonQuery(builderSqlStr.ToString());
                    }
                    // The count logged is the number of order numbers selected, not the number of
                    // rows deleted.
                    _logger.Info($"清除{time90}之前的订单成功，删除数量：{orderList.Count}");
                }
            }
            catch (Exception e)
            {
                // Only the stack trace is logged; the exception message is not.
                _logger.Error("清除近3个月前订单数据失败，错误原因：" + e.StackTrace);
            }
        }
        #endregion

        #region 订单属性集合
        /// <summary>
        /// 当前订单信息
        /// </summary>
        public SymeDorOrderDto? OrderInfo
        {
            get
            {
                // Reads the service's header. It returns null when there is none; otherwise
                // Mapster maps a new DTO on every read, so setting fields on the result does not
                // change the current header.
                var info = _orderService.OrderInfo;
                return info?.Adapt<SymeDorOrderDto>();
            }
        }
        /// <summary>
        /// 当前订单扩展信息
        /// </summary>
        public SymeDorOrderExtDto SymeDorOrderExt
        {
            get
            {
                // The extension record is copied the same way: null stays null, otherwise a new
                // DTO is mapped on each read.
                var info = _orderService.SymeDorOrderExt;
                return info?.Adapt<SymeDorOrderExtDto>();
            }
        }
        /// <summary>
        /// 当前订单商品
        /// </summary>
        public IReadOnlyList<SymeDorOrderDetailDto> OrderProducts => _orderService.OrderProducts.Adapt<List<SymeDorOrderDetailDto>>();
        /// <summary>
        /// 当前订单流水
        /// </summary>
        public IReadOnlyList<SymeDorOrderFlowDto> OrderFlows => _orderService.OrderFlows.Adapt<List<SymeDorOrderFlowDto>>();

        /// <summary>
        /// 当前订单优惠
        /// </summary>
        public IReadOnlyList<SymeDorOrderDiscountDto> OrderDiscounts => _orderService.OrderDiscounts.Adapt<List<SymeDorOrderDiscountDto>>();

        /// <summary>
        /// 当前订单是否为为空
        /// </summary>
        /// <returns></returns>
        public bool IsEmptyOrder()
        {
            // OrderService decides what counts as empty; the guards in this class all rely on the
            // same flag.
            return _orderService.IsEmpty;
        }

        /// <summary>
        /// 判断服务器是否已经存在该单号
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public bool IsExistOrderNo(string orderNo)
        {
            // An empty order number is reported as already existing (true) without asking the
            // service.
            if (string.IsNullOrEmpty(orderNo))
            {
                return true;
            }

            // The check itself is done by OrderService.
            return _orderService.IsExistOrderNo(orderNo);
        }
        #endregion




        #region 订单基础
        public bool Save(OrderParamter orderParamter)
        {
            // An order type of -1 marks one that was never set.
            if (orderParamter.OrderType == -1)
            {
                throw new Exception("订单类型不能为空");
            }
            // The current order must hold data, as judged by OrderService.IsEmpty.
            if (_orderService.IsEmpty)
            {
                throw new Exception("订单不能为空");
            }

            // A null flow list is rejected, but an empty list passes this check.
            if (_orderService.OrderFlows == null)
            {
                throw new Exception("缺少订单流水信息，无法保存");
            }

            if (_orderService.OrderProducts == null && !_orderService.OrderProducts.Any())
            {
                throw new Exception("缺少商品信息，无法保存");
            }

            // CreateOrderInfo also refreshes the current header's Amt from the detail rows before
            // copying it.
            var orderInfo = CreateOrderInfo(orderParamter);
            // For N7 orders, the source copied from the parameter is replaced with 7.
            if (orderParamter.IsN7 == 1)
            {
                orderInfo.OrderSource = 7;
            }
            // The trace number and time are set only here; CreateOrderInfo leaves them as the
            // current header had them.
            orderInfo.TraceNo = orderParamter.TraceNo;
            orderInfo.TraceTime = orderParamter.TraceTime;
            // SaveInfo applies the new header to the current order. The order number is then read
            // back from the service rather than taken from orderInfo.
            _orderService.SaveInfo(orderInfo);
            string orderNo = _orderService.OrderInfo.OrderNo;

            // A fresh extension object is filled on every save and passed to SaveOrderExtInfo.
            var orderExtInfo = new SymeDorOrderExt();
            // An existing extension with Id 0 gets a new id. Otherwise the existing id is reused,
            // so repeated saves write the same extension record.
            if (_orderService.SymeDorOrderExt != null && _orderService.SymeDorOrderExt.Id == 0)
            {
                orderExtInfo.Id = IdWorker.Instance.nextId();
            }
            else
            {
                orderExtInfo.Id = _orderService.SymeDorOrderExt.Id;
            }
            orderExtInfo.OrderNo = orderNo; //订单号
            orderExtInfo.IsQuickPay = orderParamter.IsQuickPay; //是否是快速收银
            // Every save resets the status to 0. ExecuteShare(string) skips orders whose extension
            // status is 1.
            orderExtInfo.OrderStatus = 0; // 0 异常收款状态
            // IsN7 is copied only when it is 1; any other value leaves the new object's default.
            if (orderParamter.IsN7 == 1)
            {
                orderExtInfo.IsN7 = orderParamter.IsN7; // 是否N7订单
            }

            // Empty by default. School-pay orders store the terminal parameters as JSON here, and
            // IsOrderPaySuccess later passes this column to GetSchoolOrderAsync.
            orderExtInfo.ThridPayContent = "";
            if (orderParamter.PmSign.IsSchoolPayPmsign() && Global.SchoolTerminalPara != null)
            {
                orderExtInfo.ThridPayContent = Global.SchoolTerminalPara.ToJson();
            }
            // The extension record is handed over before the final save so it is part of what Save
            // persists.
            _orderService.SaveOrderExtInfo(orderExtInfo);

            // The final persist; its result becomes Save's result.
            return _orderService.Save();
        }

        /// <summary>
        /// 由下单参数生成订单头。SaveInfo 会把订单头的每个字段都覆盖到当前订单上，所以以当前订单头的副本为底，
        /// 填入明细和流水同样带的门店、租户、收银员、终端，操作员、创建人、班次、下单时间，由明细和优惠算出的金额与商品总数，以及参数带来的字段
        /// </summary>
        private SymeDorOrder CreateOrderInfo(OrderParamter orderParamter)
        {
            // This must run first. It sets the current header's Amt to the sum of the rows'
            // ProdSalesAmt, and the copy on the next line carries that Amt into ProdAmt,
            // ReceiveAmt and PaidAmt below.
            UpdateOrderAmt();
            // Starts from a Mapster copy of the current header, so fields not set below pass
            // through SaveInfo unchanged.
            var orderInfo = _orderService.OrderInfo.Adapt<SymeDorOrder>();
            // The new id CreateBaseInfo gives is dropped by SaveInfo, which keeps the header's id.
            CreateBaseInfo().Adapt(orderInfo);
            // A signed-in user is required; the ! operator only silences the compiler's null
            // warning.
            orderInfo.OperatorId = Global.UserInfo!.userId.ToLong();
            orderInfo.OperatorName = Global.UserInfo.accountName;
            // The hand-over's filter and the upload's user_id read the creator as the user id.
            orderInfo.CreateUser = Global.UserInfo.userId;
            // The shift number links the order to the hand-over queries that filter on
            // Global.ShiftNo.
            orderInfo.ShiftNo = Global.ShiftNo;
            // The first save's time stays the order time on later saves.
            orderInfo.OrderTime ??= DateTime.Now.ToDateTimeString();
            // Due is the goods' sales total less every discount row: 100 with discounts of 10
            // gives 90, what QueryResult asks of the paid flows.
            orderInfo.ProdAmt = orderInfo.Amt;
            // The receipt's goods count: a weighed line counts one, any other its whole quantity.
            orderInfo.ProdNum = _orderService.OrderProducts.Sum(Models.StoreOrder.OrderDetailModel.GetItemQuantity);
            // Sums every discount row of the current order, product-level and whole-order alike.
            orderInfo.DiscAmt = _orderService.OrderDiscounts.Sum(o => o.DiscAmt);
            // Received and paid amounts are both set to the amount due. With Amt 100 and discounts
            // of 10 and 5, both become 85, which ExecuteShare later checks against the shared
            // product and package totals.
            orderInfo.ReceiveAmt = orderInfo.PaidAmt = orderInfo.Amt - orderInfo.DiscAmt;
            // The payment sign is taken from the parameter. When AddOrUpdateProductToOrder
            // rebuilds an order, this is the sign of the flow being re-added.
            orderInfo.PmSign = orderParamter.PmSign;
            orderInfo.FoodType = orderParamter.FoodType;
            orderInfo.PackageType = orderParamter.PackageType;
            // Note the lower-case property name on the parameter.
            orderInfo.PackageAmt = orderParamter.packageAmt;
            orderInfo.DeliveryPaidAmt = orderParamter.DeliveryPaidAmt;
            orderInfo.Memo = orderParamter.Memo;
            orderInfo.TakeNo = orderParamter.TakeNo;
            orderInfo.OrderSource = orderParamter.OrderSource;
            // A channel that is not integer text leaves the copied header's channel as it was.
            if (int.TryParse(orderParamter.OrderChannel, out var orderChannel))
            {
                orderInfo.OrderChannel = orderChannel;
            }
            // Refund links come straight from the parameter and overwrite the copied values, even
            // when the parameter's values are null.
            orderInfo.RefundOrderNo = orderParamter.RefundOrderNo;
            orderInfo.RefundOrderTime = orderParamter.RefundOrderTime;
            // Member fields are set only for a member with a number; otherwise the copied header
            // keeps its member fields.
            if (orderParamter.MemberInfo != null && !string.IsNullOrEmpty(orderParamter.MemberInfo.member_no))
            {
                orderInfo.MemberNo = orderParamter.MemberInfo.member_no;
                orderInfo.MemberCardNo = orderParamter.MemberInfo.member_card_no;
                orderInfo.ConsumerName = orderParamter.MemberInfo.nick_name;
                orderInfo.ConsumerPhone = orderParamter.MemberInfo.phone;
            }
            return orderInfo;
        }

        public Cashier.Common.Enums.PayEnums.PaymentStatus QueryResult()
        {
            // The amount due comes from the current header's Amt and DiscAmt, as last set by Save
            // or UpdateOrderAmt.
            decimal mustPay = _orderService.OrderInfo.Amt - _orderService.OrderInfo.DiscAmt;
            // Only flows with PayStatusCode 1 count as paid.
            decimal paid = _orderService.OrderFlows
                .Where(o => o.PayStatusCode == 1)
                .Select(o => o.PaidAmt)
                .Sum();
            // With 90 due, successful flows of 50 and 40 give FullyPaid, 50 alone gives UnPaid,
            // and 50 plus 50 gives OverPaid.
            if (paid > mustPay)
            {
                //多了
                return Cashier.Common.Enums.PayEnums.PaymentStatus.OverPaid;
            }
            else
            {
                if (paid < mustPay)
                {
                    _logger.Info($"订单{_orderService.OrderInfo.OrderNo}支付未完成，等待继续支付，当前已支付金额{paid},应收金额为{mustPay}");
                    // Only the unpaid case is logged, with the amounts so far.
                    return Cashier.Common.Enums.PayEnums.PaymentStatus.UnPaid;
                }
                //正好
                return Cashier.Common.Enums.PayEnums.PaymentStatus.FullyPaid;
            }
        }
        #endregion


        #region 单据动作

        public void CreateOrder()
        {
            // Starting a new current order, and what happens to any existing one, is left to
            // OrderService.
            _orderService.CreateOrder();
        }

        /// <summary>
        /// 删除订单
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public Task<bool> DeleteOrder(string orderNo)
        {
            // Deletion, and its outcome as a task, are handled by OrderService.
            return _orderService.DeleteOrder(orderNo);
        }
        /// <summary>
        /// 获取订单数据
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="forceChangeCurOrder">是否强制修改当前订单里的订单数据，极致查询时需要开启</param>
        /// <returns></returns>
        public LsOrderEntityDto GetOrder(string orderNo, bool forceChangeCurOrder = false)
        {
            // forceChangeCurOrder is passed to OrderService unchanged.
            var info = _orderService.GetOrder(orderNo, forceChangeCurOrder);

            LsOrderEntityDto dto = new LsOrderEntityDto();
            // Each part is mapped only when present. A missing part, or a list that
            // IsNotNullAndEmpty rejects, keeps LsOrderEntityDto's default.
            if (info.OrderInfo != null)
            {
                dto.OrderInfo = info.OrderInfo.Adapt<SymeDorOrderDto>();
            }


            if (info.OrderFlows.IsNotNullAndEmpty())
            {
                dto.OrderFlows = info.OrderFlows.Adapt<List<SymeDorOrderFlowDto>>();
            }

            if (info.OrderDiscounts.IsNotNullAndEmpty())
            {
                dto.OrderDiscounts = info.OrderDiscounts.Adapt<List<SymeDorOrderDiscountDto>>();
            }

            if (info.OrderProducts.IsNotNullAndEmpty())
            {
                dto.OrderProducts = info.OrderProducts.Adapt<List<SymeDorOrderDetailDto>>();
            }
            if (info.OrderExtInfo != null)
            {
                dto.OrderExtInfo = info.OrderExtInfo.Adapt<SymeDorOrderExtDto>();
            }
            return dto;
        }

        /// <summary>
        /// 获取订单数据
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public OrderEntity GetOrderEntity(string orderNo)
        {
            // Returns OrderService's entity as it is, without DTO mapping; ExecuteShare(string)
            // works on this raw form.
            return _orderService.GetOrder(orderNo);
        }

        /// <summary>
        /// 还原挂单为当前订单
        /// </summary>
        /// <param name="orderNo"></param>
        public void RestoreHandOrder(string orderNo)
        {
            var handOrder = GetOrderEntity(orderNo);
        }


        /// <summary>
        /// 获取订单数据
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public LsOrderEntityDto GetOrderEntityDto(string orderNo)
        {
            // An empty order number returns null without asking the service.
            if (string.IsNullOrEmpty(orderNo))
            {
                return null;
            }
            return _orderService.GetOrderEntity(orderNo);
        }

        /// <summary>
        /// 修改订单总销售额
        /// </summary>
        public void UpdateOrderAmt()
        {
            // Amt is the sum of ProdSalesAmt over every row in OrderProducts; package amounts are
            // not part of it.
            _orderService.OrderInfo.Amt = _orderService.OrderProducts.Sum(o => o.ProdSalesAmt);
        }

        public void ClearAll()
        {
            // Clearing is done entirely by OrderService; AddOrUpdateProductToOrder calls this
            // before rebuilding an order that already has flows.
            _orderService.ClearAll();
        }
        /// <summary>
        /// 设置为离线订单
        /// </summary>
        /// <param name="payFlowNo"></param>
        /// <returns></returns>
        public bool SetOfflineOrder(string payFlowNo)
        {
            // Throws on an empty order before anything is marked offline.
            ValidateOrder();

            return _orderService.SetOfflineOrder(payFlowNo);
        }

        /// <summary>
        /// 添加或者更新商品到订单
        /// </summary>
        /// <param name="ShopCartProductItems"> 购物车json数据</param>
        /// <param name="orderQuantity"> 订单数量</param>
        /// <param name="orderMemo"> 订单备注数量</param>
        /// <param name="isPay"> 是否收款中</param>
        public void AddOrUpdateProductToOrder(string ShopCartProductItems, int orderQuantity, string orderMemo, bool isPay)
        {
            // Only null or empty text is rejected; "[]" passes and adds no products.
            if (string.IsNullOrEmpty(ShopCartProductItems)) { throw new Exception("购物车无商品"); }

            // The lock is static, so calls on any instance run one at a time for the whole
            // clear-and-refill sequence.
            lock (_addProductLock)
            {
                // Set to true when an order already existed and its products have been cleared.
                bool _hasOrder = false;
                //订单为空
                if (_orderService.IsEmpty)
                {
                    // An empty order is started fresh, and the cart becomes its first products.
                    CreateOrder();
                }
                else
                {
                    // While a payment is in progress, the products are left as they are: a warning
                    // is sent and the call returns.
                    if (isPay)
                    {
                        _waringNotice.NoticeMSgAsync("异常逻辑,支付中,执行把购物车商品转换为订单商品,订单号：" + _orderService.OrderInfo?.OrderNo, true);
                        return;
                    }
                    // Existing products are dropped, so the cart replaces the whole product list
                    // rather than adding to it.
                    _orderService.ClearProduct();
                    _hasOrder = true;
                }
                // Still throws if CreateOrder left the order empty.
                ValidateOrder();
                // The cart JSON becomes detail DTOs, each with its own discount list and combo
                // children.
                var ShopCartProductData = JsonConvert.DeserializeObject<List<SymeDorOrderDetailDto>>(ShopCartProductItems);

                // An order that already has payment flows is rebuilt under a new order number that
                // carries its flows and whole-order discounts.
                if (_hasOrder)
                {
                    //如果已有支付流水  清空当前订单，使用流水生成新订单，并增加购物车商品
                    if (_orderService.OrderFlows?.Count > 0)
                    {
                        // The old number is kept only for the log lines.
                        var orderNo = _orderService.OrderInfo.OrderNo;
                        // The flows are copied as entities before ClearAll wipes the current
                        // order.
                        var flows = _orderService.OrderFlows.Adapt<List<SymeDorOrderFlow>>();

                        //全局优惠
                        var discounts = _orderService.OrderDiscounts.Where(d => d.ActivityType.IsWholeDisc()).Adapt<List<SymeDorOrderDiscount>>();


                        // Header and extension values are copied into a parameter object so Save
                        // can rebuild the header on the new order.
                        var orderInfo = new OrderParamter
                        {
                            TakeNo = _orderService.OrderInfo.TakeNo,
                            OrderSource = _orderService.OrderInfo.OrderSource,
                            OrderChannel = _orderService.OrderInfo.OrderChannel.ToString(),
                            FoodType = _orderService.OrderInfo.FoodType,
                            PackageType = _orderService.OrderInfo.PackageType,
                            Memo = _orderService.OrderInfo.Memo,
                            OrderType = 0, //订单类型 线下下单
                            DeliveryPaidAmt = _orderService.OrderInfo.DeliveryPaidAmt,
                            packageAmt = _orderService.OrderInfo.PackageAmt,
                            IsN7 = _orderService.SymeDorOrderExt.IsN7,
                            IsQuickPay = _orderService.SymeDorOrderExt.IsQuickPay,
                            MemberInfo = new global::Infrastructure.DTO.Paramter.MemberDetailDto
                            {
                                // Member details come from the current header; CreateOrderInfo
                                // reapplies them only when member_no is non-empty.
                                member_no = _orderService.OrderInfo.MemberNo,
                                member_card_no = _orderService.OrderInfo.MemberCardNo,
                                balance = _orderService.OrderInfo.MemberBalance,
                                score = _orderService.OrderInfo.MemberPoints,
                                GiveScore = _orderService.OrderInfo.GivePoints,
                                GiveExperience = _orderService.OrderInfo.GiveExperience,
                                nick_name = _orderService.OrderInfo.ConsumerName,
                                phone = _orderService.OrderInfo.ConsumerPhone
                            }
                        };
                        // The log records the old number before the order is cleared.
                        _logger.Info($"购物车商品转订单，清空内存订单[{orderNo}]后重新生成");
                        // Clears the whole current order. Discounts other than whole-order ones
                        // are not carried over.
                        ClearAll();
                        // A new order, with a new number, is created once the clear leaves the
                        // order empty.
                        if (_orderService.IsEmpty) { CreateOrder(); }
                        var newOrderNo = _orderService.OrderInfo.OrderNo;
                        _logger.Info($"购物车商品转订单，内存订单[{orderNo}]清除成功，开始生成新订单号[{newOrderNo}]");
                        // The cart's products and their product-level discounts go onto the new
                        // order.
                        AddShopCartProductDiscount(ShopCartProductData);

                        if (discounts != null && discounts.Any())
                        {
                            foreach (var item in discounts)
                            {
                                // Each kept whole-order discount is re-pointed to the new number
                                // before it is added.
                                item.OrderNo = newOrderNo;
                                _orderService.AddDiscount(item);
                            }

                        }

                        if (flows != null && flows.Any())
                        {
                            foreach (var item in flows)
                            {
                                // Save runs once per flow, each time with that flow's payment sign
                                // and trace data. With flows A then B, the header ends up with B's
                                // values.
                                orderInfo.PmSign = item.PmSign;
                                orderInfo.TraceNo = item.TraceNo;
                                orderInfo.TraceTime = item.TraceTime;
                                item.OrderNo = newOrderNo;

                                // Each flow is re-pointed to the new number and added before the
                                // save that follows it.
                                _orderService.AddPayFlow(item);
                                Save(orderInfo);
                            }
                        }

                        // This path returns without applying orderMemo.
                        return;
                    }
                }


                // Normal path: the cart products are added to the current order.
                AddShopCartProductDiscount(ShopCartProductData);
                // The memo is overwritten with the argument, even when it is null.
                _orderService.OrderInfo.Memo = orderMemo;
            }

        }

        private void AddShopCartProductDiscount(List<SymeDorOrderDetailDto> ProductItems)
        {
            // Each product is added before its discounts and combo children.
            foreach (var item in ProductItems)
            {
                // CreateProduct gives the row a new Id and the current timestamp.
                var product = CreateProduct(item);
                _orderService.AddProduct(product); //添加商品


                //优惠
                if (item.DiscountList != null && item.DiscountList.Any())
                {
                    foreach (var subitem in item.DiscountList)
                    {
                        // The ratio argument is DiscAmt for amount modes. For OffAmount, the only
                        // mode IsRatioDiscount treats as a ratio, it is DiscountRatio instead.
                        decimal ratio = subitem.DiscAmt;

                        if (subitem.DiscountMode == (int)DiscountMode.OffAmount)
                        {
                            ratio = subitem.DiscountRatio.ToDecimal();
                        }
                        DiscountMode discountMode = DiscountMode.ReduceAmount;
                        // A mode number outside DiscountMode falls back to ReduceAmount.
                        if (Enum.IsDefined(typeof(DiscountMode), (int)subitem.DiscountMode))
                        {
                            discountMode = (DiscountMode)subitem.DiscountMode;
                        }
                        // Recorded as a product discount tied to the cart item's ProductSaleNo,
                        // which ExecuteShare later uses to find the row. Every discount of one
                        // item carries that item's DiscountRemark.
                        AddDiscount(DiscountObject.ProductDiscount, discountMode, subitem.ActivityType, subitem.DiscAmt, item.ProductSaleNo, ratio, item.DiscountRemark, subitem.ActivityNumber, subitem.ActivityName, subitem.LabelType);
                    }
                }

                //15473 是否判断是加料
                if (item.ProductType == 2 || !string.IsNullOrEmpty(item.GroupRule))
                {
                    // Only combo items, or items with a group rule, add their children.
                    if (item.ShoppingCartComboChildProduct != null && item.ShoppingCartComboChildProduct.Any())
                    {
                        foreach (var subItem in item.ShoppingCartComboChildProduct)
                        {
                            var childProduct = CreateProduct(subItem);
                            // Children point to the parent's SpecId and share its ProductSaleNo,
                            // so lookups by sale number can match the parent or any of its
                            // children.
                            childProduct.ParentId = item.SpecId;
                            childProduct.ProductSaleNo = item.ProductSaleNo;
                            _orderService.AddProduct(childProduct);
                        }
                    }
                }
            }
        }

        #endregion


        #region 支付相关
        /// <summary>
        /// 添加支付流水
        /// </summary>
        /// <param name="param"></param>
        public void AddPayFlow(CreteFlowParam param)
        {
            // The order must not be empty.
            ValidateOrder();

            // Trace number and time are required. CreateFlow turns the trace number into both
            // PayFlowNo and TraceNo.
            if (string.IsNullOrWhiteSpace(param.traceNo))
            {
                throw new Exception("traceNo不能为空");
            }
            if (string.IsNullOrWhiteSpace(param.traceTime))
            {
                throw new Exception("traceTime不能为空");
            }
            // CreateFlow fills the defaults and computes PaidAmt before the flow is added.
            var flow = CreateFlow(param);
            _orderService.AddPayFlow(flow);
        }

        /// <summary>
        /// 添加支付流水
        /// </summary>
        /// <param name="param"></param>
        public void AddPayFlow(SymeDorOrderFlowDto param)
        {
            // This overload checks PayFlowNo and TraceTime, then adds a plain Mapster copy without
            // filling any defaults.
            ValidateOrder();

            if (string.IsNullOrWhiteSpace(param.PayFlowNo))
            {
                throw new Exception("traceNo不能为空");
            }
            if (string.IsNullOrWhiteSpace(param.TraceTime))
            {
                throw new Exception("traceTime不能为空");
            }
            var flow = param.Adapt<SymeDorOrderFlow>();
            _orderService.AddPayFlow(flow);
        }

        /// <summary>
        /// 设置移动支付结果
        /// </summary>
        /// <param name="dto"></param>
        public void SetMobilePaySuccess(PayResultDataDto dto)
        {
            //这里会往本地库写入支付流水记录，还需要再往服务端提交一次才完成支付环节
            _orderService.SetMobilePaySuccess(dto);
            //触发查询订单流水,并打印本地订单
            _eventAggregator.GetEvent<OrderFlowChangeEvent>().Publish();

        }
        /// <summary>
        /// 设置移动支付结果
        /// </summary>
        /// <param name="dto"></param>
        public void SetMobilePayFail(PayResultDataDto dto)
        {
            //这里会往本地库写入支付流水记录，还需要再往服务端提交一次才完成支付环节
            _orderService.SetMobilePayFail(dto);
        }

        /// <summary>
        /// 删除支付流水记录
        /// </summary>
        /// <param name="payFlowNo"></param>
        public void RemovePayFlow(string payFlowNo)
        {
            // The order must not be empty before a flow is removed.
            ValidateOrder();

            //服务端会判断是否执行了撤销
            _orderService.RemovePayFlow(payFlowNo);
        }


        /// <summary>
        /// 获取支付流水列表
        /// </summary>
        /// <returns></returns>
        public List<SymeDorOrderFlowDto> GetPaySuccessFlowList()
        {
            // Always returns a list, which is empty when there are no flows.
            List<SymeDorOrderFlowDto> list = new List<SymeDorOrderFlowDto>();
            if (_orderService.OrderFlows != null && _orderService.OrderFlows.Any())
            {
                foreach (var item in _orderService.OrderFlows)
                {
                    // Only successful flows (PayStatusCode 1) are included.
                    if (item.PayStatusCode == 1)
                    {
                        list.Add(item.Adapt<SymeDorOrderFlowDto>());
                    }
                }
            }
            return list;
        }

        public bool IsExistGroupFlow()
        {
            // A null flow list gives false.
            if (_orderService.OrderFlows?.Any(o => o.PmSign.IsGroupBuy()) == true)
            {
                return true;
            }

            return false;
        }

        public bool IsAllGroupBuyFlow()
        {
            // True when no flow is outside group-buy, which includes a null or empty flow list.
            if (_orderService.OrderFlows?.Where(f => !f.PmSign.IsGroupBuy()).Any() != true)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region 优惠动作

        /// <summary>
        /// 添加优惠到订单
        /// 支持订单级优惠（如无码优惠）、商品级优惠活动
        /// </summary>
        /// <param name="discountType">优惠类型，订单级活动或商品级活动</param>
        /// <param name="discountMode"></param>
        /// <param name="activityType">商品级活动类型，ActivityType</param>
        /// <param name="discAmt"></param>
        /// <param name="productSaleNo"></param>
        /// <param name="discountRatio"></param>
        /// <param name="memo"></param>
        /// <param name="activityNumber"></param>
        /// <param name="actName"></param>
        public void AddDiscount(DiscountObject discountType, DiscountMode discountMode, int activityType, decimal discAmt,
            string? productSaleNo = null, decimal? discountRatio = null, string? memo = null, string activityNumber = "",
            string actName = "", int? labelType = null)
        {
            // All arguments are passed on; OrderService builds the discount row.
            _orderService.AddDiscount(discountType, discountMode, activityType, discAmt, productSaleNo, discountRatio, memo, activityNumber, actName, labelType);
        }



        /// <summary>
        /// 优惠明细处分类是否占用支付金额字段填充
        /// </summary>
        /// <param name="discount">优惠</param>
        /// <param name="activityEnum">可接受值：<see cref="ActivityType"/></param>
        private void FillExactDiscountType(SymeDorOrderDiscount? discount, ActivityType activityEnum)
        {
            // A null discount is ignored.
            if (discount is null)
            {
                return;
            }

            // Sets the three flags ExecuteShare groups by. SubtotalDisc 1 puts a discount on its
            // own product; SubtotalDisc 0 with PayDisc 0 is spread as an order discount;
            // SubtotalDisc 0 with PayDisc 1 is spread as a pay-time discount.
            switch (activityEnum)
            {
                // These six types are spread over the order as ordinary order discounts.
                case ActivityType.OrderAuto:
                case ActivityType.OrderManual:
                case ActivityType.MarketingAuto:
                case ActivityType.MarketingManual:
                case ActivityType.ProductChangePrice:
                case ActivityType.ProductSpecialOffers:
                    discount.DiscType = (int)DiscAllotType.ManualUnallocated;
                    discount.PayDisc = 0;
                    discount.SubtotalDisc = 0;
                    break;

                // These types are applied to the product they name, through the SubtotalDisc 1
                // path.
                case ActivityType.OrderPrior:
                case ActivityType.MemberDay:
                case ActivityType.ProductRefund: //退单优惠应该归到手动,但是查历史数据要分摊,所以从自动到自动
                case ActivityType.ScorePrior:
                    discount.DiscType = (int)DiscAllotType.ManualUnallocated; //可能源头就出错优惠类型数据了
                    discount.PayDisc = 0;
                    discount.SubtotalDisc = 1;
                    break;

                // Award types count as pay-time discounts. ExecuteShare also handles
                // MarketingActivityAward by itself.
                case ActivityType.MarketingActivityAward:
                case ActivityType.MarketingSelfAward:
                    discount.DiscType = (int)DiscAllotType.PayCalculatedPaidDisc;
                    discount.PayDisc = 1;
                    discount.SubtotalDisc = 0;
                    break;

                // The whole-order discount is marked PosCalculated but also has SubtotalDisc 1, so
                // ExecuteShare applies it by ProductSaleNo.
                case ActivityType.WholeDiscount:
                    discount.DiscType = (int)DiscAllotType.PosCalculated;
                    discount.PayDisc = 0;
                    discount.SubtotalDisc = 1;
                    break;
                // Unlisted types are handled like the first group.
                default:
                    discount.DiscType = (int)DiscAllotType.ManualUnallocated;
                    discount.PayDisc = 0;
                    discount.SubtotalDisc = 0;
                    break;
            }
        }

        /// <summary>
        /// 是否不是手动优惠
        /// </summary>
        private bool GetNoManualDiscount(SymeDorOrderDiscount discount)
        {
            // The int activity type is mapped to the enum before the switch.
            ActivityType typeEnum = discount.ActivityType.ActivityTypeIntToEnumType();
            switch (typeEnum)
            {
                // These eight types return true; every other type returns false.
                case ActivityType.OrderAuto:
                case ActivityType.OrderManual:
                case ActivityType.MarketingAuto:
                case ActivityType.MarketingManual:
                case ActivityType.ProductChangePrice:
                case ActivityType.ProductSpecialOffers:
                case ActivityType.MarketingSelfAward:
                case ActivityType.MarketingActivityAward:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 清除订单的优惠
        /// </summary>
        public void RemoveDiscounts()
        {
            // An empty order has no discounts to clear.
            if (_orderService.IsEmpty)
            {
                return;
            }

            //清除所有优惠
            _orderService.ClearDiscounts();
        }

        /// <summary>
        /// 删除指定优惠
        /// </summary>
        /// <param name="discountId"></param>
        public void RemoveDiscount(long discountId)
        {
            // An empty order is a no-op; an id that is not found throws.
            if (_orderService.IsEmpty)
            {
                return;
            }

            // The lookup is by discount Id in the current order's list.
            var discount = _orderService.OrderDiscounts.FirstOrDefault(p => p.Id == discountId);
            if (discount == null)
            {
                throw new Exception("优惠信息不存在，无法删除");
            }
            _orderService.RemoveDiscount(discountId);

        }
        /// <summary>
        /// 根据活动编号删除优惠
        /// </summary>
        /// <param name="activityNumber"></param>
        public void RemoveDiscountByActivityNumber(string activityNumber)
        {
            // Silent when the order is empty, has no discounts, or has none with this activity
            // number.
            if (_orderService.IsEmpty)
            {
                return;
            }

            if (_orderService.OrderDiscounts == null || _orderService.OrderDiscounts.Count == 0)
            {
                return;
            }

            // Only checks for a match; OrderService removes all the matching rows.
            var dis = _orderService.OrderDiscounts.Any(o => o.ActivityNumber == activityNumber);
            if (!dis) //无此优惠
            {
                return;
            }

            _orderService.RemoveDiscountByActivityNumber(activityNumber);
        }

        /// <summary>
        /// 删除指定类型优惠（所有行，如订单优惠、多个单品优惠）
        /// </summary>
        /// <param name="activityType"></param>
        public void RemoveDiscountByType(ActivityType activityType)
        {
            // An empty order is a no-op.
            if (_orderService.IsEmpty)
            {
                return;
            }

            // Ids are collected first (ToList), so RemoveDiscount can change the discount list
            // while the loop runs.
            var discountIdList = _orderService.OrderDiscounts
                .Where(p => p.ActivityType == (int)activityType)
                .Select(x => x.Id)
                .ToList();

            if (discountIdList.IsNullOrEmpty())
            {
                return;
            }

            foreach (var id in discountIdList)
            {
                // Each removal checks the id again and throws if it is already gone.
                RemoveDiscount(id);
            }


        }

        /// <summary>
        /// 创建快速收银的订单
        /// </summary>
        /// <param name="Amount"></param>
        /// <param name="item"></param>
        public void CreateQuickPayOrder(decimal Amount, PosProductModelDto item)
        {
            _logger.Info("快速收银创建订单");
            // A quick-pay order starts a new current order.
            CreateOrder();
            // A single row priced at Amount with quantity 1 and a fresh sale number.
            var product = CreateTempProduct(Amount, item);
            // 只允许一个产品，商品
            _orderService.ClearProduct();

            // Added after ClearProduct, so the order holds only this row.
            _orderService.AddProduct(product);
        }

        #endregion
        #region 结算相关
        /// <summary>
        /// 设置统计数据
        /// </summary>
        public void OrderSettlement(bool isOffLineOrder = false, bool isEditPayStatus = true)
        {
            // The status is set first; sharing then works on a snapshot taken after that.
            _orderService.SetOrderSuccess(isOffLineOrder, isEditPayStatus);
            AllSettlement();
        }
        /// <summary>
        /// 执行整单优惠分摊
        /// </summary>
        public void ShareOrderShareDiscount()
        {
            // !isWait 这个场景是为了不改变订单状态，如果订单为收款中，就一直维持，复核功能之后返回的结果
            //所以才改变订单状态
            _orderService.SetShareOrderLocalStatus();
            // The local status is set before sharing, as in OrderSettlement.
            AllSettlement();
        }
        /// <summary>
        /// 结算
        /// </summary>
        private void AllSettlement()
        {
            // Sharing works on the entity GetSnapshot returns. A missing header or order number
            // throws.
            OrderEntity orderEntity = _orderService.GetSnapshot();
            if (orderEntity == null || orderEntity.OrderInfo == null || string.IsNullOrWhiteSpace(orderEntity.OrderInfo.OrderNo))
            {
                throw new Exception("订单不能为空");
            }

            var orderNo = orderEntity.OrderInfo.OrderNo;

            // Same sharing routine as ExecuteShare(string), applied to the snapshot.
            ExecuteShare(orderEntity);
        }


        /// <summary>
        /// 执行分摊
        /// </summary>
        /// <param name="orderNo"></param>
        public void ExecuteShare(string orderNo)
        {
            // Loaded from the database by order number, not taken from the current order.
            var orderEntity = GetOrderEntity(orderNo);
            // Orders with missing parts, or with extension status 1, are skipped silently.
            if (orderEntity == null || orderEntity.OrderInfo == null || string.IsNullOrWhiteSpace(orderEntity.OrderInfo.OrderNo)
                || orderEntity.OrderExtInfo == null || orderEntity.OrderExtInfo.OrderStatus == 1)
            {
                return;
            }

            ExecuteShare(orderEntity);
        }

        /// <summary>
        /// Recomputes every detail row's discount split from scratch, then hands the order to
        /// SetOrderStatusAsync. Every row is reset to undiscounted. Product-level discounts
        /// (SubtotalDisc 1) and pay awards go to their own rows by ProductSaleNo. Order discounts
        /// (SubtotalDisc 0, PayDisc 0) are spread over the rest by ProdSubtotalAmt, and other
        /// pay-time discounts by ProdOrderAmt. Finally, the header's PaidAmt is checked against the
        /// rows. The first two guards and the final mismatch return without setting the status.
        /// </summary>
        public void ExecuteShare(OrderEntity order)
        {
            // An order with no products has nothing to share.
            if (order == null || order.OrderInfo == null || !order.OrderProducts.Any())
            {
                return;
            }
            // A discount larger than the total is logged, and nothing is changed.
            if (order.OrderInfo.Amt < order.OrderInfo.DiscAmt)
            {
                _logger.Info($"优惠金额大于原价无法分摊【{order.OrderInfo.OrderNo}】");
                return;
            }
            // Starts from ProdAmt; it is recomputed from the rows only if sharing gets that far.
            order.OrderInfo.ProdPaidAmt = order.OrderInfo.ProdAmt;
            //初始化实付
            foreach (var item in order.OrderProducts)
            {
                // The reset makes the method repeatable: running it twice gives the same split
                // instead of stacking discounts. The package fields are only reset here and are
                // not discounted later.
                item.PackageSubtotalDiscAmt = 0;
                item.PackageSubtotalAmt = item.PackageSalesAmt;
                item.PackageDiscAmt = 0;
                item.PackagePaidAmt = item.PackageSalesAmt;

                item.ProdSubtotalDiscAmt = 0;
                item.ProdSubtotalAmt = item.ProdSalesAmt;
                item.ProdDiscAmt = 0;
                item.ProdOrderDiscAmt = 0;
                item.ProdOrderAmt = item.ProdSalesAmt;

                item.ProdPaidAmt = item.ProdSalesAmt;
            }
            // Refunds, zero totals, orders with no discount amount and orders with no discount
            // rows are saved with the undiscounted rows.
            if (!order.OrderDiscounts.Any() || order.OrderInfo.OrderStatus == (int)OrderStatusEnum.Refund
                || order.OrderInfo.Amt == 0 || order.OrderInfo.DiscAmt == 0)
            {
                //未进入优惠流程或无效优惠或订单异常或无优惠金额
                _logger.Info($"无需分摊订单号【{order.OrderInfo.OrderNo}】");
                _orderService.SetOrderStatusAsync(order);
                return;
            }

            // The original total and discount are kept for the base test below.
            var oriAmt = order.OrderInfo.Amt;//订单总销售金额
            var oriDiscAmt = order.OrderInfo.DiscAmt;//订单优惠金额

            //0  支付前优惠  商品级  DiscType  0 且 SubtotalDisc 1  ==== 全单优惠
            //1  支付前整单优惠  全单级  DiscType 1 且 SubtotalDisc 1 ==== 全单优惠
            //3  支付时整单优惠  优惠在支付环节的  DiscType 2 支付流水时的优惠  ====  全单优惠
            //2  支付前优惠  商品级  DiscType  0 且 SubtotalDisc 0  ==== 订单优惠
            //3 金额减少
            //库里 discType  0

            //订单小计金额
            var allDiscount = order.OrderDiscounts.Where(x => x.SubtotalDisc == 1 && x.ActivityType != (int)ActivityType.MarketingActivityAward).Sum(x => x.DiscAmt);//订单优惠金额
            // Product-level discounts: SubtotalDisc 1, excluding pay awards. allDiscount above is
            // their sum.
            var aloneDiscount = order.OrderDiscounts.Where(x => x.SubtotalDisc == 1 && x.ActivityType != (int)ActivityType.MarketingActivityAward).ToList();//单品优惠
            foreach (var item in aloneDiscount)
            {
                // The first row with the discount's sale number receives it. A missing row is
                // logged in ExecSignDiscount and skipped.
                var product = order.OrderProducts.Where(x => x.ProductSaleNo == item.ProductSaleNo).FirstOrDefault();
                //获取对应的商品优惠金额
                ExecSignDiscount(product, item);
            };

            //支付时优惠 全单级 支付时金额减少
            var wholePayDiscounts = order.OrderDiscounts.Where(x => x.ActivityType == (int)ActivityType.MarketingActivityAward);
            // Running total of the award discounts.
            decimal wholePayDiscount = 0;//支付时优惠 全单级 支付时金额减少
            // Sales of the award products, taken out of the base for the whole-order spread.
            decimal wholePayDiscProductSalesAmt = 0;//支付减少 金额中有关商品总额，以此计算优惠减免
            List<string> lstAloneProductSaleNo = new List<string>();
            // Each award is applied to its own row like a single discount. Its sale number is
            // recorded so that row is kept out of the spreads below.
            foreach (var item in wholePayDiscounts)
            {
                lstAloneProductSaleNo.Add(item.ProductSaleNo);
                wholePayDiscount += item.DiscAmt;
                var product = order.OrderProducts.Where(x => x.ProductSaleNo == item.ProductSaleNo).FirstOrDefault();
                wholePayDiscProductSalesAmt += product.ProdSalesAmt;
                ExecSignDiscount(product, item);
            }

            //未优化分摊优惠 支付环节优惠 + 不分摊优惠
            decimal noDiscount = order.OrderDiscounts.Where(x => x.SubtotalDisc == 0 && x.PayDisc == 0).Sum(x => x.DiscAmt);
            // Pay-time discounts not tied to a product (SubtotalDisc 0, PayDisc non-zero),
            // excluding awards.
            var wholePayDiscount2 = order.OrderDiscounts.Where(x => x.SubtotalDisc == 0 && x.PayDisc != 0 && x.ActivityType != (int)ActivityType.MarketingActivityAward).Sum(x => x.DiscAmt);
            // The total that must be spread over the rows.
            var discountMoneyAmount = noDiscount + wholePayDiscount2;//需要整单计算分摊优惠的数额

            // The base is Amt minus product-level discounts minus award products' sales. With Amt
            // 100, a product discount of 10 and no awards, the base is 90. If there is nothing to
            // spread or no base left, the status is set with the per-product results.
            if (discountMoneyAmount == 0 || oriAmt - allDiscount - wholePayDiscProductSalesAmt <= 0)
            {
                //无优惠
                //oriAmt - allDiscount - wholePayDiscProductSalesAmt 优惠后剩余金额
                _logger.Info($"单品分摊后剩余金额0【{order.OrderInfo.OrderNo}】");
                _orderService.SetOrderStatusAsync(order);
                return;
            }
            else if (oriAmt - allDiscount - wholePayDiscProductSalesAmt < discountMoneyAmount)
            {
                //异常数据  减免金额大于商品金额
                _logger.Info($"整单分摊金额大于商品金额【{order.OrderInfo.OrderNo}】");
                // A base smaller than the amount to spread (for example, a base of 90 with 95 to
                // spread) means nothing is spread.
                _orderService.SetOrderStatusAsync(order);
                return;
            }
            // Rows that take part in the spread: every row whose sale number carries no award,
            // which also leaves out combo children that share that number.
            var wholeDiscounts = order.OrderProducts.Where(x => !lstAloneProductSaleNo.Contains(x.ProductSaleNo)).ToList();

            //整单分摊零售价 商品自身优惠要折算成商品实付
            if (noDiscount > 0)
            {
                //暂时写法   多条优惠可能会分摊失败 只能保证最后一条开始乌拉
                var depositDiscArr = CalcShareMoneyUtil.AllocateDiscount(wholeDiscounts.Select(x => x.ProdSubtotalAmt).ToList(), noDiscount);
                // AllocateDiscount must return one share per eligible row, in row order. Otherwise
                // sharing stops and the order is saved with only the product-level results.
                if (depositDiscArr.IsNullOrEmpty() || depositDiscArr.Count != wholeDiscounts.Count)
                {
                    //计算优惠分摊失败
                    _logger.Info($"整单分摊计算优惠失败【{order.OrderInfo.OrderNo}】");
                    _orderService.SetOrderStatusAsync(order);
                    return;
                }
                // Share i goes to eligible row i.
                for (var i = 0; i < wholeDiscounts.Count; i++)
                {
                    var product = wholeDiscounts[i];
                    var disMoney = depositDiscArr[i];
                    // Applied as an order discount, which raises both ProdOrderDiscAmt and
                    // ProdDiscAmt.
                    ExecWholeDiscount(product, disMoney);
                }
            }

            //支付时优惠 减免打包费和商品
            if (wholePayDiscount2 > 0)
            {
                //暂时写法   多条优惠可能会分摊失败 只能保证最后一条开始乌拉
                var depositDiscArr = CalcShareMoneyUtil.AllocateDiscount(wholeDiscounts.Select(x => x.ProdOrderAmt).ToList(), wholePayDiscount2);
                // The pay-time split takes each row's ProdOrderAmt as input, which by now already
                // includes the order-discount shares.
                if (depositDiscArr.IsNullOrEmpty() || depositDiscArr.Count != wholeDiscounts.Count)
                {
                    //计算优惠分摊失败
                    _logger.Info($"整单支付优惠分摊计算优惠失败【{order.OrderInfo.OrderNo}】");
                    _orderService.SetOrderStatusAsync(order);
                    return;
                }
                for (var i = 0; i < wholeDiscounts.Count; i++)
                {
                    var product = wholeDiscounts[i];
                    var disMoney = depositDiscArr[i];
                    // With isPayDis set to true, only ProdDiscAmt and ProdPaidAmt change;
                    // ProdOrderAmt keeps its value from before payment.
                    ExecWholeDiscount(product, disMoney, true);
                }
            }


            //实际优惠=百分之百优惠+小计优惠+支付时优惠（减少支付金额为总优惠）
            order.OrderInfo.ProdPaidAmt = order.OrderProducts.Sum(x => x.ProdPaidAmt);

            // The header's PaidAmt (Amt minus DiscAmt, from Save) must equal the rows' paid sum
            // plus the header's package paid amount. With Amt 100 and discounts of 19, 81 is
            // needed. A mismatch is logged with the order JSON and the status is not set.
            if (order.OrderInfo.PaidAmt != order.OrderInfo.ProdPaidAmt + order.OrderInfo.PackagePaidAmt)
            {
                //计算失败
                var message = $"分摊金额计算失败,订单号:【{order.OrderInfo.OrderNo}】,总实付【{order.OrderInfo.PaidAmt}】,商品实付【{order.OrderInfo.ProdPaidAmt}】,打包费实付【{order.OrderInfo.PackagePaidAmt}】";
                _logger.Warn(message + "/r/n订单信息" + order.ToJson());
                return;
            }

            // Sharing succeeded, and the shared amounts go to OrderService with the status.
            _orderService.SetOrderStatusAsync(order);
        }

        /// <summary>
        /// 更新订单本地的状态
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public bool SetOrderInfoLocalStatus(string orderNo)
        {
            // An empty number returns false without calling the service.
            if (string.IsNullOrEmpty(orderNo))
            {
                return false;
            }
            return _orderService.SetOrderInfoLocalStatus(orderNo);
        }

        public void SetSharePayCodeUrl(string orderNo, string url)
        {
            // An empty number or URL is ignored.
            if (string.IsNullOrEmpty(orderNo) || string.IsNullOrEmpty(url))
            {
                return;
            }
            _orderService.SetSharePayCodeUrl(orderNo, url);
        }
        public bool UpdateSharePayOrderStatus(string orderNo, bool isSuccess = true, IotSharePayOrderInfoDto iotData = null)
        {
            // An empty number returns false.
            if (string.IsNullOrEmpty(orderNo))
            {
                return false;
            }
            return _orderService.UpdateSharePayOrderStatus(orderNo, isSuccess, null);
        }
        #endregion

        /// <summary>
        /// 本地修改失败，但是服务端是成功的订单集合
        /// </summary>
        /// <returns></returns>
        public List<SymeDorOrderDto> GetNoUploadOrderList()
        {
            //正常打印小票 然后打印结果失败 再次打印
            //撤销支付 
            var list = new List<SymeDorOrderDto>();

            // Orders to resync: local status 2 where the extension either has status 1 with header
            // status 4, or flags an unknown result. SetCancelPay sets localStatus 2 and
            // unknownResultFlag 1, so cancelled payments land here. An order without an extension
            // row cannot match, because both branches read extension columns.
            string sql = @"select * from symedor_order o 
                left join symedor_order_ext oe on o.orderNo = oe.orderNo 
                where o.localStatus=2 and ((oe.orderStatus=1 and o.orderStatus=4) OR oe.unknownResultFlag=1)";

            // Rows are mapped to the order DTO.
            return _dBHelper.SelectList<SymeDorOrderDto>(sql);
        }

        /// <summary>
        /// 本地修改失败，但是服务端是成功的订单集合
        /// </summary>
        /// <returns></returns>
        public List<SymeDorOrderDto> GetNoUploadSharePayOrderList()
        {
            //正常打印小票 然后打印结果失败 再次打印
            //撤销支付 
            var list = new List<SymeDorOrderDto>();

            // Share-pay orders (pmSign '06') with local status 2 and order status 2.
            string sql = @"select * from symedor_order o 
                left join symedor_order_ext oe on o.orderNo = oe.orderNo 
                where o.localStatus=2 and o.orderStatus=2 and o.pmSign='06'";

            return _dBHelper.SelectList<SymeDorOrderDto>(sql);
        }

        #region 订单创建

        private OrderBaseEntityDto CreateBaseInfo()
        {
            // Fields shared by header, detail and flow rows; Mapster copies them onto each kind.
            var orderBaseInfo = new OrderBaseEntityDto();
            // Every call draws a new id from IdWorker.
            orderBaseInfo.Id = IdWorker.Instance.nextId();
            orderBaseInfo.BrandGroupId = 0;//品牌集团ID,预留
            orderBaseInfo.TenantId = Global.UserInfo!.user_info.tenantId;
            // A store id of 0 becomes an empty string; any other value becomes its decimal text.
            orderBaseInfo.StoreId = Global.UserInfo?.user_info?.storeId == 0 ? string.Empty : Global.UserInfo?.user_info?.storeId.ToString();
            orderBaseInfo.StoreName = Global.UserInfo?.user_info?.storeName;
            orderBaseInfo.StoreCode = Global.UserInfo?.user_info?.storeCode;
            // The cashier id is parsed with ToInt, whereas the operator ids elsewhere use ToLong.
            orderBaseInfo.CashierId = Global.UserInfo!.userId.ToInt();
            orderBaseInfo.CashierName = Global.UserInfo!.accountName;
            orderBaseInfo.PosNo = Global.UserInfo!.user_info.posNo;
            return orderBaseInfo;
        }
        /// <summary>
        /// 空订单只能进行解挂或退出收银两个操作，
        /// </summary>
        private void ValidateOrder()
        {
            // Guard for members that need a non-empty current order.
            if (_orderService.IsEmpty)
            {
                throw new Exception("订单不能为空");
            }
        }
        /// <summary>
        /// 创建商品信息
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private SymeDorOrderDetail CreateProduct(SymeDorOrderDetailDto item)
        {
            // Base fields come from CreateBaseInfo, including a new Id.
            var product = CreateBaseInfo().Adapt<SymeDorOrderDetail>();

            // Combo weighed items (type 2, slave type "11") are forced to weight mode 1 on the
            // incoming item before it is copied.
            if (item.ProductType == 2 && item.slaveProductType == "11")
            {
                item.WeightWay = 1;//组合称重商品 默认按重量
            }


            // The business date is today, not a date taken from the cart.
            product.BusinessDate = DateTimeExtensions.yyyyMMdd(DateTime.Now);
            product.LcpayMerchantNo = Global.UserInfo.merchantNo;
            product.LcpayTerminalNo = Global.UserInfo.terminalNo;
            product.ProductSaleNo = item.ProductSaleNo;
            product.ShowNumber = item.ShowNumber;
            product.ProductId = item.ProductId;
            product.ProductName = item.ProductName;
            product.ProductType = item.ProductType;
            product.WeightWay = item.WeightWay;
            product.PriceVolatile = item.PriceVolatile;
            product.ParentId = item.ParentId;
            product.BarCode = item.BarCode;
            product.ProductImgUrl = item.ProductImgUrl;
            product.SubNo = item.SubNo;
            product.UnitId = item.UnitId;
            product.UnitName = item.UnitName;
            product.ShortName = item.ShortName;
            product.SpecId = item.SpecId;
            product.SpecName = item.SpecName;
            product.CategoryId = item.CategoryId;//取product没有
            product.CategoryName = item.CategoryName;
            product.Quantity = item.Quantity;
            product.SaleQuantity = item.SaleQuantity;
            product.ProdUnitAmt = item.ProdUnitAmt;
            product.PurchasePrice = item.PurchasePrice;
            product.ProdSalesAmt = item.ProdSalesAmt;
            product.ProdSubtotalDiscAmt = item.ProdSubtotalDiscAmt;
            // Subtotal is sales minus the cart's subtotal discount; for example, 30 and 5 give 25.
            product.ProdSubtotalAmt = product.ProdSalesAmt - product.ProdSubtotalDiscAmt;
            //给默认值，在优惠计算中再计算
            product.ProdDiscAmt = product.ProdSubtotalDiscAmt;
            // Paid is sales minus ProdDiscAmt, 25 in the same example; ExecuteShare later resets
            // and recomputes these values.
            product.ProdPaidAmt = product.ProdSalesAmt - product.ProdDiscAmt;
            product.BargainReason = item.BargainReason;
            product.PromotionInfo = item.PromotionInfo;
            product.PayTime = "";
            product.Memo = item.Memo;
            product.MemberNo = item.MemberNo;
            product.ConsumerName = item.ConsumerName;
            product.ConsumerPhone = item.ConsumerPhone;
            product.InvStatus = item.InvStatus;
            product.OpenId = "";
            product.MiniUserId = 0;
            // Detail rows record the account name as creator, whereas the header records the user
            // id.
            product.CreateUser = Global.UserInfo.accountName;
            product.CreateDate = DateTime.Now.ToDateTimeString();
            product.ModifyUser = "";
            product.ModifyDate = product.CreateDate;
            // The cart's row number is kept when present; otherwise a new 32-digit hex GUID is
            // used.
            product.OrderProductNo = item.OrderProductNo ?? Guid.NewGuid().ToString("N");
            product.ChannelUniqueId = item.ChannelUniqueId;
            product.ChannelProductId = item.ChannelProductId;
            product.ChannelSpecId = item.ChannelSpecId;
            product.PackageUnitAmt = item.PackageUnitAmt;
            product.PackageSalesAmt = item.PackageSalesAmt;
            product.PackageSubtotalDiscAmt = item.PackageSubtotalDiscAmt;
            product.PackageSubtotalAmt = item.PackageSubtotalAmt;
            product.PackageDiscAmt = item.PackageDiscAmt;
            product.PackagePaidAmt = item.PackagePaidAmt;

            product.RefundStatus = item.RefundStatus;
            product.GroupId = item.GroupId;
            product.GroupName = item.GroupName;
            product.OriginalSubtotalAmt = item.OriginalSubtotalAmt;
            product.ProdPrice = item.ProdPrice;
            product.ProductSaleType = item.ProductSaleType;
            product.VerifyNo = item.VerifyNo;
            product.ProductTag = item.ProductTag;
            // The order amounts are copied from the cart and recomputed by ExecuteShare.
            product.ProdOrderAmt = item.ProdOrderAmt;
            product.ProdOrderDiscAmt = item.ProdOrderDiscAmt;
            return product;
        }

        /// <summary>
        /// 创建商品信息
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private SymeDorOrderDetail CreateTempProduct(decimal Amount, PosProductModelDto item)
        {

            // Base fields as in CreateProduct.
            var product = CreateBaseInfo().Adapt<SymeDorOrderDetail>();

            // The id is drawn again, replacing the one from CreateBaseInfo.
            product.Id = IdWorker.Instance.nextId();
            product.BusinessDate = DateTimeExtensions.yyyyMMdd(DateTime.Now);
            product.LcpayMerchantNo = Global.UserInfo.merchantNo;
            product.LcpayTerminalNo = Global.UserInfo.terminalNo;
            // A fresh sale number, so no cart discount can point at this row.
            product.ProductSaleNo = Guid.NewGuid().ToString("N"); ;
            product.ProductId = item.id;
            product.ProductName = item.name;
            product.ProductType = item.ptype;
            product.WeightWay = item.weightWay;
            product.PriceVolatile = 0;//临时固定0
            product.ParentId = 0;
            product.BarCode = item.barCode;
            product.ProductImgUrl = "";
            product.SubNo = item.subNo;
            product.UnitId = item.unitId;
            product.UnitName = "";
            product.ShortName = item.shortName;
            product.SpecId = item.specId;
            product.SpecName = item.specName;
            product.CategoryId = item.categoryId;
            product.CategoryName = item.categoryName;
            product.Quantity = 1; //进入收款界面已经确定数量了
            product.SaleQuantity = 1;
            // Amount fills the unit price, sales, subtotal, paid, original subtotal and price;
            // there is no discount and no package.
            product.ProdUnitAmt = Amount;
            product.PurchasePrice = item.purPrice;
            product.ProdSalesAmt = Amount;
            product.ProdSubtotalDiscAmt = 0; //这个字段是不是应该填折扣金额
            product.ProdSubtotalAmt = Amount;
            //给默认值，在优惠计算中再计算
            product.ProdDiscAmt = 0;
            product.ProdPaidAmt = Amount;
            product.BargainReason = "";//临时空
            product.PromotionInfo = "";//临时空
            product.PayTime = "";//临时空
            product.Memo = "";//临时空
            product.MemberNo = ""; //临时空
            product.ConsumerName = "";//临时空
            product.ConsumerPhone = "";//临时空
            // The stock status is fixed at 1.
            product.InvStatus = 1;
            product.OpenId = "";
            product.MiniUserId = 0;
            product.CreateUser = Global.UserInfo.accountName;
            product.CreateDate = DateTime.Now.ToDateTimeString();
            product.ModifyUser = "";
            product.ModifyDate = product.CreateDate;
            product.OrderProductNo = Guid.NewGuid().ToString("N");
            product.ChannelUniqueId = "";
            product.ChannelProductId = "";
            product.ChannelSpecId = "";
            product.PackageUnitAmt = 0;
            product.PackageSalesAmt = 0;
            product.PackageSubtotalDiscAmt = 0;
            product.PackageSubtotalAmt = 0;
            product.PackageDiscAmt = 0;
            product.PackagePaidAmt = 0;

            product.RefundStatus = 0;
            product.GroupId = 0;
            product.GroupName = "";
            product.OriginalSubtotalAmt = Amount;
            product.ProdPrice = Amount;

            return product;
        }

        /// <summary>
        /// 创建流水信息
        /// </summary>
        /// <returns></returns>
        private SymeDorOrderFlow CreateFlow(CreteFlowParam param)
        {
            // Base fields, with a new id, from CreateBaseInfo.
            var flow = CreateBaseInfo().Adapt<SymeDorOrderFlow>();
            flow.BusinessDate = DateTimeExtensions.yyyyMMdd(DateTime.Now);
            // The trace number is used as the pay flow number too. IsOrderPaySuccess passes
            // TraceNo as the flow number to SetErrorOrderResult, which matches on payFlowNo, so
            // the two must stay equal.
            flow.PayFlowNo = param.traceNo;
            flow.TraceNo = param.traceNo;
            flow.TraceTime = param.traceTime;
            flow.PayType = param.payType;
            flow.LcPayMerchantNo = Global.UserInfo.merchantNo;
            flow.LcPayTerminalNo = Global.UserInfo.terminalNo;
            flow.OutTradeNo = param.OutTradeNo;
            flow.PaymentAmt = param.paymentAmt;
            flow.DiscAmt = param.discAmt;
            flow.ChangeAmt = param.changeAmt;
            // Paid is origin minus change minus discount. For example, origin 100, change 20 and
            // discount 0 give 80. PaymentAmt comes separately from the parameter.
            flow.PaidAmt = param.originAmt - param.changeAmt - param.discAmt;
            flow.PoundageAmt = param.PoundageAmt;
            // The flow status is the enum's int value.
            flow.PayStatusCode = (int)param.FlowPayStatus;
            flow.PayTime = DateTime.Now.ToDateTimeString();
            flow.CreateTime = DateTime.Now.ToDateTimeString();
            flow.PmSign = param.PmSign;
            flow.PayName = param.PmSignName;
            flow.OperatorId = Global.UserInfo!.userId.ToLong();
            flow.RefundFlowNo = "";
            flow.OrderChannel = 0;
            // N7 flows get source 7; all others get 1.
            if (param.IsN7)
            {
                flow.OrderSource = 7;
            }
            else
            {
                flow.OrderSource = 1;
            }
            // The member number stored is the card number. Without member info, all three fields
            // are empty strings.
            if (param.memberInfo != null)
            {
                flow.MemberNo = param.memberInfo.member_card_no;
                flow.ConsumerName = param.memberInfo.nick_name;
                flow.ConsumerPhone = param.memberInfo.phone;
            }
            else
            {
                flow.MemberNo = "";
                flow.ConsumerName = "";
                flow.ConsumerPhone = "";
            }

            flow.OpenId = "";
            flow.MiniUserId = 0;

            return flow;
        }
        #endregion

        #region 订单优惠管理

        /// <summary>
        /// 是否比率优惠
        /// </summary>
        /// <param name="discountMode"></param>
        /// <returns></returns>
        private bool IsRatioDiscount(DiscountMode discountMode)
        {
            // Only OffAmount counts as a ratio discount.
            if (discountMode == DiscountMode.OffAmount)
            {
                return true;
            }

            return false;
        }
        #endregion
        /// <summary>
        /// 执行单品优惠
        /// </summary>
        /// <param name="product"></param>
        /// <param name="discount"></param>
        private void ExecSignDiscount(SymeDorOrderDetail? product, SymeDorOrderDiscount discount)
        {
            // The discount's full amount, before any cap.
            var thisDiscAmt = discount.DiscAmt;
            // A zero discount changes nothing.
            if (thisDiscAmt == 0)
            {
                return;

            }
            // A product row and a sale number are both required.
            if (product == null || string.IsNullOrEmpty(discount.ProductSaleNo))
            {
                _logger.Info($"优惠没有关联商品【{discount.Id}】");
                return;
            }
            // The row's total discount if this one were applied in full.
            decimal totalDiscAmt = product.ProdDiscAmt + thisDiscAmt;
            // A zero-priced row takes no discount.
            if (product.ProdSalesAmt == 0)
            {
                return;
            }
            // The discount is capped so ProdDiscAmt never exceeds sales. With sales 30, 25 already
            // taken and a discount of 10, only 5 is applied; if nothing is left, it is skipped.
            if (product.ProdSalesAmt < totalDiscAmt)
            {
                _logger.Info($"优惠{thisDiscAmt} 单品优惠合计{totalDiscAmt} 商品名称【{product.ProductName}】 商品小计【{product.ProdSalesAmt}】,优惠主键【{discount.Id}】,订单号【{product.OrderNo}】");
                thisDiscAmt = product.ProdSalesAmt - product.ProdDiscAmt;
                if (thisDiscAmt <= 0)
                {
                    return;
                }
            }
            // SubtotalDisc 1 counts toward both the subtotal discount and the order discount.
            if (discount.SubtotalDisc == 1)
            {
                //订单小计优惠
                product.ProdSubtotalDiscAmt += thisDiscAmt;
                product.ProdOrderDiscAmt += thisDiscAmt;
                product.ProdSubtotalAmt = product.ProdSalesAmt - product.ProdOrderDiscAmt;
                product.ProdDiscAmt += thisDiscAmt;
            }
            else
            {
                //订单优惠
                if (discount.PayDisc == 0)
                {
                    // An order discount raises ProdOrderDiscAmt; a pay-time discount (PayDisc
                    // non-zero) only lowers the paid amount.
                    product.ProdOrderDiscAmt += thisDiscAmt;
                }
                product.ProdDiscAmt += thisDiscAmt;
            }
            // With sales 60 and a subtotal discount of 10: ProdOrderDiscAmt 10, ProdOrderAmt 50,
            // ProdPaidAmt 50.
            product.ProdOrderAmt = product.ProdSalesAmt - product.ProdOrderDiscAmt;
            product.ProdPaidAmt = product.ProdSalesAmt - product.ProdDiscAmt;

            _logger.Info($"优惠{thisDiscAmt} 优惠合计{totalDiscAmt}  商品名称【{product.ProductName}】商品小计【{product.ProdSalesAmt}】");
        }

        /// <summary>
        /// 执行整单优惠
        /// </summary>
        /// <param name="product"></param>
        /// <param name="disMoney"></param>
        /// <param name="isPayDis"></param>
        private void ExecWholeDiscount(SymeDorOrderDetail product, decimal disMoney, bool isPayDis = false)
        {
            // A zero share or a missing row changes nothing.
            if (disMoney == 0 || product == null)
            {
                return;
            }

            //分摊优惠不能大于商品销售额
            decimal prodMoney = product.ProdSubtotalAmt;
            // The share is capped at ProdSubtotalAmt. With a subtotal of 20 and a share of 25, 20
            // is applied, and the trimmed 5 is not passed to another row.
            if (prodMoney <= disMoney)
            {
                _logger.Info($"整单优惠{disMoney} 商品名称【{product.ProductName}】 商品小计【{prodMoney}】,商品主键【{product.Id}】,订单号【{product.OrderNo}】");
                disMoney = prodMoney;
            }
            // An order share raises ProdOrderDiscAmt; a pay-time share does not.
            if (!isPayDis)
            {
                product.ProdOrderDiscAmt += disMoney;
            }
            product.ProdDiscAmt += disMoney;
            // With sales 60, subtotal 50, discount 10 and a share of 5: ProdOrderDiscAmt 15,
            // ProdDiscAmt 15, ProdOrderAmt 45, ProdPaidAmt 45.
            product.ProdOrderAmt = product.ProdSalesAmt - product.ProdOrderDiscAmt;
            product.ProdPaidAmt = product.ProdSalesAmt - product.ProdDiscAmt;

            _logger.Info($"整单优惠{disMoney} 商品名称【{product.ProductName}】商品小计【{prodMoney}】");
        }


        /// <summary>
        /// 热敏打印小票
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="isRecover">是否恢复打印</param>
        public void Print(string orderNo, bool isRecover)
        {
            // isRecover is passed to the print service unchanged.
            _orderPrintService.PrinteOrderByOrderNo(orderNo, isRecover);
        }

        /// <summary>
        /// 分享付预订单打印
        /// </summary>
        /// <param name="orderNo"></param>
        public void SharePayPrePrint(string orderNo, bool isQueryOrder = false)
        {
            // Prints the pre-order for orderNo with fixed arguments null, false and true.
            _orderPrintService.PrintePreOrder(null, false, orderNo, true);
        }

        /// <summary>
        /// 根据服务端的订单数据打印
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public Task PrintOrderInfoByServiceData(string orderNo)
        {
            // The returned task completes when the print service's call does.
            return _orderPrintService.PrintOrderInfoByServiceData(orderNo);
        }
        public void SetCancelPay(string orderNo)
        {
            // An empty number is ignored.
            if (string.IsNullOrEmpty(orderNo))
            {
                return;
            }
            // One batch sets local status 2 and unknownResultFlag 1, which puts the order into
            // GetNoUploadOrderList.
            string sql = " update symedor_order set localStatus=2 where orderNo='" + SqlEscape(orderNo) + "'; ";
            sql += " update symedor_order_ext set unknownResultFlag = 1 where orderNo='" + SqlEscape(orderNo) + "' ; ";
            int count = _dBHelper.ExecuteNonQuery(sql);
            // Zero affected rows is logged as an error, not thrown.
            if (count == 0)
            {
                _logger.Error("设置订单为取消支付失败" + orderNo);
            }
        }
        /// <summary>
        /// 查询待确认支付结果的订单
        /// </summary>
        /// <param name="verificationListParam"></param>
        /// <returns></returns>
        public (int, List<CasherSureOrderModelDto>) GetErrorOrders(CasherSureQueryParamDto verificationListParam)
        {
            int totalCount = 0;
            // A null parameter falls back to default query settings.
            var param = verificationListParam ?? new CasherSureQueryParamDto();
            StringBuilder sbWhere = new StringBuilder();
            // An order number narrows the query to that order alone; the flag and date filters are
            // then not added.
            if (!string.IsNullOrEmpty(param.OrderNo))
            {
                sbWhere.AppendLine($"AND flow.orderNo = '{SqlEscape(param.OrderNo)}'");
            }
            else
            {
                // Either flag limits the query to orders with isCashierSure 1.
                if (param.IsAcceptResults || param.QueryAll)
                {
                    sbWhere.AppendLine($" AND isCashierSure = 1 ");
                }
                // Both bounds are needed. Each is parsed by DateTime.Parse, which throws on
                // unreadable text, and reformatted to yyyy-MM-dd HH:mm:ss; BETWEEN includes both
                // ends.
                if (param.OrderCreateStart.IsNotNullAndEmpty() && param.OrderCreateEnd.IsNotNullAndEmpty())
                {
                    var begin = DateTime.Parse(param.OrderCreateStart).ToString("yyyy-MM-dd HH:mm:ss");
                    var end = DateTime.Parse(param.OrderCreateEnd).ToString("yyyy-MM-dd HH:mm:ss");
                    sbWhere.AppendLine($" AND strftime('%Y-%m-%d %H:%M:%S', ord.createDate) BETWEEN '{begin}' AND '{end}'");
                }
            }

            // Base filters: the current store, flow status 1, 2 or 5, the four listed payment
            // signs, isCashierSure above 0, and at least one of payFlowNo, traceTime and
            // outTradeNo non-blank. The filters on flow columns drop orders with no flow despite
            // the left join.
            var sqlBase = $@"
                                    from symedor_order_ext ext
	                                inner join symedor_order ord  on ord.orderNo=ext.orderNo
                                    left join symedor_order_flow flow on ord.orderNo=flow.orderNo
                                    WHERE ord.storeId = {Global.UserInfo.user_info.storeId} AND flow.payStatusCode in (1,2,5) AND flow.pmSign in('01','04','10','15') AND ext.isCashierSure >0
                                        {sbWhere} AND NOT (IFNULL(flow.payFlowNo, '')='' AND IFNULL(flow.traceTime, '')='' AND IFNULL(flow.outTradeNo, '')='') ";
            string sqlCount = @"
                                    SELECT
                                        COUNT(*)
                                    " + sqlBase;
            // In this mode, only page 1 runs the count; -1 tells the caller that no count was
            // taken.
            if (param.countAtFirstPageOnly && param.pageIndex != 1)
            {
                totalCount = -1;
            }
            else
            {
                totalCount = _dBHelper.SelectCount(sqlCount);
                // A zero count returns an empty list and skips the page query.
                if (totalCount == 0)
                {
                    return (totalCount, new List<CasherSureOrderModelDto>());
                }
            }

            var sqlPaging = @"
                                SELECT
                                    ord.id as orderId,
                                    flow.id as FlowId,
	                                ord.orderNo,
	                                flow.paidAmt as amount,
	                                ord.createDate as orderCreateTime,
	                                ext.isCashierSure,
                                    ext.isN7,
                                    ext.thridPayContent,
                                    flow.pmsign,
                                    flow.payName as pmsignName,
                                     flow.payStatusCode,
                                    flow.updateTime,
                                flow.payFlowNo as terminalTrace,
                                flow.traceTime as terminalTime,
                                flow.outTradeNo
                                " + sqlBase + @"
                                ORDER BY ord.createDate DESC ";

            // QueryAll returns every matching row without paging.
            if (!param.QueryAll)
            {
                // For example, page 3 with a page size of 20 gives LIMIT 20 OFFSET 40.
                sqlPaging += $" LIMIT {param.pageSize} OFFSET {(param.pageIndex - 1) * param.pageSize}";
            }

            var dataList = _dBHelper.SelectList<CasherSureOrderModelDto>(sqlPaging);
            return (totalCount, dataList);
        }
        /// <summary>
        /// 查询开始时间
        /// </summary>
        /// <param name="beginTime"></param>
        /// <returns></returns>
        public List<SymeDorOrderDto> GetOrderListByBeginTime(string beginTime)
        {
            if (string.IsNullOrEmpty(beginTime))
            {
                // An empty start time returns null.
                return null;
            }
            // Unpaid orders (payStatus 0) of the current store with local status 0, created at or
            // after beginTime.
            string sql = $@"select * from symedor_order WHERE storeId = {Global.UserInfo.user_info.storeId.ToLong()} AND payStatus = 0 AND   localStatus = 0 AND 
                createDate >= '{SqlEscape(beginTime):yyyy-MM-dd}'";
            return _dBHelper.SelectList<SymeDorOrderDto>(sql);
        }


        /// <summary>
        /// 验证结果修改
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool SetErrorOrderResult(CasherSureOrderModelDto orderModelDto, ResponsePayDto data, bool isSuccess)
        {

            var paramFlow = new SymeDorOrderFlow();

            // The extension flag becomes 2 for a confirmed success or 3 for a failure; the flow
            // status becomes 1 or 2.
            int isCashierSure = isSuccess ? 2 : 3;
            paramFlow.PayStatusCode = isSuccess ? 1 : 2;
            paramFlow.OrderNo = orderModelDto.OrderNo;
            paramFlow.PayFlowNo = orderModelDto.TerminalTrace;
            // The extension flag is updated on both paths.
            string updateSql = $"  update symedor_order_ext set isCashierSure = {isCashierSure} where orderNo='{SqlEscape(orderModelDto.OrderNo)}' ; ";

            // A failure updates only the flow's status and update time; amounts stay as they were.
            if (!isSuccess)
            {
                updateSql += $" update symedor_order_flow set updateTime='{DateTime.Now.ToDateTimeString()}',payStatusCode={paramFlow.PayStatusCode} where orderNo='{SqlEscape(paramFlow.OrderNo)}' and payFlowNo='{SqlEscape(paramFlow.PayFlowNo)}';";
                return _dBHelper.ExecuteNonQuery(updateSql) > 0;
            }

            // The pay time is set only when end_time is given. Otherwise PayTime stays null,
            // SqlEscape keeps it null, and the written literal is ''.
            if (!string.IsNullOrEmpty(data.end_time))
            {
                paramFlow.PayTime = (data.end_time).YMDHMSToReadable();
            }


            paramFlow.UpdateTime = DateTime.Now.ToDateTimeString();
            paramFlow.OutTradeNo = data.out_trade_no;
            // An empty pay_type leaves PayType at the new flow's default.
            if (!string.IsNullOrEmpty(data.pay_type))
            {
                paramFlow.PayType = data.pay_type.ToInt(); //支付方式
            }
            // total_fee is an amount in fen, converted by FenToYuan.
            paramFlow.PaymentAmt = data.total_fee.ToInt().FenToYuan(); //payment_amt
            // With total_fee 1000 and receipt_fee 900, the discount is 100 before conversion. An
            // equal, blank or zero receipt fee gives no discount.
            if (data.total_fee != data.receipt_fee && !string.IsNullOrWhiteSpace(data.receipt_fee) &&
                data.receipt_fee.ToInt() > 0)
            {
                paramFlow.DiscAmt = (data.total_fee.ToInt() - data.receipt_fee.ToInt()).FenToYuan(); //fee
            }
            else
            {
                paramFlow.DiscAmt = 0;
            }

            // Paid is the payment amount minus the discount.
            paramFlow.PaidAmt = paramFlow.PaymentAmt - paramFlow.DiscAmt;

            // The flow is rewritten with the channel's amounts, status 1, pay type and trade
            // number.
            updateSql += $" update symedor_order_flow set payTime='{SqlEscape(paramFlow.PayTime)}',updateTime='{paramFlow.UpdateTime}',outTradeNo='{SqlEscape(paramFlow.OutTradeNo)}',paymentAmt={paramFlow.PaymentAmt},\r\n                    discAmt={paramFlow.DiscAmt},paidAmt={paramFlow.PaidAmt},payStatusCode={paramFlow.PayStatusCode},payType={paramFlow.PayType} where orderNo='{SqlEscape(paramFlow.OrderNo)}' and payFlowNo='{SqlEscape(paramFlow.PayFlowNo)}';";
            // The header is marked paid (payStatus 1) with the same pay time and type.
            updateSql += $" update symedor_order set payTime='{SqlEscape(paramFlow.PayTime)}',payType='{paramFlow.PayType}',payStatus=1 where orderNo='{SqlEscape(paramFlow.OrderNo)}' ;";
            _logger.Info("修改待收款订单状态执行sql语句");
            // True when the batch changed at least one row.
            return _dBHelper.ExecuteNonQuery(updateSql) > 0;

        }
        /// <summary>
        /// 删除业务场景校验成功的记录
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public bool RemoveOrderExtInfo(string orderNo)
        {
            // An empty number returns false.
            if (string.IsNullOrEmpty(orderNo))
            {
                return false;
            }
            // Only extension rows confirmed as successful (isCashierSure 2) are deleted.
            string sqlStr = "delete from symedor_order_ext where orderNo='" + SqlEscape(orderNo) + "' and isCashierSure=2";

            if (_dBHelper.ExecuteNonQuery(sqlStr) > 0)
            {
                _logger.Info("移除订单扩展表已确认支付成功的订单[" + orderNo + "]");
                return true;
            }
            return false;
        }
        /// <summary>
        /// 修改离线订单的状态为在线订单
        /// </summary>
        /// <param name="request"></param>
        public async Task<bool> OrderComplete(OrderCompleteReqestDto request)
        {
            try
            {

                // The request's fields become the body dictionary.
                var dic = request.ToDictionary();

                //向服务端发送请求修改外卖订单的状态为接单成功
                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/orderComplete");
                (string jsonStr, Dictionary<string, string> header) = RequestBuilder.BuildRequest(dic, "100");
                // RequestBuilder's body and headers are posted to the order server.
                var result = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, jsonStr, header, "");
                if (!string.IsNullOrWhiteSpace(result))
                {
                    var resultObject = result.ToDynamicObject<Order.Main.Http.ApiResponse>();
                    // Only a parsed response with Success true counts.
                    if (resultObject != null && resultObject?.Success == true)
                    {
                        _logger.Info($"离线订单支付状态核销成功，订单[{request.orderNo}]同步到服务端成功");
                        return true;
                    }
                }
                // An empty or unsuccessful response returns false.
                _logger.Info($"离线订单支付状态核销成功，订单[{request.orderNo}]同步到服务端失败");
                return false;
            }
            catch (Exception e)
            {
                // Any exception is logged and gives false.
                _logger.Error(e, "订单完成状态接口修改异常");
                return false;
            }

        }

        public async Task<bool> GetOrderPayAsyc(string PmSign, bool IsN7, RequestQueryPay requestQueryPay)
        {
            return false;
        }
        /// <summary>
        /// Asks the payment channel about the order's newest flow and records the outcome locally.
        /// It returns (true, "") only when the channel reports payment and the local update changes
        /// rows. A reported failure returns false with the channel's message; any other outcome
        /// returns false with an empty message.
        /// </summary>
        public async Task<(bool, string)> IsOrderPaySuccess(string orderNo)
        {
            string message = string.Empty;
            _logger.Info($"订单[{orderNo}]为待收款，执行查询支付结果");
            //中台 01微信 04 支付宝 10 银联
            //NC 支付宝小程序：16     数币:17   
            string isAll = "'01','04','10','15','-999'";
            // The newest flow by createTime with one of the listed signs is chosen. It is joined
            // with the extension to get isN7 and the stored third-party content.
            var sql = $"select * from symedor_order_flow f " +
                                $"left join symedor_order_ext ext On   f.OrderNo = ext.OrderNo  where f.pmSign in({isAll}) AND f.OrderNo='{SqlEscape(orderNo)}' order by createTime desc";
            var flow = _dBHelper.SelectOne<PayOrderFlow>(sql);
            // No matching flow returns (false, "").
            if (flow == null)
            {
                return (false, message);
            }

            // The query uses the flow's trade number, trace time and trace number.
            RequestQueryPay requestQueryPay = new RequestQueryPay()
            {
                out_trade_no = flow.outTradeNo,
                terminal_time = flow.traceTime,
                terminal_trace = flow.traceNo
            };
            // For this payment type on the native app, the trace number is sent as out_trade_no.
            if (flow.pmSign.PmsignToPaymentType() == PmSignType.USDC && GlobalData.Instance.CurAppType == AppChannelType.NativeApp)
            {
                requestQueryPay.out_trade_no = requestQueryPay.terminal_trace;
            }

            ResponsePayDto? response = null;

            //目前就只有校园餐 APP端才会走下面的逻辑
            if (flow.pmSign.IsSchoolPayPmsign())
            {
                // School pay passes the content saved by Save from Global.SchoolTerminalPara.
                response = await _payService.GetSchoolOrderAsync(requestQueryPay, flow.ThridPayContent);
            }
            else
            {
                if (flow.isN7 == 1)
                {
                    // N7 flows use the pre-pay query.
                    response = await _payService.QueryPrePay(requestQueryPay);
                }
                else
                {
                    // All other flows use the standard query.
                    response = await _payService.QueryAsync(requestQueryPay);
                }
            }

            if (response != null)
            {
                // Return code and result code "01" together mean paid.
                if ("01".Equals(response.return_code) && "01".Equals(response.result_code))
                {
                    //组装参数
                    bool isSuccess = true;
                    // Outside the native app, the server must accept OrderComplete before anything
                    // changes locally. On the native app, the local update runs directly.
                    if (GlobalData.Instance.CurAppType != AppChannelType.NativeApp)
                    {
                        //调用核心层完成订单支付

                        _logger.Info($"支付状态查询成功，准备更新服务端订单状态");
                        isSuccess = false;
                        var completeRequest = new OrderCompleteReqestDto()
                        {
                            orderNo = orderNo,
                            payFlowInfoList = new List<PayFlowInfo>(),
                        };
                        var completeFlowInfo = new PayFlowInfo();
                        completeFlowInfo.outTradeNo = response.out_trade_no;
                        completeFlowInfo.channelOrderNo = response.channel_order_no;
                        completeFlowInfo.payFlowNo = flow.traceNo;
                        completeFlowInfo.payTime = response.end_time;
                        completeFlowInfo.payType = response.pay_type;
                        // total_fee goes through ToInts and then FenToYuan.
                        completeFlowInfo.paymentAmt = response.total_fee.ToInts().FenToYuan();
                        completeFlowInfo.pmSign = flow.pmSign;
                        completeFlowInfo.pmSignName = flow.payName;
                        completeRequest.payFlowInfoList.Add(completeFlowInfo);

                        // isSuccess now reflects the server's answer only.
                        isSuccess = await OrderComplete(completeRequest);
                    }
                    if (isSuccess)
                    {
                        _logger.Info($"订单[{orderNo}]为待收款，查询支付结果为成功，准备修改数据库状态");
                        //修改数据库的本笔订单流水的状态为成功
                        if (SetErrorOrderResult(new CasherSureOrderModelDto { OrderNo = orderNo, TerminalTrace = flow.traceNo }, response, true))
                        {
                            _logger.Info($"订单[{orderNo}]为待收款，查询支付结果为成功，修改数据库状态成功");
                            return (true, message);
                        }
                    }
                    // The server refused, or the local update changed no rows.
                    return (false, message);
                }
                else if ("01".Equals(response.return_code) && "02".Equals(response.result_code))
                {
                    //失败修改流水状态为失败，如果是消费码支付要修改订单表状态为失败，结算提示弹窗提示失败
                    _logger.Info($"订单[{orderNo}]为待收款，查询支付结果为失败，修改流水状态");
                    // Result code "02" marks the flow failed locally, and the channel's return_msg
                    // is returned.
                    SetErrorOrderResult(new CasherSureOrderModelDto { OrderNo = orderNo, TerminalTrace = flow.traceNo }, response, false);
                    message = response.return_msg;
                    return (false, message);
                }
            }
            // A null response or any other codes leave local data untouched.
            return (false, message);
        }

        /// <summary>
        /// 根据班次主键查订单数据
        /// </summary>
        /// <param name="shiftId"></param>
        /// <returns></returns>
        public List<SymeDorOrderDto> GetOrdersByShiftId(long shiftId)
        {
            // Current shift, orders the current user operated or created, current tenant. Includes
            // statuses 0, 4 and 5 except sources 2 and 3, plus share-pay orders ('06') with status
            // 1.
            string sql = $@" SELECT * from symedor_order
                                where shiftNo='{Global.ShiftNo}' and (OperatorId={Global.UserInfo!.userId.ToLong()} OR createUser={Global.UserInfo!.userId.ToLong()}) and tenantId={Global.UserInfo.user_info.tenantId} 
                                      and ((orderStatus in (0,4,5) and orderSource not in (2,3)) or (orderStatus ='1' and pmSign='06' ))
                                ORDER BY OrderTime DESC ";

            return _dBHelper.SelectList<SymeDorOrderDto>(sql);
        }
        /// <summary>
        /// 根据订单号查支付流水数据
        /// </summary>
        /// <param name="lst"></param>
        /// <returns></returns>
        public List<SymeDorOrderFlowDto> GetOrderPaysByOrderIds(List<string> lst)
        {
            // Flows with status 1 or 5 for the given orders; each number is escaped before the
            // list is joined.
            string sql = " SELECT * from symedor_order_flow\r\n                                where  payStatusCode in (1,5)";
            sql += " AND orderNo in (" + (lst?.Select(SqlEscape)).ToCommaSeparatedString("'") + ")";
            return _dBHelper.SelectList<SymeDorOrderFlowDto>(sql);
        }
        /// <summary>
        /// 根据订单号查商品数据
        /// </summary>
        /// <param name="lst"></param>
        /// <returns></returns>
        public List<SymeDorOrderDetailDto> GetOrderProductsByOrderIds(List<string> lst)
        {
            // All detail rows of the given orders, with each number escaped.
            string sql = " SELECT * from symedor_order_detail\r\n                                 where  1=1";
            sql += " AND orderNo in (" + (lst?.Select(SqlEscape)).ToCommaSeparatedString("'") + ")";
            return _dBHelper.SelectList<SymeDorOrderDetailDto>(sql);
        }
        /// <summary>
        /// 根据订单号查优惠数据
        /// </summary>
        /// <param name="lst"></param>
        /// <returns></returns>
        public List<SymeDorOrderDiscountDto> GetOrderDiscsByOrderIds(List<string> lst)
        {
            // All discount rows of the given orders, with each number escaped.
            string sql = " SELECT * from symedor_order_discount\r\n                                 where  1=1";
            sql += " AND orderNo in (" + (lst?.Select(SqlEscape)).ToCommaSeparatedString("'") + ")";
            return _dBHelper.SelectList<SymeDorOrderDiscountDto>(sql);
        }
        /// <summary>
        /// 查询今日统计
        /// </summary>
        /// <returns></returns>
        public TodayStatisticsInfoDto QueryTodayStatistics()
        {
            // The window runs from today 00:00:00 to tomorrow 00:00:00, and BETWEEN includes both
            // ends. It is limited to the current tenant and shift, and TotalMoney is rounded to
            // two decimals.
            string sql =
    $@"SELECT 
                            -- 总金额：只计算 orderStatus in (0,4) 以及 orderStatus=1 and pmSign=06  的订单
                            ROUND(
                                SUM(
                                    CASE 
                                        WHEN orderStatus IN (0,4) OR (pmSign = '06' and orderStatus=1)  THEN PaidAmt 
                                        ELSE 0 
                                    END
                                ), 2
                            ) AS TotalMoney,

                            -- 总笔数：包含 orderStatus in (0,4) 以及 (orderStatus in (1,5) and pmSign='06') 的所有订单
                            COUNT(
                                CASE 
                                    WHEN orderStatus IN (0,4) OR (pmSign = '06' and orderStatus in (1,5)) 
                                    THEN 1 
                                END
                            ) AS TotalCount 

                        FROM symedor_order 
                        WHERE tenantId = {Global.UserInfo.user_info.tenantId} 
                          AND orderTime BETWEEN  '{DateTime.Now.Date.DateToString("yyyy-MM-dd HH:mm:ss")}' AND '{DateTime.Now.Date.AddDays(1).DateToString("yyyy-MM-dd HH:mm:ss")}'
                          AND shiftNo = '{Global.ShiftNo}';";

            // One summary row is expected.
            return _dBHelper.SelectOne<TodayStatisticsInfoDto>(sql.ToString());
        }
        /// <summary>
        /// 查询订单
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public List<SymeDorOrderDto> GetOrdersByTime(DateTime startTime, DateTime endTime)
        {
            // An inclusive time range over the tenant's orders with status 0 or 4, not limited to
            // a store.
            string sql = $" SELECT * from symedor_order\r\n                                where  OrderTime Between '{startTime.DateToString("yyyy-MM-dd HH:mm:ss")}' AND '{endTime.DateToString("yyyy-MM-dd HH:mm:ss")}' and tenantId={Global.UserInfo.user_info.tenantId} \r\n                                      and orderStatus in (0,4)\r\n                                ORDER BY OrderTime DESC ";
            return _dBHelper.SelectList<SymeDorOrderDto>(sql);
        }


        /// <summary>
        /// 查询商品TOP 10
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="IsTypeRank">按类排名</param>
        /// <returns></returns>
        public List<Top10RankDto> GetTop10Products(DateTime startTime, DateTime endTime, bool IsTypeRank)
        {
            // Ranks by quantity sold. Amount is the sum of ProdPaidAmt as shared by ExecuteShare,
            // and product types 4 and 6 are left out.
            string sql =
   $@" SELECT productId as RankId,productName as RankName, 
                             SUM(saleQuantity) AS Quantity, SUM(ProdPaidAmt) AS Amount 
                             from symedor_order_detail where productType NOT IN ('4', '6') 
                             AND OrderNo IN (SELECT OrderNo from symedor_order
                                where  OrderTime Between '{startTime.DateToString("yyyy-MM-dd HH:mm:ss")}' AND '{endTime.DateToString("yyyy-MM-dd HH:mm:ss")}' and tenantId={Global.UserInfo.user_info.tenantId} 
                                      and orderStatus in (0,4)) group by productId,productName 
                              order by SUM(saleQuantity) desc limit 10 OFFSET 0 ;";

            // Category mode groups by categoryId and returns no RankName column.
            if (IsTypeRank)
            {
                sql =
    $@" SELECT categoryId as RankId, 
                             SUM(saleQuantity) AS Quantity, SUM(ProdPaidAmt) AS Amount 
                             from symedor_order_detail where productType NOT IN ('4', '6') 
                             AND OrderNo IN (SELECT OrderNo from symedor_order
                             where  OrderTime Between '{startTime.DateToString("yyyy-MM-dd HH:mm:ss")}' AND '{endTime.DateToString("yyyy-MM-dd HH:mm:ss")}' and tenantId={Global.UserInfo.user_info.tenantId} 
                              and orderStatus in (0,4)) group by categoryId 
                             order by SUM(saleQuantity) desc limit 10 OFFSET 0 ;";

            }

            // At most 10 rows are returned.
            return _dBHelper.SelectList<Top10RankDto>(sql);
        }

        /// <summary>
        /// 按照条件查询订单
        /// </summary>
        /// <param name="paymentStatisticsParam">查询条件</param>
        /// <returns></returns>
        public List<SymeDorOrderDto> SearchOrdersByOption(PaymentStatisticsParam paymentStatisticsParam)
        {
            // Current store and tenant, status 0 or 4, payStatus not 0; the bounds are text
            // produced by Convert.ToString.
            string sql = $" SELECT * from symedor_order\r\n                        where orderTime BETWEEN '{SqlEscape(Convert.ToString(paymentStatisticsParam.StartTime))}' AND '{SqlEscape(Convert.ToString(paymentStatisticsParam.EndTime))}' and storeId={Global.UserInfo.user_info.storeId} \r\n                        and tenantId={Global.UserInfo.user_info.tenantId} and orderStatus in (0,4) and payStatus != 0 \r\n                        ORDER BY orderTime DESC ";
            return _dBHelper.SelectList<SymeDorOrderDto>(sql);
        }

        #region 服务端


        /// <summary>
        /// 查询服务端订单
        /// </summary>
        /// <returns></returns>
        public async Task<QueryOrderResp?> GetServiceOrder(string orderno)
        {

            // The server's single-order endpoint, posted with the order number.
            var url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/get/order");
            (string str, Dictionary<string, string> dictionary) = RequestBuilder.BuildRequest(new Dictionary<string, object>() { { "orderNo", orderno } }, "100");
            // The raw response text is parsed into QueryOrderResp.
            return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, str, dictionary, "")).GetObject<QueryOrderResp>();

        }
        /// <summary>
        /// 保存最新订单
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="scrOrderNo"></param>
        /// <returns></returns>
        public async Task<bool> SaveOtherOrder(string orderNo, string scrOrderNo)
        {
            try
            {
                // The refund order and its source order are both fetched.
                var refundorder = await GetServiceOrder(orderNo);
                var orderdata = await GetServiceOrder(scrOrderNo);

                // Both must succeed with data; otherwise the failure is logged and false is
                // returned. A null response throws inside the try and also ends as false.
                if (refundorder.Success && orderdata.Success && refundorder.ActualData != null && orderdata.ActualData != null)
                {
                    // A local Mapster configuration that matches server and local field names
                    // case-insensitively.
                    TypeAdapterConfig TypeAdapterConfig = new();
                    TypeAdapterConfig.ForType<Order.Core.Models.Response.Order, SymeDorOrder>().NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
                    TypeAdapterConfig.ForType<OrderFlowNewListItem, SymeDorOrderFlow>().NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
                    TypeAdapterConfig.ForType<OrderDetailNewListItem, SymeDorOrderDetail>().NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);

                    OrderEntity refundorderentity = new OrderEntity()
                    {
                        OrderInfo = refundorder.ActualData.order?.Adapt<SymeDorOrder>(TypeAdapterConfig),
                        OrderFlows = refundorder.ActualData.orderFlowNewList?.Adapt<List<SymeDorOrderFlow>>(TypeAdapterConfig),
                    };
                    // Server pay-type codes are converted to local ones.
                    refundorderentity.OrderFlows?.ForEach(x => x.PayType = System.StringExtensions.ServicePayTypeToLocal(x.PayType));
                    // Detail items get the header's PosNo before mapping.
                    refundorder.ActualData.orderDetailNewList?.ForEach(x => x.posNo = refundorderentity.OrderInfo?.PosNo);
                    refundorderentity.OrderProducts = refundorder.ActualData.orderDetailNewList?.Adapt<List<SymeDorOrderDetail>>(TypeAdapterConfig);

                    OrderEntity orderentity = new OrderEntity()
                    {
                        OrderInfo = orderdata.ActualData.order?.Adapt<SymeDorOrder>(TypeAdapterConfig),
                        OrderFlows = orderdata.ActualData.orderFlowNewList?.Adapt<List<SymeDorOrderFlow>>(TypeAdapterConfig),
                    };
                    orderentity.OrderFlows?.ForEach(x => x.PayType = System.StringExtensions.ServicePayTypeToLocal(x.PayType));
                    orderdata.ActualData.orderDetailNewList?.ForEach(x => x.posNo = orderentity.OrderInfo?.PosNo);
                    orderentity.OrderProducts = orderdata.ActualData.orderDetailNewList?.Adapt<List<SymeDorOrderDetail>>(TypeAdapterConfig);

                    // Both entities go to SaveReturnOrder together.
                    var result = _orderService.SaveReturnOrder(refundorderentity, orderentity);
                    // True once SaveReturnOrder has run.
                    return true;
                }
                else
                {
                    _logger.Info($"SaveOtherOrders失败");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the method returns false.
                _logger.Error($"SaveOtherOrders失败：{ex.Message}");
            }
            return false;
        }

        public async Task<bool> SaveServerOrder(string orderNo)
        {
            try
            {
                //查询服务器订单 
                var orderdata = await GetServiceOrder(orderNo);

                // Only a successful response with data is saved; anything else returns false.
                if (orderdata.Success
                   && orderdata.ActualData != null

                   )
                {
                    //保存订单，此时映射对应的状态
                    //填充订单信息


                    TypeAdapterConfig TypeAdapterConfig = new();
                    // Same case-insensitive mapping as SaveOtherOrder.
                    TypeAdapterConfig.ForType<Order.Core.Models.Response.Order, SymeDorOrder>().NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
                    TypeAdapterConfig.ForType<OrderFlowNewListItem, SymeDorOrderFlow>().NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
                    TypeAdapterConfig.ForType<OrderDetailNewListItem, SymeDorOrderDetail>().NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);

                    OrderEntity sOrderentity = new OrderEntity()
                    {
                        OrderInfo = orderdata.ActualData.order?.Adapt<SymeDorOrder>(TypeAdapterConfig),
                        OrderFlows = orderdata.ActualData.orderFlowNewList?.Adapt<List<SymeDorOrderFlow>>(TypeAdapterConfig),
                    };

                    // Detail items get the header's PosNo before mapping.
                    orderdata.ActualData.orderDetailNewList?.ForEach(x => x.posNo = sOrderentity.OrderInfo?.PosNo);
                    sOrderentity.OrderProducts = orderdata.ActualData.orderDetailNewList?.Adapt<List<SymeDorOrderDetail>>(TypeAdapterConfig);

                    sOrderentity.OrderFlows?.ForEach(x =>
                    {
                        // Server pay-type codes are converted to local ones.
                        x.PayType = System.StringExtensions.ServicePayTypeToLocal(x.PayType);
                    });

                    // The result of SaveThridOrder is returned as is.
                    return await _orderService.SaveThridOrder(sOrderentity);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the method returns false.
                _logger.Error($"SaveServerOrder失败：{ex.Message}");

            }

            return false;
        }
       
        #endregion

        #region 分享付
        /// <summary>
        /// 查询分享付支付码地址
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public async Task<SharePayCodeResultModel> GetSharePayCode(string orderNo)
        {
            //分享付支付小票不会替换，会新打印，所以不用动小票打印
            var url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/sharePay/code");
            (string str, Dictionary<string, string> dictionary) = RequestBuilder.BuildRequest(new Dictionary<string, object>() { { "orderNo", orderNo } }, "100");

            // Posts the order number and parses the reply as a share-pay code result.
            return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, str, dictionary, "")).GetObject<SharePayCodeResultModel>();
        }

        public async Task<bool> SharePayCancel(string orderNo)
        {
            try
            {
                //分享付订单取消服务端修改为异常状态，pc端短信发送，取消分享付后关闭此弹窗，订单删除此时候要判断该笔订单的支付方式为分享付
                //如果是分享付  则调用取消接口

                //向服务端发送请求修改分享付订单的状态
                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/sharePay/cancel");
                (string jsonStr, Dictionary<string, string> header) = RequestBuilder.BuildRequest(new Dictionary<string, object>() { { "orderNo", orderNo } }, "100");
               
                // Posts the cancellation to the share-pay endpoint.
                var result = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, jsonStr, header, "");
                if (!string.IsNullOrWhiteSpace(result))
                {
                    var resultObject = result.ToDynamicObject<Order.Main.Http.ApiResponse>();
                    // Only Success true counts as cancelled.
                    if (resultObject != null && resultObject?.Success == true)
                    {
                        _logger.Info($"分享付订单[{orderNo}]取消成功");
                        return true;
                    }
                    else
                    {
                        // The server's message is shown in a toast.
                        Toast.Show(resultObject?.Message, System.Windows.MessageBoxImage.None);
                    }
                }
                _logger.Info($"分享付订单[{orderNo}]取消成功");
                // An empty or unsuccessful response returns false.
                return false;
            }
            catch (Exception e)
            {
                _logger.Error("分享付订单取消失败，错误原因" + e.Message);
                // Exceptions are logged and give false.
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 获取订单待收款数量
        /// </summary>
        public async Task<int> GetOrderPendingPayCount()
        {
            // The count stays 0 unless the server answers successfully.
            var count = 0;
            try
            { 
                var url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/pendingPayCount");
                (string jsonStr, Dictionary<string, string> header) = RequestBuilder.BuildRequest(null, "100");
                // The request body is built from no parameters.
                var result = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, jsonStr, header, "");
                if (!string.IsNullOrWhiteSpace(result))
                {
                    var resultObject = result.ToDynamicObject<Order.Main.Http.ApiResponse>();
                    if (resultObject != null && resultObject?.Success == true)
                    {
                        // The response's Data token is read as an int.
                        count = resultObject.Data.Value<int>();
                    }
                }
                _logger.Info($"待收款订单数量[{count}]");

            }
            catch (Exception e)
            {
                _logger.Error($"分享付订单取消失败，错误原因{e.Message}");
            }
            // Errors are logged, and 0 is returned.
            return count;
        }
        public async Task<string> QueryOrderSourceList()
        {
            // OrderDetailsService is resolved from the container on each call.
            QueryOrderSourceListResultModel resultOrderSource = await _containerProvider.Resolve<OrderDetailsService>().QueryOrderSourceList();
            // A failed or empty result gives null; otherwise the list is serialized as JSON.
            if (resultOrderSource.Success && resultOrderSource.ActualData != null && resultOrderSource.ActualData!.Any())
            {
                return JsonConvert.SerializeObject(resultOrderSource.ActualData);
            }
            return null;
        }
        /// <summary>
        /// 订单号修改会员信息
        /// </summary>
        /// <returns></returns>
        public bool UpadteMemberInfo(string orderNo, decimal curBalance, int curScore, int usePoint, int givePoint, int giveExperience, bool isUpdateBalance = true)
        {
            //修改订单会员信息
            return _orderService.SetOrderMemberInfo(orderNo, curBalance, curScore, usePoint, givePoint, giveExperience, isUpdateBalance);
        }

    }
}
