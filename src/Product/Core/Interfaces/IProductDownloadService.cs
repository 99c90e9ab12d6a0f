using Product.Infrastructure.Enums;
using System.Threading.Tasks;

namespace Product.Core.Interfaces
{
    /// <summary>
    /// GetCurrentVersion returns a table's version as long, while GetDownUrl takes versions as
    /// strings that default to empty.
    /// </summary>
    public interface IProductDownloadService
    {
        /// <summary>
        /// 获取下载地址
        /// </summary>
        /// <param name="downLoadType">下载类型</param>
        /// <param name="fileName">文件名</param>
        /// <param name="currVersion">当前版本</param>
        /// <param name="latestVersion">线上版本</param>
        /// <returns></returns>
        string GetDownUrl(DownLoadType downLoadType, string fileName, string currVersion = "", string latestVersion = "");

        /// <summary>
        /// 获取当前版本
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        long GetCurrentVersion(string tableName);

        /// <summary>
        /// Takes no table name; unlike GetCurrentVersion, it is not scoped to one table.
        /// </summary>
        void DeleteAllData();

        /// <summary>
        /// 初始化下载顺序
        /// 1.pos_dictic
        /// 2.pos_product_banner
        /// 3.pos_product
        /// 4.pos_activity
        /// 5.pos_supplier
        /// 6.pos_supplier
        /// 7.pos_supplier_product_relation
        /// 8.pos_product_sales_record
        /// 9.pos_product_return_record
        /// 10.放入task[object[localdata,serverdata,type]]
        /// 11.pos_ad
        /// 12.pos_doctor
        /// 13.pos_product_prescription
        /// 14.pos_product_prescription_medicine_relation
        /// 15.pos_drugs
        /// 16.pos_drugs_prescription_template
        /// 17.pos_drugs_prescription_template_medicine_relation
        /// 18.pos_cashier_log
        /// 19.pos_product_brand
        /// 20.pos_product_category
        /// 21.pos_product_label
        /// 22.pos_product_category_repertory
        /// 23.pos_product_extra
        /// 24.pos_product_image
        /// 25.pos_product_repertory
        /// 26.pos_product_spec
        /// 27.pos_product_store_relation
        /// 28.pos_product_unit
        /// 29.pos_vip
        /// 30.pos_product_inscale
        /// 31.pos_product_discount_config
        /// </summary>
        /// <returns></returns>
        Task InitAsync();
    }
}
