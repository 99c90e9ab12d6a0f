/*
 * Writes and reads key/value rows of the ls_print_dic table through the DBHelper given to the
 * constructor, passing values as named SQL parameters. Neither method lets a database exception
 * escape. Each logs it at error level together with the key, then reports the failure in its own
 * way.
 */
using Printer.Main.Data;
using DBHelper = Printer.Main.Data.DBHelper;
using System;
using NLog;
using Printer.Main.Models.DB;
using System.Linq;
using Printer.Service.Abstract;

namespace Printer.Main.Service
{
    public class PrintDicService : AbstractService
    {
        private readonly DBHelper _dBHelper;


        public PrintDicService(DBHelper dBHelper)
        {
            _dBHelper = dBHelper;
        }

        #region 小票打印参数字典表操作
        /// <summary>
        /// 添加参数字典表
        /// </summary>
        /// <param name="printDic"></param>
        /// <returns></returns>
        public bool AddPrintDicByDB(PrintDic printDic)
        {
            try
            {
                string sql = "INSERT INTO ls_print_dic (key,Value) VALUES (" +
                    "@key,@value); ";
                _dBHelper.ExecuteNonQuery(sql, new { key = printDic.key, value = printDic.Value });
            }
            catch (Exception ex)
            {
                _logger.Log(LogLevel.Error, ex, "插入ls_print_dic的 " + printDic.key + " 失败");
                // Any exception from the insert, whatever its cause, is turned into false, so
                // callers cannot tell one database error from another.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 根据key查询参数值
        /// </summary>
        public PrintDic SelectPrintDicByDB(string key)
        {
            // When the query throws, the caller receives this blank instance, so a failed lookup
            // gives an empty PrintDic rather than null.
            PrintDic printerData = new PrintDic();
            try
            {
                string sql = "select * from ls_print_dic where key = @key ";
                printerData = _dBHelper.SelectOne<PrintDic>(sql, new { key });
            }
            catch (Exception ex)
            {
                _logger.Log(LogLevel.Error, ex, "查询ls_print_dic的 " + key + " 失败");
            }
            return printerData;
        }

        #endregion

    }
}
