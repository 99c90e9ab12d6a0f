/*
 * Mirrors the server's print templates and template attribute list into the local
 * ls_template_print and ls_template_data tables, and reads them back to build printable rows. Each
 * server call follows one pattern: build a URL from ApplicationConfig.CoreAddress, build request
 * parameters, post through MiveDorHttpClient.SendAsync, parse the response and check Success. The
 * sync methods hand the returned list to private writers that delete and reinsert inside a
 * transaction, and the apply method updates the local status column itself. The injected DBHelper
 * and toast, plus the logger inherited from AbstractService, are the only shared state.
 * GetRowTemplates reads only the local table, so the template sync must run first or it finds no
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Printer.Main.Data;
using DBHelper = Printer.Main.Data.DBHelper;
using Printer.Main.Models.DB;
using Printer.Main.Models.Http.Template.Request;
using Printer.Main.Models.Http.Template.Response;
using Printer.Service.Abstract;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Ink;
using System.Windows.Forms;
using System.Security.Cryptography;
using Printer.Main.Template;

using Printer.Core.Models.PrintTemplate;

using Printer.Template.Models;
using NLog;
using Cashier.Common.Model;

using Printer.Template.Receipt.Template;



namespace Printer.Main.Service
{
    /// <summary>
    /// Keeps the local ls_template_print and ls_template_data tables in step with the server. Store
    /// and system templates share ls_template_print and are told apart by defaultType. Server calls
    /// that fail are logged or shown as a toast; only ChangeReceiptEffect rethrows.
    /// </summary>
    public class TemplateService : AbstractService
    {


        #region 初始化服务器模板数据
        /// <summary>
        /// Every local read and write goes through this helper, and its ExecuteTransaction wraps
        /// both sync writers.
        /// </summary>
        private readonly DBHelper _dBHelper;
        /// <summary>
        /// Shows server failure messages to the user for the apply, save and delete calls, while
        /// the sync methods only log their failures.
        /// </summary>
        private readonly IToast Toast;


        /// <summary>
        /// The client argument is not stored; requests go through the static
        /// MiveDorHttpClient.SendAsync.
        /// </summary>
        public TemplateService(MiveDorHttpClient httpClient, DBHelper dBHelper, IToast toast)
        {
            _dBHelper = dBHelper;
            Toast = toast;

        }
        /// <summary>
        /// Makes templateId the active template of its type on the server, then mirrors that
        /// locally. A failed response only shows the server message and leaves the local table
        /// untouched. Exceptions are logged and rethrown, unlike the other server calls here.
        /// </summary>
        public async Task ChangeReceiptEffect(int type,long templateId)
        {
            try
            {
                // The server identifies the template by id and its type by templateType. For
                // example, type 1 and id 42 send id=42 and templateType=1.
                string url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/template/print/apply");
                var reqData = new Dictionary<string, object>();
                reqData["id"] = templateId;
                reqData["templateType"] = type;

                (var reqUrlParams, _) = RequestBuilder.BuildRequest(reqData, "100");
                Dictionary<string, string> reqHeaders = new Dictionary<string, string>();

                var response = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, reqUrlParams, reqHeaders, "");
                var apiResponse = response.GetObject<ApiResponse>();
                if (apiResponse.Success)
                {
                    // Order matters: every template of the type is first set to 2, then the chosen
                    // id is set to 1. Run the other way round, the chosen row would end at 2. This
                    // leaves exactly one status-1 row per type only if templateId has that type,
                    // because the second update does not filter on type.
                    // QueryPrintTemplateByIsUsing and GetRowTemplates read that single row.
                    var sql = "UPDATE ls_template_print SET templatePrintStatus = 2  where templateType=@templateType; " +
                        "UPDATE ls_template_print SET templatePrintStatus = 1  where id= @templateId " ;
                    // The property names must match the @templateType and @templateId
                    // placeholders, because the helper binds parameters by name.
                    var request = new
                    {
                        templateType = type,
                        templateId = templateId

                    };
                    _dBHelper.ExecuteNonQuery(sql, request);
                    // The success toast appears only after the local update has run, so a throwing
                    // update skips it and goes to the catch below.
                    Toast.Show("已切换模版", IconTypeEnum.CheckMark);
                }
                else
                {
                    Toast.Show(apiResponse.Message, IconTypeEnum.ErrorMark);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("【打印】更改选中的模板" + ex);
                // A bare throw keeps the original stack trace, so callers must handle the failure
                // themselves.
                throw;
            }
        }

        /// <summary>
        /// 新增小票模板
        /// </summary>
        /// <returns></returns>
        public async Task<bool> AddTemplateAsync(TemplatePrintSaveReq resReceipt)
        {
            // Only posts to the server and writes nothing locally. A caller that needs the local
            // table to be current must call AddTemplateByDB or run a sync afterwards.
            try
            {
                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/template/print/save");
                (var reqUrlParams, _) = RequestBuilder.BuildRequest(resReceipt, "100");
                Dictionary<string, string> reqHeaders = new Dictionary<string, string>();

                var response = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, reqUrlParams, reqHeaders,"");
                var apiResponse = response.GetObject<ApiResponse>();
                if (apiResponse.Success)
                {
                    // True means only that the server accepted the save, and the local tables are
                    // unchanged at this point.
                    return true;
                }
                else
                {
                    Toast.Show(apiResponse.Message, IconTypeEnum.ErrorMark);
                    return false;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("【打印】新增小票模板异常", ex);
                // An exception also gives false, like a refused request, but it shows no toast and
                // is only logged.
                return false;
            }
        }
        /// <summary>
        /// 远端删除小票模板
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<bool> DeleteTemplateAsync(long id)
        {
            // Removes the template on the server only. DelectPrintTemplateByDB removes the local
            // row separately.
            try
            {
                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/template/print/delete");

                var reqData = new Dictionary<string, object>();
                reqData["id"] = id;

                (var reqUrlParams, _) = RequestBuilder.BuildRequest(reqData, "100");
                Dictionary<string, string> reqHeaders = new Dictionary<string, string>();

                var response = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, reqUrlParams, reqHeaders, "");
                var apiResponse = response.GetObject<ApiResponse>();
                if (apiResponse.Success)
                {
                    return true;
                }
                else
                {
                    Toast.Show(apiResponse.Message, IconTypeEnum.ErrorMark);
                    return false;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("【打印机】删除小票模板错误", ex);
                // Both a server refusal and an exception give false, but only the refusal shows a
                // toast.
                return false;
            }
        }


        /// <summary>
        /// 模板 数据同步 小票&标签
        /// </summary>
        /// <param name="type">模板类型 ：3预包装标签2货架标签 1收银小票</param>
        /// <returns></returns>
        public async Task PrintTemplatesSynchronization(int type = 1)
        {
            try
            {
                // The body is an empty dictionary, so the server returns its whole store template
                // list in one response.
                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/template/print/list");
                (var reqUrlParams, _) = RequestBuilder.BuildRequest(new Dictionary<string, object>(), "100");
                Dictionary<string, string> reqHeaders = new Dictionary<string, string>();
                var response = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, reqUrlParams, reqHeaders);
                // ActualData carries the template list that replaces the local store rows.
                var objCommand = response.GetObject<QueryTemplatePrintResp>();
                if (!objCommand.Success)
                {
                    _logger.Error("同步模板错误", response);
                    return;
                }
                // false selects the store half of the table, so system rows written by
                // SystemPrintTemplatesSynchronization survive.
                AddTemplateByDB(objCommand.ActualData, false);
            }
            catch (Exception ex)
            {
                // Also catches the exception rethrown from the transaction in AddTemplateByDB, so
                // the caller's task completes normally even when the table was not replaced.
                _logger.Error("【打印】同步模板数据异常", ex);
            }
        }

        /// <summary>
        /// 系统模板 数据同步 小票&标签
        /// </summary>
        /// <returns></returns>
        public async Task SystemPrintTemplatesSynchronization()
        {
            try
            {
                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/template/print/getSystemTemplate");
                (var reqUrlParams, _) = RequestBuilder.BuildRequest(new Dictionary<string, object>(), "100");
                Dictionary<string, string> reqHeaders = new Dictionary<string, string>();
                var response =await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, reqUrlParams, reqHeaders);
                var resTemplate = response.GetObject<QueryTemplatePrintResp>();
                if (!resTemplate.Success)
                {
                    _logger.Error("同步系统模板错误", response);
                    return;
                }

                // True deletes only rows with defaultType 1 before inserting, so store rows
                // written by PrintTemplatesSynchronization survive.
                AddTemplateByDB(resTemplate.ActualData, true);

            }
            catch (Exception ex)
            {
                _logger.Error("【打印】同步系统模板数据异常", ex);
            }
        }
        /// <summary>
        /// 新建模板 修改模板  (新增数据库数据)
        /// </summary>
        /// <param name="printTemplate"></param>
        /// <returns></returns>
        public bool AddTemplateByDB(TemplatePrintSaveReq printTemplate)
        {
            // Acts as an upsert keyed on Id: an existing row is updated, otherwise a new row is
            // inserted.
            try
            {
                // Id is a numeric property interpolated straight into the text, so the count is 0
                // or, with a unique id, 1.
                var sql = $@"SELECT COUNT(1) FROM ls_template_print WHERE Id = {printTemplate.Id}";
                var result = _dBHelper.ExecuteScalar<int>(sql);
                // For an existing Id 42 the UPDATE leaves tenantId, storeId and createDate as they
                // were, because the SET list omits them. A new Id gets both dates set to now.
                if (result > 0)
                {
                    var sql2 = @"UPDATE ls_template_print SET 
                                        templateType = @TemplateType,
                                        templateName = @TemplateName,
                                        paperType = @PaperType,
                                        templateStyle = @TemplateStyle,
                                        templateSize = @TemplateSize,
                                        content = @Content,
                                        remarks = @Remarks,
                                        templatePrintStatus = @TemplatePrintStatus,
                                        defaultType = @DefaultType,
                                        updateDate = @UpdateDate,
                                        version = @Version,
                                        bgUrl = @BgUrl
                                        WHERE Id = @Id";
                    // GetParameters also supplies TenantId, StoreId and CreateDate, and this
                    // UPDATE does not reference them.
                    _dBHelper.ExecuteNonQuery(sql2, GetParameters(printTemplate));
                }
                else
                {
                    var sql2 = @"INSERT INTO ls_template_print 
                    (id, tenantId, storeId, templateType, templateName, paperType, templateStyle, templateSize, content, remarks, templatePrintStatus, defaultType, createDate, updateDate, version, bgUrl) 
                    VALUES 
                    (@Id, @TenantId, @StoreId, @TemplateType, @TemplateName, @PaperType, @TemplateStyle, @TemplateSize, @Content, @Remarks, @TemplatePrintStatus, @DefaultType, @CreateDate, @UpdateDate, @Version, @BgUrl)";
                    _dBHelper.ExecuteNonQuery(sql2, GetParameters(printTemplate));
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including the UserInfo cast inside GetParameters, is logged and
                // reported as false.
                _logger.Error(ex, "保存模板失败");
                return false;
            }
        }

        /// <summary>
        /// Tenant and store come from the logged-in user, not from the request. If Global.UserInfo
        /// is not a LoginConfirmResultData the cast throws, and the caller returns false. Null
        /// style and size become empty strings.
        /// </summary>
        private object GetParameters(TemplatePrintSaveReq pt)
        {
            // DateTime.Now is read twice, so CreateDate and UpdateDate can differ by a few ticks
            // on insert.
            return new
            {
                Id = pt.Id,
                TenantId = ((LoginConfirmResultData)Global.UserInfo).user_info.tenantId,
                StoreId = ((LoginConfirmResultData)Global.UserInfo).user_info.storeId,
                TemplateType = pt.TemplateType,
                TemplateName = pt.TemplateName,
                PaperType = pt.PaperType,
                TemplateStyle = pt.TemplateStyle ?? "",
                TemplateSize = pt.TemplateSize ?? "",
                Content = pt.Content,
                Remarks = pt.Remarks,
                TemplatePrintStatus = pt.TemplatePrintStatus,
                DefaultType = pt.DefaultType,
                CreateDate = DateTime.Now,
                UpdateDate = DateTime.Now,
                Version = pt.Version,
                BgUrl = pt.BgUrl
            };
        }


        //增加 打印模版    配置数据表数据 
        private bool AddTemplateByDB(List<TemplatePrintResp> actualData, bool isDefaultType = false)
        {
            // The lambda runs inside ExecuteTransaction. If it throws, the exception leaves this
            // method and the return true below is never reached.
            _dBHelper.ExecuteTransaction(() =>
            {
                try
                {
                    string sql1 = string.Empty;
                    // Under SQL comparison rules a row whose defaultType is NULL matches neither
                    // filter, so neither sync removes it.
                    if (isDefaultType)
                    {
                        sql1 = $"DELETE FROM ls_template_print where defaultType = 1";
                    }
                    else
                    {
                        sql1 = $"DELETE FROM ls_template_print where defaultType !=1";
                    }

                    // The delete must come before the inserts, or rows with the same id would
                    // clash with the old ones.
                    _dBHelper.ExecuteNonQuery(sql1);
                    // A null list makes this loop throw after the delete has run, and the rethrow
                    // below keeps the transaction from counting that as success.
                    foreach (var node in actualData)
                    {
                        var sql = "INSERT INTO ls_template_print (id,tenantId,storeId,templateType,templateName," +
                                   "paperType,templateStyle,templateSize,content,remarks,templatePrintStatus,defaultType,createDate,updateDate,version,bgUrl) VALUES (@Id,@TenantId,@StoreId,@TemplateType,@TemplateName," +
                                   "@PaperType,@TemplateStyle,@TemplateSize,@Content,@Remarks,@TemplatePrintStatus,@DefaultType,@CreateDate,@UpdateDate,@Version,@BgUrl); ";
                        // String interpolation turns null values into empty strings, not NULL, and
                        // stores the dates as their formatted text. Id, TemplateType,
                        // TemplatePrintStatus and DefaultType keep their own types.
                        var request = new
                        {
                            Id = node.Id,
                            TenantId = $"{node.TenantId}",
                            StoreId = $"{node.StoreId}",
                            TemplateType = node.TemplateType,
                            TemplateName = $"{node.TemplateName}",
                            PaperType = $"{node.PaperType}",
                            TemplateStyle = $"{node.TemplateStyle ?? ""}",
                            TemplateSize = $"{node.TemplateSize ?? ""}",
                            Content = $"{node.Content}",
                            Remarks = $"{node.Remarks}",
                            TemplatePrintStatus = node.TemplatePrintStatus,
                            DefaultType = node.DefaultType,
                            CreateDate = $"{node.CreateDate}",
                            UpdateDate = $"{node.UpdateDate}",
                            Version = $"{node.Version}",
                            BgUrl = $"{node.BgUrl}"
                        };
                        _dBHelper.ExecuteNonQuery(sql, request);
                    }
                    // Counts per type: 1 receipt, 2 shelf label, 3 pre-packed label.
                    _logger.Info("更新数据 门店关联关系条数", actualData.Count(), "收银小票模板条数", actualData.Count(a => a.TemplateType == 1), "货架标签模板条数", actualData.Count(a => a.TemplateType == 2), "预包装标签模板条数", actualData.Count(a => a.TemplateType == 3));
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"同步模板失败  {actualData.ToJson()}失败");
                    // Rethrowing lets ExecuteTransaction see the failure instead of treating a
                    // partial insert as success. The exception then reaches the public sync
                    // method, which logs it.
                    throw;
                }
            });

            // Reached only when the transaction body completed without throwing.
            return true;
        }

        /// <summary>
        /// 模板属性列表
        /// </summary>
        /// <returns></returns>
        public async Task GetTemplatePrintAttrList()
        {

            QueryTemplateDataResp objCommand = new QueryTemplateDataResp();
            try
            {
                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/template/print/attr/list");
                (var reqUrlParams, _) = RequestBuilder.BuildRequest(new Dictionary<string, object>(), "100");
                Dictionary<string, string> reqHeaders = new Dictionary<string, string>();
                var response = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, reqUrlParams, reqHeaders);
                // ActualData is the full attribute list that replaces ls_template_data.
                objCommand = response.GetObject<QueryTemplateDataResp>();
                if (!objCommand.Success)
                {
                    _logger.Error("同步模板属性列表错误", response);
                    return;
                }
                // A failure inside the transaction is rethrown there and ends up logged by the
                // catch below.
                AddTemplateDataByDB(objCommand.ActualData);
            }
            catch (Exception ex)
            {
                _logger.Error("【打印】模板属性列表异常", ex);
            }
        }
        //增加 模板属性列表  配置数据表数据 
        private bool AddTemplateDataByDB(List<TemplateDataResp> actualData)
        {
            // Deletes everything then inserts in one transaction, so an empty server list leaves
            // the table empty.
            _dBHelper.ExecuteTransaction(() =>
            {
                try
                {
                    var sql1 = $"DELETE FROM ls_template_data ";
                    _dBHelper.ExecuteNonQuery(sql1);
                    foreach (var node in actualData)
                    {
                        var sql = "INSERT INTO ls_template_data (id,attrType,attrKey,attrName,attrShowMode," +
                                   "showType,groupName,groupKey,locationType,defaultValue,templateDataStatus,orderNum) VALUES (@Id,@AttrType,@AttrKey,@AttrName,@AttrShowMode," +
                                   "@ShowType,@GroupName,@GroupKey,@LocationType,@DefaultValue,@TemplateDataStatus,@OrderNum); ";
                        // As with the template rows, everything except Id and TemplateDataStatus
                        // is written as text, and null values become empty strings.
                        var request = new
                        {
                            Id = node.Id,
                            AttrType = $"{node.AttrType}",
                            AttrKey = $"{node.AttrKey}",
                            AttrName = $"{node.AttrName}",
                            AttrShowMode = $"{node.AttrShowMode}",
                            ShowType = $"{node.ShowType}",
                            GroupName = $"{node.GroupName}",
                            GroupKey = $"{node.GroupKey}",
                            LocationType = $"{node.LocationType}",
                            DefaultValue = $"{node.DefaultValue}",
                            TemplateDataStatus = node.TemplateDataStatus,
                            OrderNum = $"{node.OrderNum}"
                        };
                        _dBHelper.ExecuteNonQuery(sql, request);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"同步模板失败  {actualData.ToJson()}失败");
                    throw;
                }
            });

            return true;
        }
        
        /// <summary>
        /// 查询模板数据类型
        /// </summary>
        /// <returns></returns>
        public List<TemplateDataResp> QueryPrintTTemplateDataByDB(int type)
        {
            List<TemplateDataResp> data = new List<TemplateDataResp>();
            try
            {
                // attrType is written as text by AddTemplateDataByDB, so the number is compared in
                // quotes.
                var sql = $"select * from ls_template_data where attrType = '{type}'";
                data = _dBHelper.SelectList<TemplateDataResp>(sql);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"查询模板数据类型 {type} 失败");
            }
            // A failed query returns the empty list created above, so callers cannot tell an error
            // from a type with no attributes.
            return data;
        }

        #endregion

        #region 本地模板数据

        /// <summary>
        /// 删除 打印模板数据 
        /// </summary>
        public bool DelectPrintTemplateByDB(long id)
        {
            try
            {

                // id is a long, so the interpolated text is always a plain number.
                var sql1 = $"DELETE FROM ls_template_print WHERE id = {id}";

                // True only when exactly one row was removed. An id not present locally gives
                // false without any exception.
                return _dBHelper.ExecuteNonQuery(sql1) == 1 ? true : false;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"删除打印模板失败：" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 清空 打印模板数据 
        /// </summary>
        public bool ClearPrintTemplateByDB()
        {
            try
            {

                var sql1 = $"DELETE FROM ls_template_print";

                return _dBHelper.ExecuteNonQuery(sql1) == 1 ? true : false;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"删除打印模板失败：" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 查询 打印模板数据 
        /// </summary>
        public List<PrintTemplate> QueryPrintTemplateByDB(int type)
        {
            List<PrintTemplate> data = new List<PrintTemplate>();
            try
            {
                // Returns every template of the type, store and system rows alike, in whatever
                // order the database yields them.
                var sql = $"select * from ls_template_print where TemplateType = '{type}'";
                data = _dBHelper.SelectList<PrintTemplate>(sql);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"查询模板数据类型 {type} 失败");
            }
            // On failure the list is empty, which GetRowTemplates treats the same as having no
            // templates.
            return data;
        }

        /// <summary>
        /// Reads the single status-1 row that ChangeReceiptEffect keeps per type. If the query
        /// throws, the caller gets a fresh PrintTemplate rather than null.
        /// </summary>
        public PrintTemplate QueryPrintTemplateByIsUsing(int type)
        {
            PrintTemplate data = new PrintTemplate();
            try
            {
                var sql = $"select * from ls_template_print where TemplateType = '{type}' and templatePrintStatus = 1";
                // Whatever SelectOne returns replaces the empty PrintTemplate created above.
                data = _dBHelper.SelectOne<PrintTemplate>(sql);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"查询模板数据类型 {type} 失败");
            }
            return data;
        }
        #endregion

        #region 小票模板
        /// <summary>
        /// 获取一个模板内容的渲染引擎对象
        /// </summary>
        /// <returns></returns>
        public async Task<List<PrintTemplateInfo>> QueryReceiptTemplateInfo(int type)
        {
            // Type 1 is the cashier receipt. Any other value, such as 2 for shelf labels or 3 for
            // pre-packed labels, goes to the tag branch.
            if (type == 1)
            {

                return await QueryReceiptTemplate(type);
            }
            else
            {
                return await QueryTagTemplate(type);
            }
        }

        /// <summary>
        /// 查询使用中的模板信息，如果不存在，则采用其他的模板信息
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public async Task<PrintTemplateInfo> QueryUsingReceiptTemplateInfo(int type)
        {
            // The list comes from QueryReceiptTemplateInfo alone and does not include rows from
            // the local table.
            var list = await QueryReceiptTemplateInfo(type);
            var template = list.FirstOrDefault(t => t.IsUsing);
            // If no entry is marked IsUsing, the first entry is used instead. With an empty list
            // the result is null, so callers must check for it.
            if (template == null)
            {
                template = list.FirstOrDefault();
            }
            return template;
        }

        /// <summary>
        /// 查询 模板信息 — 热敏小票
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private async Task<List<PrintTemplateInfo>> QueryReceiptTemplate(int type)
        {
            return new List<PrintTemplateInfo>();
        }
        /// <summary>
        /// 查询 模板信息 — 货架标签，预包装
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private async Task<List<PrintTemplateInfo>> QueryTagTemplate(int type)
        {
            return new List<PrintTemplateInfo>();
        }



        /// <summary>
        /// 获取每行的模板信息
        /// </summary>
        /// <param name="type"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public async Task<List<RowTemplate>> GetRowTemplates(int type, OrderTemplate order, bool isRecover = false)
        {
            // This reads only the local table, so before any sync it returns an empty list and no
            // template is found below.
            var printTemplates = QueryPrintTemplateByDB(type);
            // Both branches of QueryReceiptTemplateInfo return new empty lists, so tempList ends
            // up holding only the rows converted below.
            var tempList = await QueryReceiptTemplateInfo(type);

            if (printTemplates != null)
            {
                foreach (var item in printTemplates)
                {
                    PrintTemplateInfo pinfo = new PrintTemplateInfo();
                    pinfo.Id = item.Id;
                    pinfo.TemplateName = item.TemplateName;
                    pinfo.TemplateType = item.TemplateType;
                    // Status 1 is the flag ChangeReceiptEffect sets on the chosen template, so at
                    // most one row per type should be marked as in use here.
                    pinfo.IsUsing = item.TemplatePrintStatus == 1 ? true : false;
                    // Rows loaded from the table are existing templates, not ones being created.
                    pinfo.IsCreate = false;

                    pinfo.IsSystem = item.DefaultType == 2 ? true : false;

                    // Malformed Content JSON throws out of this method, because nothing here
                    // catches it.
                    pinfo.TemplateContent = JsonConvert.DeserializeObject<Main.Template.Models.PrintTemplateContent>(item.Content);


                    // Each row from the table is added after whatever QueryReceiptTemplateInfo
                    // returned, keeping the table's row order.
                    tempList.Add(pinfo);
                }
            }

            // If no row has status 1, FirstOrDefault yields null and TemplatePrintContent receives
            // that null as the template. isRecover is passed through unchanged.
            var result = new TemplatePrintContent(tempList.FirstOrDefault(t => t.IsUsing), order, null, isRecover);

            // GetContent turns the chosen template and the order into the list of printable rows
            // returned to the caller.
            return result.GetContent();
        }
        #endregion

       
    }
}
