/*
 * Wipes store data from the local database, either everything from the previous store after a
 * switch of store account or only what was downloaded from the server. ClearStoreDataAll runs
 * ClearAllServerSideData first and then deletes the dictionary keys kept only locally, the outward
 * product sync entries and one type of hotkey. Each method catches every exception and passes it
 * to ExceptionHandler.Handle, so neither throws to its caller.
 */
using Cashier.Common.Model;
using Cashier.Data.DAL;
using Cashier.Data.Provider;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Model.DbEntity;
using NLog;
using System;

#nullable enable
namespace Cashier.Service.DataSync
{
    public class ClearStoreDataService
    {
        static readonly Logger s_logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Dictionary keys that come from the server; they are deleted together with the other
        /// downloaded tables.
        /// </summary>
        readonly string[] ServerSideStoreKeys = new string[] { "payModel", "sale_product_sort_type" };
        /// <summary>
        /// Dictionary keys kept only on this machine; only a full store switch deletes them.
        /// </summary>
        readonly string[] LocalStoreKeys = new string[] { "hotProduct" };

        /// <summary>
        /// 清除全部门店的数据
        /// </summary>
        public void ClearStoreDataAll()
        {
            try
            {
                // This call handles its own exceptions, so the local deletes below still run if
                // the server-side clear fails.
                ClearAllServerSideData();

                // The joined keys are spliced into the SQL IN list, so this array must hold fixed
                // strings like the ones above.
                var keyList = LocalStoreKeys.ToCommaSeparatedString("'");
                DbHelper.ExecuteNonQuery($@"
delete from dictionary_table where [Key] in ({keyList});
delete from dictionary_table where [Key] like 'OutwardProductSync%';
delete from pos_hotkey where hotkeyType=32;");
                s_logger.Info("由于切换了新门店账号登录，已清除上个门店的所有数据");
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "切换门店清除上个门店数据出错");
            }
        }

        /// <summary>
        /// 清除与服务器同步的数据
        /// </summary>
        public void ClearAllServerSideData()
        {
            try
            {
                var keyList = ServerSideStoreKeys.ToCommaSeparatedString("'");
                // The sync point table is emptied along with the data tables it tracks, so no sync
                // point is left pointing at deleted data.
                DbHelper.ExecuteNonQuery(
                    $@"
                delete from dictionary_table where Key in ({keyList});
                delete from pos_activity;
                delete from pos_activity_item;
                delete from pos_activity_store;
                delete from pos_barcode_scale_item_ip; 
                delete from pos_data_sync_point;
                delete from pos_member_level;
                delete from pos_member_point_rule;
                delete from pos_member_point_rule_detail;
                delete from pos_p_plan;
                delete from pos_p_plan_detail;
                delete from pos_p_plan_member;
                delete from pos_p_plan_shop_info;
                delete from pos_pay_mode;
                delete from pos_product_brand;
                delete from pos_product_category;
                delete from pos_product_code;
                delete from pos_product_contact;
                delete from pos_product_InBalance;
                delete from pos_product_info;
                delete from pos_product_unit;
                delete from pos_raw_product;
                delete from pos_store_info;
                delete from pos_supplier;
                delete from pos_system_setting;
                delete from pos_vicescreen_ad;
                delete from pos_worker;
                delete from pos_worker_role;");

                s_logger.Info("清除服务端下载的全部数据成功");
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "清除服务端下载的数据出错");
            }
        }
    }
}
