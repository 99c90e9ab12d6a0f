/*
 * Keeps product pack relations (a master spec packed with a slave spec and a slave count) and
 * multi-spec relations (one master spec with many slave specs) in a local SQLite database, and
 * forwards related operations to the remote goods service. Local reads build SQL that joins
 * pos_product_contact with the store relation, product, unit, inventory and extra tables, filtered
 * by the current user's store in Global.UserInfo, and page the result with LIMIT/OFFSET. Local
 * writes pair each change to the contact table with packageType or specType updates on the extra
 * table, sent as one statement string, so the spec flags move with the relation. Multi-spec writes
 * first set those flags and then insert contact rows through a reflection-built, parameterised
 * insert inside a transaction. Remote calls wrap the request model in a dictionary, sign it with
 * KeySign from the inherited SignUtil and the POS token, and post it as JSON with the login token
 * as the Authorization header.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Share;
using Dapper;
using Infrastructure.Interfaces;
using Product.Data.Helper;
using Product.Infrastructure.Security;
using Product.Model.Pack;
using Product.Model.Product;
using Product.Model.Request.PackReq;
using Product.Model.Response;
using Product.Model.Response.PackReq;
using Product.Model.Response.PackRes;
using Product.Service.Http;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Cashier.Common.Http;
using Mapster;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections;

namespace Product.Service
{
    /// <summary>
    /// KeySign, used by every remote request builder below, comes from the SignUtil base class.
    /// </summary>
    public class ProductPackService : SignUtil, IProductPackService
    {
        /// <summary>
        /// Only AutoUnpackSwitch and MultiSpecCreateOrUpdate send through _httpRequest. The other
        /// remote calls use the static MiveDorHttpClient, and _db serves every local query,
        /// statement and connection.
        /// </summary>
        private readonly HttpRequest _httpRequest;
        private readonly DBHelper _db;
        private readonly ILsLogger _logger;

        public ProductPackService(HttpRequest httpRequest, ILsLogger logger, DBHelper db)
        {
            _httpRequest = httpRequest;
            _logger = logger;
            _db = db;
        }

        /// <summary>
        /// 查询箱单关系
        /// </summary>
        public async Task<(int totalCount, List<PackProductInfo> packProducts)> GetProductPack(int pageSize, int pageIndex)
        {
            // The count query runs synchronously before the page query and uses the same FROM and
            // WHERE, so totalCount describes the whole set that this page is cut from.
            int totalCount = GetProductPackCount();

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // The WHERE terms ppc.masterSpecId = pe.specId and ppc.slaveSpecId = pe2.specId turn
            // both LEFT JOINs on pos_product_extra into inner matches. Only relations whose master
            // extra row has packageType 2 and whose slave extra row has packageType 1 are
            // returned. The store filter applies to the master's store relation. Paging example:
            // pageSize 20 and pageIndex 3 give LIMIT 20 OFFSET 40, and pageIndex 1 gives OFFSET 0.
            var strSql = $@"SELECT
				ppc.id,
				ppc.type,
			-- 主商品信息
				ppc.masterId,
				ppc.MasterSpecId,
				p.pName AS MasterName,
				p.barCode AS MasterBarCode,
				ps.salePrice AS MasterSalePrice,
				p.coverImageAddress AS MasterGoodsImage,
				pu.puName AS MasterUnit,
				pe.packageType AS MasterPackageType,
                ppi.invQuantity As MasterNum,
			--子商品信息
				ppc.SlaveNum,
				ppc.SlaveId,
				ppc.SlaveSpecId,
				p2.pName AS SlaveName,
				p2.barCode AS SlaveBarCode,
                p2.weightWay as SlaveWeightWay,
				ps2.salePrice AS SlaveSalePrice,
				p2.coverImageAddress AS SlaveGoodsImage,
				pu2.puName AS SlaveUnit,
				pe2.packageType as SlavePackageType,
                ppi2.invQuantity As SlaveInvQuanity 
			FROM
				pos_product_contact ppc 
				-- 主商品关联
				LEFT JOIN pos_product_store_relation ps ON ps.specId = ppc.masterSpecId
				LEFT JOIN pos_product p ON ppc.masterId = p.id
				LEFT JOIN pos_product_unit pu ON pu.id = p.unitId 
                Left JOIN pos_product_inventory ppi on ps.specId = ppi.productSpecId
				LEFT JOIN pos_product_extra pe ON ps.specId = pe.specId and pe.packageType=2 
				--子商品关联
				LEFT JOIN pos_product_store_relation ps2 ON ps2.specId = ppc.slaveSpecId
				LEFT JOIN pos_product p2 ON ppc.slaveId = p2.id
				LEFT JOIN pos_product_unit pu2 ON pu2.id = p2.unitId 
                Left JOIN pos_product_inventory ppi2 on ps2.specId = ppi2.productSpecId
				LEFT JOIN pos_product_extra pe2 ON ps2.specId = pe2.specId AND pe2.packageType = 1
				where ppc.masterSpecId = pe.specId and ppc.slaveSpecId = pe2.specId and ppc.dataStatus!=99 and ps.storeId={Global.UserInfo.user_info.storeId} 
                order by ppc.modifyDate desc 
                LIMIT {pageSize} OFFSET {(pageIndex - 1) * pageSize}";

            var packProducts = await _db.SelectListAsync<PackProductInfo>(strSql);

            // The stopwatch was started after the count query, so the logged time covers only the
            // page query.
            stopwatch.Stop();
            _logger.Info($"查询已有箱单关系sql耗时：{stopwatch.Elapsed.TotalMilliseconds}");

            return (totalCount, packProducts);
        }

        /// <summary>
        /// Repeats GetProductPack's joins and filter without ORDER BY or LIMIT, so the value is the
        /// number of relation rows across all pages. Any change to the join or WHERE clause there
        /// must be made here too, or the totals will drift from the pages.
        /// </summary>
        private int GetProductPackCount()
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            var strSql = $@"select count(*)
                FROM
				pos_product_contact ppc 
				-- 主商品关联
				LEFT JOIN pos_product_store_relation ps ON ps.specId = ppc.masterSpecId
				LEFT JOIN pos_product p ON ppc.masterId = p.id
				LEFT JOIN pos_product_unit pu ON pu.id = p.unitId 
                Left JOIN pos_product_inventory ppi on ps.specId = ppi.productSpecId
				LEFT JOIN pos_product_extra pe ON ps.specId = pe.specId and pe.packageType=2 
				--子商品关联
				LEFT JOIN pos_product_store_relation ps2 ON ps2.specId = ppc.slaveSpecId
				LEFT JOIN pos_product p2 ON ppc.slaveId = p2.id
				LEFT JOIN pos_product_unit pu2 ON pu2.id = p2.unitId 
                Left JOIN pos_product_inventory ppi2 on ps2.specId = ppi2.productSpecId
				LEFT JOIN pos_product_extra pe2 ON ps2.specId = pe2.specId AND pe2.packageType = 1
				where ppc.masterSpecId = pe.specId and ppc.slaveSpecId = pe2.specId and ppc.dataStatus!=99 and ps.storeId={Global.UserInfo.user_info.storeId}  ";

            int totalCount = _db.SelectCount(strSql);

            stopwatch.Stop();
            _logger.Info($"查询箱单关系总数量sql耗时：{stopwatch.Elapsed.TotalMilliseconds}");

            return totalCount;
        }

        /// <summary>
        /// 基础箱单关系操作 新建修改（单独编辑箱单数量）
        /// </summary>
        public int AddPackInfo(PackProductInfo packProductInfo)
        {
            // Returns whatever DBHelper.ExecuteNonQuery reports for the combined insert and two
            // flag updates. Any exception is logged and turned into 0, so a caller cannot tell a
            // failure from a statement that changed nothing.
            string strSql = string.Empty;
            try
            {
                strSql = BuildSQL(packProductInfo, (int)SqlEnum.Create);
                // The generated SQL is logged only when the debug print-SQL switch is on.
                if (ApplicationConfig.Debug.IsPrintSql)
                {
                    _logger.Info("新增箱单关系sql: " + strSql);
                }

                return _db.ExecuteNonQuery(strSql);
            }
            catch (Exception ex)
            {
                _logger.Error("新增箱单关系数据出错", ex);
            }

            return 0;
        }

        /// <summary>
        /// 基础箱单关系操作 新建修改（单独编辑箱单数量）
        /// </summary>
        public int EditPackInfo(PackProductInfo packProductInfo, long oldMasterSpecId, long oldSlaveSpecId, bool IsUpdateSlaveNum = false)
        {
            string strSql;
            int result;
            try
            {
                // Slave-count-only edit: just slaveNum changes. The row must match id,
                // masterSpecId and slaveSpecId all together, so if the object carries spec ids
                // that differ from the stored row, nothing is updated.
                if (IsUpdateSlaveNum)
                {
                    strSql = $"update {DbNameConstant.ProductContact} set slaveNum={packProductInfo.SlaveNum} where masterSpecId={packProductInfo.MasterSpecId} and slaveSpecId={packProductInfo.SlaveSpecId} and id={packProductInfo.Id} ";
                    if (ApplicationConfig.Debug.IsPrintSql)
                    {
                        _logger.Info("编辑箱单关系sql: " + strSql);
                    }

                    result = _db.ExecuteNonQuery(strSql);
                }
                else
                {
                    // Full edit replaces the relation. Update mode deletes the contact row by Id
                    // and resets the old master and slave specs to Single, then Create reinserts
                    // the row with the same Id and marks the new specs. The reset must come first.
                    // When the old and new spec ids are the same, the reversed order would put the
                    // freshly marked specs back to Single.
                    string deleteSQl = BuildSQL(packProductInfo, (int)SqlEnum.Update, oldMasterSpecId, oldSlaveSpecId);
                    string insertSQL = BuildSQL(packProductInfo, (int)SqlEnum.Create);
                    // Both parts run in one ExecuteNonQuery call. This path does not log its SQL,
                    // unlike the other write paths.
                    var sql = deleteSQl + insertSQL;
                    result = _db.ExecuteNonQuery(sql);
                }

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error("编辑箱单关系数据出错", ex);
            }

            return 0;
        }

        /// <summary>
        /// 基础箱单关系操作 删除
        /// </summary>
        public int DeletePackInfo(PackProductInfo packProductInfo)
        {
            try
            {
                // Delete mode resets the specs named by the object's current MasterSpecId and
                // SlaveSpecId, not stored values, so the caller must pass the relation as it is in
                // the database.
                string strSql = BuildSQL(packProductInfo, (int)SqlEnum.Delete);
                if (ApplicationConfig.Debug.IsPrintSql)
                {
                    _logger.Info("删除箱单关系sql: " + strSql);
                }

                return _db.ExecuteNonQuery(strSql);
            }
            catch (Exception ex)
            {
                _logger.Error("删除箱单关系数据出错", ex);
            }

            return 0;
        }

        /// <summary>
        /// 组合创建修改删除操作SQL
        /// </summary>
        /// <returns></returns>
        private string BuildSQL(PackProductInfo packProductInfo, int type, long oldMasterSpecId = 0, long oldSlaveSpecId = 0)
        {
            // type is one of the SqlEnum values. Any other value yields an empty string.
            // oldMasterSpecId and oldSlaveSpecId are read only in Update mode.
            string strSql = string.Empty;
            switch (type)
            {
                case (int)SqlEnum.Create:
                    // Fixed values written here: masterType 1, slaveType 1, dataStatus 1, type 1
                    // and version 0. The Id comes from the caller and is not generated here. The
                    // multi-spec queries below select type = 2, so these rows stay out of them.
                    var createSql = @"INSERT INTO pos_product_contact (id,tenantId,storeId,masterId,masterSpecId,masterType,slaveId,slaveSpecId,slaveType,slaveNum,dataStatus,type,createUser,version) VALUES (#values#) ;";
                    // Doubling single quotes keeps the account name inside its SQL string literal.
                    // For example, a'b becomes 'a''b'. A null account name interpolates as nothing
                    // and is written as ''.
                    var accountName = Global.UserInfo.accountName?.Replace("'", "''");
                    var insertValue = $"{packProductInfo.Id},{Global.UserInfo.user_info.tenantId},{Global.UserInfo.user_info.storeId},{packProductInfo.MasterId},{packProductInfo.MasterSpecId},{1},{packProductInfo.SlaveId},{packProductInfo.SlaveSpecId},{1},{packProductInfo.SlaveNum},1,1,'{accountName}',0";
                    // The whole comma-separated value list replaces the #values# placeholder in
                    // one step.
                    strSql += createSql.Replace("#values#", insertValue);
                    // The master spec is marked BigPackage and the slave spec SmallPackage in the
                    // same batch as the insert.
                    strSql += $"update {DbNameConstant.ProductExtra} set packageType={(int)PackPackageType.BigPackage} where specId={packProductInfo.MasterSpecId} ; ";
                    strSql += $"update {DbNameConstant.ProductExtra} set packageType={(int)PackPackageType.SmallPackage} where specId={packProductInfo.SlaveSpecId}; ";
                    break;
                case (int)SqlEnum.Update:
                    // Update mode only tears the relation down. EditPackInfo appends the Create
                    // SQL after it to rebuild the relation.
                    strSql += $"Delete From {DbNameConstant.ProductContact} Where Id={packProductInfo.Id};";
                    strSql += $"update {DbNameConstant.ProductExtra} set packageType={(int)PackPackageType.Single} where specId={oldMasterSpecId} ; ";
                    strSql += $"update {DbNameConstant.ProductExtra} set packageType={(int)PackPackageType.Single} where specId={oldSlaveSpecId} ; ";
                    break;
                case (int)SqlEnum.Delete:
                    strSql += $"Delete From {DbNameConstant.ProductContact} Where Id={packProductInfo.Id};";
                    strSql += $"update {DbNameConstant.ProductExtra} set packageType={(int)PackPackageType.Single} where specId={packProductInfo.MasterSpecId} ; ";
                    strSql += $"update {DbNameConstant.ProductExtra} set packageType={(int)PackPackageType.Single} where specId={packProductInfo.SlaveSpecId} ; ";
                    break;
            }

            return strSql;
        }

        /// <summary>
        /// 将逗号分隔的ID列表规范为数字列表
        /// </summary>
        private static string ToIdList(string ids)
        {
            // A null or blank input is returned unchanged, so it is not split or converted.
            if (string.IsNullOrWhiteSpace(ids))
            {
                return ids;
            }

            // Splits only on commas, trims each piece and converts it with ToLong, so " 12, 34"
            // becomes "12,34". An empty piece, as in "12,,34", is passed to ToLong as well.
            return string.Join(",", ids.Split(',').Select(id => id.Trim().ToLong()));
        }


        /// <summary>
        /// 批量删除箱单关系
        /// </summary>
        public int BatchDeletePack(List<string> packIds, List<long> masterSpecIds, List<long> slaveSpecIds)
        {
            // The pack ids arrive as strings and are normalised through ToIdList. The spec id
            // lists are already longs and are joined directly.
            string ids = ToIdList(string.Join(",", packIds));
            string masterIds = string.Join(",", masterSpecIds);
            string slaveIds = string.Join(",", slaveSpecIds);
            string strSql = string.Empty;
            try
            {
                // Three statements go out in one batch: delete the relations by id, then reset
                // every listed master spec and every listed slave spec to Single.
                strSql += $"Delete From {DbNameConstant.ProductContact} Where Id in({ids});";
                strSql += $"update {DbNameConstant.ProductExtra} set packageType={(int)PackPackageType.Single} where specId in({masterIds}) ; ";
                strSql += $"update {DbNameConstant.ProductExtra} set packageType={(int)PackPackageType.Single} where specId in({slaveIds}) ; ";
                if (ApplicationConfig.Debug.IsPrintSql)
                {
                    _logger.Info("批量删除箱单关系sql: " + strSql);
                }

                return _db.ExecuteNonQuery(strSql);
            }
            catch (Exception ex)
            {
                _logger.Error("删除箱单关系数据出错", ex);
            }

            return 0;
        }

        /// <summary>
        /// 批量插入
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="datas"></param>
        public void BatchInsert<T>(IList<T> datas) where T : class
        {
            // Only an empty list returns early. A null datas throws here because Count is read
            // before any check.
            if (datas.Count == 0)
            {
                return;
            }
            var type = typeof(T);
            // The table name comes from DBHelper and the column list from the type's public
            // properties. Both the SQL and the parameter binding below rely on property names
            // matching column names.
            string tableName = _db.GetTableName(type);
            var properties = GetInsertableProperties(type);

            // 构建批量插入命令
            _logger.Info($"开始批量插入{tableName}，共{datas.Count}条记录");
            // Opens its own connection, not DBHelper's string-SQL helpers, so one transaction can
            // span every row inserted.
            using (var connection = _db.CreteConnection())
            {
                connection.Open();
                using (SqliteTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // 构建插入命令
                        var (commandText, parameters) = BuildInsertCommand(type, properties);

                        // One command is built once and reused. For each row its parameters are
                        // cleared and bound again from that row's property values, and null values
                        // are bound as DBNull.Value so they are written as SQL NULL.
                        using (var command = new SqliteCommand(commandText, connection, transaction))
                        {
                            // 批量插入
                            foreach (var data in datas)
                            {
                                command.Parameters.Clear();
                                foreach (var prop in properties)
                                {
                                    var value = prop.GetValue(data) ?? DBNull.Value;
                                    command.Parameters.AddWithValue("@" + prop.Name, value);
                                }
                                command.ExecuteNonQuery();
                            }
                        }

                        // Commits only after every row has executed. If row n fails, the rollback
                        // also discards rows 1 to n-1.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and swallowed, so the caller gets no sign of
                        // failure from this void method.
                        transaction.Rollback();
                        _logger.Error(ex, $"批量插入{tableName}失败");
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        private (string commandText, IEnumerable<PropertyInfo> parameters) BuildInsertCommand(Type type, List<PropertyInfo> properties)
        {
            var columnNames = new StringBuilder();
            var parameterNames = new StringBuilder();

            foreach (var prop in properties)
            {
                columnNames.Append($"{prop.Name},");
                parameterNames.Append($"@{prop.Name},");
            }

            //移除最后一个逗号
            columnNames.Length--;
            parameterNames.Length--;

            string sql = $"INSERT OR REPLACE INTO {_db.GetTableName(type)} ({columnNames}) VALUES ({parameterNames})";
            return (sql, properties);
        }

        private (string commandText, IEnumerable<PropertyInfo> parameters) BuildUpdateCommand(Type type, List<PropertyInfo> properties)
        {
            var columnNames = new StringBuilder();
            var parameterNames = new StringBuilder();
            var updateSet = new StringBuilder();

            string sql = "UPDATE " + _db.GetTableName(type) + " SET ";

            foreach (var prop in properties)
            {
                columnNames.Append($"{prop.Name},");
                parameterNames.Append($"@{prop.Name},");
                updateSet.Append($"{prop.Name}=@{prop.Name},");
            }

            //移除最后一个逗号
            columnNames.Length--;
            parameterNames.Length--;
            updateSet.Length--;

            sql = $"{sql}{updateSet} WHERE ProductSpecId=@ProductSpecId";

            return (sql, properties);
        }

        /// <summary>
        /// Keeps public instance properties and drops collection-typed ones, since they cannot be
        /// bound as single parameters. string implements IEnumerable, so it is kept explicitly. For
        /// example, a List&lt;long&gt; or byte[] property is skipped and a string property is kept.
        /// </summary>
        private List<PropertyInfo> GetInsertableProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => !typeof(IEnumerable).IsAssignableFrom(p.PropertyType) || p.PropertyType == typeof(string))
                .ToList();
        }

        /// <summary>
        /// 查询多规格关系
        /// </summary>
        public List<MultiSpecProductInfo> GetAllMultiSpecInfos(out int totalCount, int pageSize, int pageIndex)
        {
            totalCount = 0;
            // The count runs first as its own query. It counts master groups, not contact rows, to
            // match the grouped page query below.
            totalCount = GetProductMultiSpecCount();

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // Subquery s aggregates every active type 2 contact row per masterSpecId, with no
            // store filter: it gives the slave count, a comma-joined list of slave spec ids and
            // the sum of slaveNum. The outer GROUP BY on storeId, masterId and MasterSpecId folds
            // the per-slave rows into one row per master. Example: master 10 with slaves 11 and
            // 12, both slaveNum 0, gives SlaveCount 2, SlaveSpecIds "11,12" in no guaranteed
            // order, and SlaveSumCount 0. Unlike the pack query, the pe join is not restricted in
            // WHERE, so MasterSpecType is null when no extra row has specType 2.
            var strSql = $@"SELECT ppc.id,ppc.storeId,ppc.type,
                            -- 主商品信息
                            ppc.masterId,ppc.MasterSpecId,p.pName AS MasterName,p.barCode AS MasterBarCode,p.coverImageAddress AS MasterGoodsImage,p.WeightWay as MasterWeightWay,p.pType AS MasterPType,
                            ps.salePrice AS MasterSalePrice,pu.puName AS MasterUnit,pe.specType AS MasterSpecType,
                            s.slaveCount AS SlaveCount,s.slaveSpecIds AS SlaveSpecIds,s.totalSlaveNum AS SlaveSumCount
                        FROM
                            pos_product_contact ppc
                            -- 主商品关联
                            LEFT JOIN pos_product_store_relation ps ON ps.specId = ppc.masterSpecId
                            LEFT JOIN pos_product p ON ppc.masterId = p.id
                            LEFT JOIN pos_product_unit pu ON pu.id = p.unitId
                            LEFT JOIN pos_product_extra pe ON ps.specId = pe.specId AND pe.specType = 2
                            JOIN (
                                SELECT  masterSpecId,COUNT(slaveSpecId) AS slaveCount,GROUP_CONCAT(slaveSpecId) AS slaveSpecIds, -- 所有子商品规格ID列表
                                    SUM(slaveNum) AS totalSlaveNum -- 子商品总数量
                                FROM
                                    pos_product_contact
                                WHERE
                                    dataStatus != 99 
                                    AND type = 2 -- 只查询状态正常的记录
                                GROUP BY masterSpecId
                            ) s ON s.masterSpecId = ppc.masterSpecId
                        WHERE
                            ppc.dataStatus != 99 AND ps.storeId={Global.UserInfo.user_info.storeId} AND ppc.type = 2 
                        GROUP BY
                            ppc.storeId,ppc.masterId, ppc.MasterSpecId
                        order by ppc.modifyDate desc LIMIT {pageSize} OFFSET {(pageIndex - 1) * pageSize}";

            // This read is synchronous, unlike GetProductPack. The logged time excludes the count
            // query.
            var packProducts = _db.SelectList<MultiSpecProductInfo>(strSql);

            stopwatch.Stop();
            _logger.Info($"查询多规格关系sql耗时：{stopwatch.Elapsed.TotalMilliseconds}");

            return packProducts;
        }

        /// <summary>
        /// 查询多规格关系总数
        /// </summary>
        public int GetProductMultiSpecCount()
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // Wrapping the grouped query in COUNT(*) counts groups. Two masters with three slaves
            // each give 2, not 6.
            var strSql = $@"SELECT COUNT(*) from (select ppc.id
                        FROM
                            pos_product_contact ppc
                            -- 主商品关联
                            LEFT JOIN pos_product_store_relation ps ON ps.specId = ppc.masterSpecId
                            LEFT JOIN pos_product p ON ppc.masterId = p.id
                            LEFT JOIN pos_product_unit pu ON pu.id = p.unitId
                            LEFT JOIN pos_product_extra pe ON ps.specId = pe.specId AND pe.specType = 2
                            JOIN (
                                SELECT  masterSpecId,COUNT(slaveSpecId) AS slaveCount,GROUP_CONCAT(slaveSpecId) AS slaveSpecIds, -- 所有子商品规格ID列表
                                    SUM(slaveNum) AS totalSlaveNum -- 子商品总数量
                                FROM
                                    pos_product_contact
                                WHERE
                                    dataStatus != 99 
                                    AND type = 2 -- 只查询状态正常的记录
                                GROUP BY masterSpecId
                            ) s ON s.masterSpecId = ppc.masterSpecId
                        WHERE
                            ppc.dataStatus != 99 AND ps.storeId={Global.UserInfo.user_info.storeId} AND ppc.type = 2 
                        GROUP BY
                            ppc.storeId,ppc.masterId, ppc.MasterSpecId) ";

            int totalCount = _db.SelectCount(strSql);

            stopwatch.Stop();
            _logger.Info($"查询多规格总数量sql耗时：{stopwatch.Elapsed.TotalMilliseconds}");

            return totalCount;
        }

        /// <summary>
        /// 基础多规格操作 新建修改
        /// </summary>
        public int AddMultiSpecInfo(MultiSpecProductInfo info, List<SpecCreateOrUpdateResp> concatIds)
        {
            // A null info returns 0 without touching the database.
            if (info == null)
            {
                return 0;
            }

            string strSql = string.Empty;
            // Sets specType on the master and on every id in the comma-separated SlaveSpecIds,
            // after ToIdList normalises that list, in one batch. If no extra row matches, the
            // result is 0 and no contact rows are inserted.
            strSql += $"update {DbNameConstant.ProductExtra} set specType={(int)SpecPackageType.Master} where specId={info.MasterSpecId}; ";
            strSql += $"update {DbNameConstant.ProductExtra} set specType={(int)SpecPackageType.Slave} where specId in({ToIdList(info.SlaveSpecIds)}); ";
            //插入多规格关系表
            var result = _db.ExecuteNonQuery(strSql);
            // The returned value is the count from the flag updates. A failure in BatchAdd is
            // logged and then rethrown to the caller.
            if (result > 0)
            {
                List<PosProductContact> relationData = new List<PosProductContact>();
                // A null or empty SlaveProductList leaves relationData empty, and BatchAdd then
                // returns without opening a connection.
                if (info.SlaveProductList != null && info.SlaveProductList.Any())
                {
                    foreach (var item in info.SlaveProductList)
                    {
                        PosProductContact relation = new PosProductContact();
                        relation.TenantId = Global.UserInfo.user_info.tenantId;
                        relation.StoreId = Global.UserInfo.user_info.storeId;
                        relation.MasterId = info.MasterId;
                        relation.MasterSpecId = info.MasterSpecId;
                        // Multi-spec rows use masterType and slaveType 3, type SpecPack and
                        // slaveNum 0, where pack rows use 1 and a real count. This is why the
                        // multi-spec SlaveSumCount comes out as 0 for rows written here.
                        relation.MasterType = 3;
                        relation.CreateUser = Global.UserInfo.accountName;
                        relation.CreateDate = DateTime.Now;
                        relation.ModifyDate = DateTime.Now;
                        relation.DataStatus = 1;
                        relation.Type = (int)PackageType.SpecPack;
                        relation.Version = 0;

                        // Falls back to ProductId when the slave item's Id is 0. For example, Id 0
                        // with ProductId 55 gives slave id 55.
                        long slaveId = item.Id == 0 ? item.ProductId : item.Id;
                        // Reuses the relation id returned by the remote spec create/update for
                        // this slave, taking the first match, so local and remote ids agree.
                        // Otherwise a new id comes from IdWorker. A null concatIds throws here
                        // once there is at least one slave item.
                        SpecCreateOrUpdateResp spec = concatIds.Find(i => i.SlaveId.ToLong() == slaveId);
                        if (spec != null)
                        {
                            relation.Id = spec.Id.ToLong();
                        }
                        else
                        {
                            relation.Id = IdWorker.Instance.nextId();
                        }

                        relation.SlaveId = slaveId;
                        relation.SlaveSpecId = item.SpecId;
                        relation.SlaveType = 3;
                        relation.SlaveNum = 0;

                        relationData.Add(relation);
                    }
                }

                // Because the insert is INSERT OR REPLACE, a reused id that already exists locally
                // overwrites that row instead of failing.
                this.BatchAdd<PosProductContact>(relationData);
            }

            return result;
        }

        /// <summary>
        /// This works like BatchInsert, except that a null or empty list simply returns, and a
        /// failure is rethrown after the rollback.
        /// </summary>
        private void BatchAdd<T>(List<T> datas) where T : class
        {
            // Unlike BatchInsert, a null list is accepted and treated as empty.
            if (datas == null || datas?.Count <= 0)
            {
                return;
            }
            var type = typeof(T);
            string tableName = _db.GetTableName(type);
            var properties = GetInsertableProperties(type);

            // 构建批量插入命令
            _logger.Info($"开始插入多规格关系数据，共{datas.Count}条记录");
            using (var connection = _db.CreteConnection())
            {
                connection.Open();
                using (SqliteTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // 构建插入命令
                        var (commandText, parameters) = BuildInsertCommand(type, properties);

                        using (var command = new SqliteCommand(commandText, connection, transaction))
                        {
                            // 批量插入
                            foreach (var data in datas)
                            {
                                command.Parameters.Clear();
                                foreach (var prop in properties)
                                {
                                    var value = prop.GetValue(data) ?? DBNull.Value;
                                    command.Parameters.AddWithValue("@" + prop.Name, value);
                                }
                                command.ExecuteNonQuery();
                            }
                        }

                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // This rollback covers only the contact inserts on this connection. The
                        // specType updates that AddMultiSpecInfo ran earlier through _db have
                        // already executed and are not undone.
                        transaction.Rollback();
                        _logger.Error(ex, $"多规格关系数据批量插入{tableName}失败");
                        throw;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 基础多规格操作 新建修改
        /// </summary>
        public int EditMultiSpecInfo(MultiSpecProductInfo multiSpecInfo, List<SpecCreateOrUpdateResp> concatIds, long oldMasterSpecId, string oldSlaveSpecId)
        {
            try
            {
                // Update mode deletes every SpecPack contact row of the old master and resets the
                // old master and slave specs to Default. AddMultiSpecInfo then sets the new flags
                // and reinserts. As with packs, the reset runs before the re-flagging so shared
                // spec ids end up flagged.
                string strSql = BuildMultiSpecSQL(multiSpecInfo, (int)SqlEnum.Update, oldMasterSpecId, oldSlaveSpecId);
                var result = _db.ExecuteNonQuery(strSql);

                //插入多规格关系表
                if (result > 0)
                {
                    // The re-add runs only when the teardown affected something. The method
                    // returns the teardown's count, not the re-add's.
                    var newResult = this.AddMultiSpecInfo(multiSpecInfo, concatIds);
                }
                return result;
            }
            catch (Exception ex)
            {
                // Unlike DeleteMultiSpec, which returns 0, this path logs the error and rethrows
                // it to the caller.
                _logger.Error("编辑箱单关系数据出错", ex);
                throw;
            }
        }

        /// <summary>
        /// 基础多规格操作 删除
        /// </summary>
        public int DeleteMultiSpec(MultiSpecProductInfo multiSpecProductInfo)
        {
            try
            {
                // Uses info.MasterSpecId and info.SlaveSpecIds as given, so they must describe the
                // stored relation for the specs to be reset.
                string strSql = BuildMultiSpecSQL(multiSpecProductInfo, (int)SqlEnum.Delete);
                if (ApplicationConfig.Debug.IsPrintSql)
                {
                    _logger.Info("删除多规格关系sql: " + strSql);
                }

                return _db.ExecuteNonQuery(strSql);
            }
            catch (Exception ex)
            {
                _logger.Error("删除多规格关系数据出错", ex);
            }

            return 0;
        }

        /// <summary>
        /// 组合创建修改删除操作SQL
        /// </summary>
        /// <returns></returns>
        private string BuildMultiSpecSQL(MultiSpecProductInfo info, int type, long oldMasterSpecId = 0, string oldSlaveSpecId = null)
        {
            // Only Update and Delete are handled, and any other type yields an empty string. Rows
            // are deleted by master spec and type, not by row id, so every slave row of that
            // master goes at once.
            string strSql = string.Empty;
            switch (type)
            {
                case (int)SqlEnum.Update:
                    strSql += $"Delete From {DbNameConstant.ProductContact} Where masterSpecId = {oldMasterSpecId} and type={(int)PackageType.SpecPack} ;";
                    // The OR resets the master and all slaves in one update. Old master 10 with
                    // slaves "11, 12" gives where (specId=10 or specId in(11,12)).
                    strSql += $"update {DbNameConstant.ProductExtra} set specType={(int)SpecPackageType.Default} where (specId={oldMasterSpecId} or specId in({ToIdList(oldSlaveSpecId)})) ; ";
                    break;
                case (int)SqlEnum.Delete:
                    strSql += $"Delete From {DbNameConstant.ProductContact} Where masterSpecId = {info.MasterSpecId} and type={(int)PackageType.SpecPack} ;";
                    strSql += $"update {DbNameConstant.ProductExtra} set specType={(int)SpecPackageType.Default} where (specId={info.MasterSpecId} or specId in({ToIdList(info.SlaveSpecIds)})) ; ";
                    break;
            }

            return strSql;
        }

        /// <summary>
        /// 批量删除多规格多关系
        /// </summary>
        /// <param name="multiSpecProductIds"></param>
        /// <param name="masterSpecIds"></param>
        /// <param name="slaveSpecIds"></param>
        /// <returns></returns>
        public int BatchDeleteMultiSpec(List<string> multiSpecProductIds, List<long> masterSpecIds, List<string> slaveSpecIds)
        {
            string masterIds = string.Join(",", masterSpecIds);
            // Each slave entry may itself be a comma list like the SlaveSpecIds column, so the
            // entries are joined and then normalised. For example, ["11,12","13"] becomes
            // "11,12,13".
            string slaveIds = ToIdList(string.Join(",", slaveSpecIds));
            string strSql = string.Empty;
            try
            {
                // Deletes every SpecPack row of each listed master, then resets the masters and
                // slaves to Default in the same batch.
                strSql += $"Delete From {DbNameConstant.ProductContact} Where masterSpecId in({masterIds}) and type={(int)PackageType.SpecPack} ;";
                strSql += $"update {DbNameConstant.ProductExtra} set specType={(int)SpecPackageType.Default} where specId in({masterIds}) ; ";
                strSql += $"update {DbNameConstant.ProductExtra} set specType={(int)SpecPackageType.Default} where specId in({slaveIds}); ";
                if (ApplicationConfig.Debug.IsPrintSql)
                {
                    _logger.Info("批量删除多规格关系sql: " + strSql);
                }

                return _db.ExecuteNonQuery(strSql);
            }
            catch (Exception ex)
            {
                _logger.Error("批量删除多规格关系数据出错", ex);
            }

            return 0;
        }

        /// <summary>
        /// 切换非拆自动拆包开关
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<ProductResBase<string>> AutoUnpackSwitch(OpenProductAutoPackSwitchReq model)
        {
            // The request model is serialised into the "data" field as a string. Each call gets a
            // fresh trace_no of 32 hex digits from the "N" GUID format.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data", model.ToJson() },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() }
            };
            // The signature is computed before key_sign is added, so it covers only the six fields
            // above.
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));

            // The whole signed dictionary becomes the JSON body, and the login token goes out
            // unchanged as the Authorization header.
            var json = JsonConvert.SerializeObject(data);
            var dicHeaders = new Dictionary<string, string>
            {
                { "Authorization", Global.UserInfo.loginToken }
            };

            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(
                HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/contact/autoUnpackSwitch"),
                json,
                dicHeaders);

            return response;
        }

        /// <summary>
        /// 箱单列表
        /// </summary>
        public async Task<ProductResBase<List<PackageRecordListResp>>> ListOfPackingList(ProductRelationListReq model)
        {
            // The parser reads the full response string again as RecordListResp and lifts
            // ActualData.Records, defaulting to an empty list. Code, Success, Message and trace_no
            // come from the base result that SendListRequest already parsed. An empty response
            // makes SendListRequest return null, and that null is passed back here.
            return await SendListRequest(
                "/open/product/contact/contractList",
                model,
                (str, baseRes) =>
                {
                    var resultData = str.GetObject<RecordListResp>();

                    return new ProductResBase<List<PackageRecordListResp>>
                    {
                        Code = baseRes.Code,
                        Success = baseRes.Success,
                        Message = baseRes.Message,
                        trace_no = baseRes.trace_no,
                        Data = resultData.ActualData?.Records ?? new List<PackageRecordListResp>()
                    };
                });
        }

        /// <summary>
        /// 多规格列表
        /// </summary>
        public async Task<ProductResBase<List<SpecRecordListResp>>> MultiSpecificationList(ProductRelationListReq model)
        {
            // Same flow as ListOfPackingList, with the response shaped as MultiSpecificationModel.
            return await SendListRequest(
                "/open/product/contact/specList",
                model,
                (str, baseRes) =>
                {
                    var resultData = str.GetObject<MultiSpecificationModel>();

                    return new ProductResBase<List<SpecRecordListResp>>
                    {
                        Code = baseRes.Code,
                        Success = baseRes.Success,
                        Message = baseRes.Message,
                        trace_no = baseRes.trace_no,
                        Data = resultData.ActualData?.Records ?? new List<SpecRecordListResp>()
                    };

                });
        }

        /// <summary>
        /// 新增箱单
        /// </summary>
        public async Task<ProductResBase<string>> AddProductPack(AddProductPackReq model)
        {
            // Uses SendPackRequest, which returns ProductResBase<string> deserialised straight
            // from the response, or a failure object when the response is empty.
            return await SendPackRequest(
                "/open/product/contact/createOrUpdate",
                model);
        }

        /// <summary>
        /// 手动拆包
        /// </summary>
        public async Task<ProductResBase<string>> ManualUnpacking(OpenProductPackReq model)
        {
            return await SendPackRequest(
                "/open/product/contact/unpack",
                model);
        }

        /// <summary>
        /// 删除箱单
        /// </summary>
        public async Task<ProductResBase<string>> DeletePacking(DeleteContractReq model)
        {
            return await SendPackRequest(
                "/open/product/contact/deleteContact",
                model);
        }

        /// <summary>
        /// 拆包并上架
        /// </summary>
        public async Task<ProductResBase<OpenProductUnPackResp>> UnboxingAndSellingGoods(OpenProductUnPackToSaleReq model)
        {
            // SendListRequest is used here for its parser hook. The result is a single object
            // whose ActualData defaults to a new empty OpenProductUnPackResp.
            return await SendListRequest(
                "/open/product/contact/unpackToSale",
                model,
                (obj, baseRes) =>
                {
                    var resultData = obj.GetObject<SellingGoodsModel>();
                    return new ProductResBase<OpenProductUnPackResp>
                    {
                        Code = baseRes.Code,
                        Success = baseRes.Success,
                        Message = baseRes.Message,
                        trace_no = baseRes.trace_no,
                        Data = resultData.ActualData ?? new OpenProductUnPackResp()
                    };
                });
        }

        /// <summary>
        /// 删除多规格商品
        /// </summary>
        public async Task<ProductResBase<string>> DeleteMultiSpec(DeleteSpecReq model)
        {
            // This overload takes a DeleteSpecReq and calls the remote service. The overload
            // taking MultiSpecProductInfo deletes locally, so the argument type decides which one
            // runs.
            return await SendPackRequest(
                "/open/product/contact/deleteSpec",
                 model);
        }

        /// <summary>
        /// 容器整合
        /// </summary>
        public async Task<ProductResBase<string>> ContainerConsolidation(OpenProductPackReq model)
        {
            return await SendPackRequest(
                "/open/product/contact/pack",
                model);
        }

        /// <summary>
        /// 新增或修改多规格商品
        /// </summary>
        public async Task<ProductStockResBase<SpecCreateOrUpdateResp>> MultiSpecCreateOrUpdate(SpecCreateOrUpdateReq model)
        {
            // The response's data is SpecCreateOrUpdateResp, the element type that
            // AddMultiSpecInfo and EditMultiSpecInfo take as concatIds to reuse relation ids.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data", model.ToJson() },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() }
            };

            data.Add("key_sign", KeySign(data, PosInfo.PosToken));

            var json = JsonConvert.SerializeObject(data);
            var dicHeaders = new Dictionary<string, string>
            {
                { "Authorization", Global.UserInfo.loginToken }
            };

            // This call uses _httpRequest.RequestAsync and returns ProductStockResBase, unlike the
            // helpers below, which use MiveDorHttpClient.
            ProductStockResBase<SpecCreateOrUpdateResp> response = await _httpRequest.RequestAsync<ProductStockResBase<SpecCreateOrUpdateResp>>(
                HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/contact/specCreateOrUpdate"),
                json,
                dicHeaders);

            return response;
        }

        /// <summary>
        /// The response string is parsed twice: once into the non-generic ProductResBase for the
        /// common fields, then by responseParser into the typed model. An empty or null response
        /// returns default(TResult), which is null for the reference types used here. A non-JSON
        /// body makes JObject.Parse throw, and the exception reaches the caller.
        /// </summary>
        private async Task<TResult> SendListRequest<TRequest, TResult>(
            string apiPath,
            TRequest model,
            Func<string, ProductResBase, TResult> responseParser)
        {
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data", model.ToJson() },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() }
            };

            data.Add("key_sign", KeySign(data, PosInfo.PosToken));

            var dicHeaders = new Dictionary<string, string>
            {
                { "Authorization", Global.UserInfo.loginToken }
            };

            var json = JsonConvert.SerializeObject(data);
            var url = UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, apiPath);
            // MiveDorHttpClient returns the raw response body as a string, and parsing is left to
            // the code below.
            var responseStr = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, json, dicHeaders);

            if (string.IsNullOrEmpty(responseStr))
                return default;

            var baseRes = JObject.Parse(responseStr).ToObject<ProductResBase>();
            return responseParser(responseStr, baseRes);
        }

        private async Task<ProductResBase<string>> SendPackRequest<T>(string apiPath, T requestModel)
        {
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data", requestModel.ToJson() },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() }
            };

            data.Add("key_sign", KeySign(data, PosInfo.PosToken));

            var dicHeaders = new Dictionary<string, string>
            {
                { "Authorization", Global.UserInfo.loginToken }
            };

            var json = JsonConvert.SerializeObject(data);
            var url = UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, apiPath);
            var responseStr = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, json, dicHeaders);

            // An empty body becomes a failure result with Success false and a network-error
            // message. Code and Data keep their defaults.
            if (string.IsNullOrEmpty(responseStr))
                return new ProductResBase<string> { Success = false, Message = "网络异常" };

            // A non-empty body is deserialised directly, so the server's Success, Code and Message
            // reach the caller unchanged.
            return JObject.Parse(responseStr).ToObject<ProductResBase<string>>();
        }
    }
}
