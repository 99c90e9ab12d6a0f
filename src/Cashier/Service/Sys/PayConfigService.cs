/*
 * Reads payment modes from two local tables and shapes them into the lists the point of sale
 * shows. Entries are added or removed according to the sale configuration, the logged-in user and
 * whether school card payment may be used. PosPayMode rows feed the sale list, the recharge list
 * and the cash drawer checks. SymeDorPayMode rows are replaced as a whole by BatchInsertPosPayMode
 * and feed GetAllPayMasterList. GetSettingPayItems returns the stored per-store JSON setting, or
 * builds items from the first two entries of GetAllPayMasterList when that setting is absent or a
 * reset is requested. The class is a singleton, and its constructor creates one instance of each
 * data access object and helper service.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Validation;
using Cashier.Data.DAL;
using Cashier.Data.Sql;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.Pay;
using Cashier.Model.Sys;
using Shared.Util.DesignPatterns;
using Mapster;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.Infrastructure.Model;
namespace Cashier.Service.Sys
{
    public class PayConfigService : Singleton<PayConfigService>
    {
        private readonly DictionaryService _dictionaryService;
        private readonly EntityBaseDAL<PosPayMode> _payModeDal;
        private readonly EntityBaseDAL<SymeDorPayMode> _posPayModeDal;
        private readonly UserService _userService;

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public PayConfigService()
        {
            _userService = new UserService();
            _dictionaryService = new DictionaryService();
            _payModeDal = new EntityBaseDAL<PosPayMode>();
            _posPayModeDal = new EntityBaseDAL<SymeDorPayMode>();
        }

        /// <summary>
        /// 如果forceErrorNotExists为True，则不存在会抛异常
        /// </summary>
        /// <param name="paymentSign"></param>
        /// <param name="forceErrorNotExists"></param>
        /// <returns></returns>
        public PosPayMode GetPayModeBySign(string paymentSign, bool forceErrorNotExists = true)
        {
            // Single quotes in the sign are doubled so the value stays inside the SQL literal; a
            // null sign becomes an empty literal.
            var sql = $"select * from pos_pay_mode where pmSign='{paymentSign?.Replace("'", "''")}'";
            var data = _payModeDal.GetBySql(sql);
            // With forceErrorNotExists false, a missing row comes back as null, so those callers
            // must handle null themselves.
            if (forceErrorNotExists && data == null)
                throw new ServiceException($"付款方式{paymentSign}不存在");
            return data;
        }
        public void CheckForSale(PosPayMode payMode)
        {
            // The null check runs first so that the second message can safely read Pmname.
            Assert.NotNull(payMode, "支付方式不存在");
            Assert.True(payMode.Pmreception, () => $"支付方式[{payMode.Pmname}]设置了不可在前台销售时使用");
        }
        /// <summary>
        /// 获取扫呗全部支付方式（展示在POS支付列表中的）。
        /// 过滤规则：1、去除已删除的；2、Pmreception为false（支付方式设置-》销售收银为false）的 ；3.校园卡配置未开不展示
        /// </summary>
        /// <returns></returns>
        public List<MiveDorPosPayMode> GetMiveDorAllPayMethods()
        {
            // Deleted and non-reception modes are dropped before mapping. Sorting by Sort here
            // sets the base order that the later Insert(0, ...) calls prepend to.
            var list = _payModeDal.GetAll().Where(o => !o.DeleteFlag && o.Pmreception).OrderBy(o => o.Sort).ToList()
                .Adapt<List<MiveDorPosPayMode>>() ?? new List<MiveDorPosPayMode>();
            // The N7 entry is added only when the feature flag is on, a code is configured and the
            // logged-in user is the configured N7 user; an existing N7 row is not duplicated.
            if (GlobalObject.SaleConfig.IsOpenN7DH && !string.IsNullOrEmpty(GlobalObject.SaleConfig.N7DHCode)
                && Global.UserInfo.userId.Equals(GlobalObject.SaleConfig.N7UserId))
            {
                if (!list.Where(x => x.Pmsign == "N7").Any())
                {
                    list.Insert(0,new MiveDorPosPayMode { Pmname= "碰一碰",Pmsign= "N7" });
                }
            }
            
            //校园卡支付最低优先级处理，可使用如下：1、开启小程序时：如果开启了“允许在收银端使用校园卡支付”开关，则可用；否则不可用(不返回数据)
            if (_userService.SchoolPayCanUse())
            {
                // A sign-10 entry is prepended only if the table has none. Because it is inserted
                // after the N7 entry, it ends up ahead of it at index 0.
                if (!list.Where(x => x.Pmsign == "10").Any())
                {
                    list.Insert(0,new MiveDorPosPayMode { Pmname = PayConsts.SchoolPayment, Pmsign = "10",Pmreception = true });
                }
            }
            else if(list!=null&&list.Count>0)
            {
                // When school payment is unusable, every sign-10 row is removed; the matches are
                // copied into temlist first so list is not modified while it is being enumerated.
                var temlist = list.Where(x => x.Pmsign == "10").ToList();
                if (temlist.IsNotNullAndEmpty())
                {
                    foreach (var item in temlist)
                    {
                        list.Remove(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获取自定义付款方式
        /// </summary>
        /// <returns>付款方式列表</returns>
        public List<PosPayMode> GeCustomPaymentMethodsForRecharge()
        {
            // Adds the recharge flag to the shared filter and accepts both stored spellings,
            // 'true' and '1'.
            var whereStr = GetBasicValidClause().And("(pmRecharge='true' or pmRecharge='1')")
                .Build();
            return _payModeDal.GetListByWhere(whereStr);
        }

        /// <summary>
        ///获取基本的有效子句
        /// </summary>
        /// <returns></returns>
        private SqlClause GetBasicValidClause()
        {
            // Keeps top-level (masterId=0), non-built-in, non-deleted modes whose sign is 20 or
            // more as an integer, in sort order. The cast makes the comparison numeric, so '100'
            // passes while '3' does not.
            return SqlClause.New()
                .And("masterId=0 AND builtIn=0 and deleteFlag=0 and cast(pmSign as int)>=20")
                .OrderBy("sort asc");
        }
        /// <summary>
        /// 获取是否有可开钱箱的功能  true:有，false:没有可开钱箱的功能
        /// </summary>
        /// <param name="payNos">默认为”“</param>
        /// <returns>是否有可开钱箱的功能</returns>
        public bool GetSearchOpenCashBoxCount(string payNos)
        {
            // With empty payNos, an empty clause is passed to GetCount, so no pmSign or
            // openCashBox filter applies.
            string whereStr = "";
            if (!string.IsNullOrEmpty(payNos))
            {
                // payNos is inserted verbatim, so callers must pass a ready-made comma-separated
                // SQL list, for example '1','20'.
                whereStr = " where " + $" pmSign in ({payNos}) and openCashBox=1";
            }
            return _payModeDal.GetCount(whereStr) > 0;
        }
        /// <summary>
        /// 是否支持支付方式开钱箱
        /// </summary>
        /// <returns></returns>
        public bool GetOpenCashBox(string pmSign)
        {
            string whereStr = "";

            if (!string.IsNullOrEmpty(pmSign))
            {
                // Quotes are doubled as in GetPayModeBySign; an empty pmSign leaves the clause
                // empty, as in GetSearchOpenCashBoxCount.
                whereStr = " where " + $" pmSign ='{pmSign.Replace("'", "''")}' and openCashBox=1";
            }
            return _payModeDal.GetCount(whereStr) > 0;
        }

        public bool BatchInsertPosPayMode(List<SymeDorPayMode> lst)
        {
            bool isInserted = false;
            // Null or empty input returns false before the delete, so an empty download never
            // clears the existing modes.
            if (lst == null || !lst.Any())
                return isInserted;
            try
            {
                // Delete followed by insert replaces the whole table. An exception from either
                // step is logged and reported as false rather than rethrown.
                _posPayModeDal.DeleteAll();
                _posPayModeDal.BatchInsert(lst);
                isInserted = true;
            }
            catch (Exception ex)
            {
                _logger.Error("批量插入付款方式失败，错误原因：" + ex.Message);
            }
            return isInserted;
        }
        public List<SymeDorPayMode> GetAllPayMasterList()
        {
            var res = _posPayModeDal.GetAll().Where(o => !o.DeleteFlag && o.Enabled).OrderBy(o => o.Sort).ToList();
            // School payment visibility: when unusable, both school signs are removed; when usable
            // under NetStockIn, SchoolPay is removed; otherwise CampusPay is removed.
            if (!_userService.SchoolPayCanUse())
            {
                //如果校园卡支付不能使用，则不可见
                res.RemoveAll(x => x.PmSign == PayTypeSign.SchoolPay || x.PmSign == PayTypeSign.CampusPay);
            }
            else if (GlobalData.Instance.CurEduPayType == EduPayType.NetStockIn)
            {
                //网络出库则不显示校园卡支付
                res.RemoveAll(x => x.PmSign == PayTypeSign.SchoolPay);
            }
            else
            {
                res.RemoveAll(x => x.PmSign == PayTypeSign.CampusPay);
            }

            //添加N7碰一碰(添加到排序中去)
            var isOpenN7Pay = GlobalObject.SaleConfig.IsOpenN7DH && !string.IsNullOrEmpty(GlobalObject.SaleConfig.N7DHCode)
                && Global.UserInfo.userId.Equals(GlobalObject.SaleConfig.N7UserId);
            //从字典服务中获取付款配置数据
            var payConfig = _dictionaryService.GetConfigValue(ConfigKeys.GetStoreKey(ShareData.StoreId, ConfigKeys.CustomizePay));
            // The stored custom payment settings supply the position for the N7 entry. padPay
            // stays null when the setting is empty or contains no N7 item.
            PaySettingItem padPay = null;
            if (!payConfig.IsNullOrEmpty())
            {
                var payConfigs = payConfig.ToObject<List<PaySettingItem>>();
                padPay = payConfigs?.FirstOrDefault(p => p.PaymentType == PmSignType.N7);
            }
            if (isOpenN7Pay)
            {
                if (padPay != null)
                {
                    // FindIndex returns -1 when no row has Sort one below padPay.Sort, so the
                    // entry then goes to index 0. Example: padPay.Sort 3 and a Sort-2 row at index
                    // 1 put it at index 2.
                    var insertindex = res.FindIndex(x => x.Sort == padPay.Sort - 1);
                    // Sign "-999" with Id PmSignType.N7 marks this added entry; it has no table
                    // row.
                    res.Insert(insertindex + 1, new SymeDorPayMode() { PmName = "碰一碰", PmSign = "-999", Enabled = true, Sort = padPay.Sort, Id = (long)PmSignType.N7 });
                    // Renumbering makes every Sort equal to its position plus one, so the order
                    // stays contiguous after the insert.
                    for (int i = 0; i < res.Count; i++)
                    {
                        res[i].Sort = i + 1;
                    }
                }
                else
                {
                    // Without a stored position the entry goes second; this needs at least one row
                    // in res, because Insert(1) on an empty list throws.
                    res.Insert(1, new SymeDorPayMode() { PmName = "碰一碰", PmSign = "-999", Enabled = true, Sort = 1, Id = (long)PmSignType.N7 });
                    for (int i = 0; i < res.Count; i++)
                    {
                        res[i].Sort = i + 1;
                    }
                }
            }
            
            return res;
        }
        public List<PaySettingItem> GetSettingPayItems(bool reset=false)
        {
            var items = new List<PaySettingItem>();
            try
            {
                var configJson = _dictionaryService.GetConfigValue(ConfigKeys.GetStoreKey(ShareData.StoreId, ConfigKeys.CustomizePay));
                // The stored JSON is returned as-is unless reset is true; a reset rebuilds the
                // defaults from the master list without saving them.
                if (!string.IsNullOrEmpty(configJson) && !reset)
                {
                    return configJson.ToObject<List<PaySettingItem>>();
                }
                var all_pay = GetAllPayMasterList();
                if (all_pay != null && all_pay.Any())
                {
                    for (int i = 0; i < all_pay.Count(); i++)
                    {
                        // Only the first two modes become default items. Each one is shown and
                        // keeps the Sort assigned by GetAllPayMasterList.
                        if (i >= 2)
                        {
                            break;
                        }
                        items.Add(new PaySettingItem { Id = all_pay[i].Id, Name = all_pay[i].PmName, Sort = all_pay[i].Sort, PaymentType = all_pay[i].PmSign.PmsignToPaymentType(),IsShow = true });
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is logged, and whatever items were built up to that point are
                // returned, which may be an empty list.
                _logger.Error(e, "GetSettingPayItems 出错");
            }
            return items;
        }
    }
}
