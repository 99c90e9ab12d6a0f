/*
 * Builds a JSON request for an NFC cashier page and hands it to BPAPIStartService, together with a
 * fixed app id, the service name BPaaSCashier and two callbacks. The amount is serialized first
 * and then embedded as a string inside the service parameters. The second callback unwraps the
 * reply by chaining the two JSON helpers: it reads the result field, then its extInfo, and only
 * reads barCode and codeType when that inner code is 1000.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Cashier.Service.NFC
{
    /// <summary>
    /// ABCP桥接任务类（WPF兼容，无COM依赖）
    /// 用于调用NFC收银服务，返回NFCCASHIER二维码
    /// </summary>
    public class AbcpTaskCashier
    {

        /// <summary>
        /// 执行NFC收银流程
        /// </summary>
        public void Execute()
        {
            // 1. 构建请求参数
            string internalParams = SetInternalParams();
            // SetServiceParams receives the amount already serialized, so its output nests one
            // JSON document as a string inside another, e.g.
            // {...,"params":"{\"amount\":\"0.01\"}"}.
            string serviceParams = SetServiceParams(internalParams);

            // 2. 调用BPAPIStartService
            BPAPIStartService(
                "ABCP_APPLICATION_APPID",
                "BPaaSCashier", 
                serviceParams,
                delegate (int code, string subCode, string subMsg, string result)
                {
                },
                delegate (int code, string subCode, string subMsg, string result)
                {
                    // Both the outer code and the extInfo code must equal 1000; any other value
                    // skips the rest of the parsing and leaves no trace.
                    if (code == 1000)
                    {
                        // 解析ABCP服务返回的关键数据
                        string funcResult = AbcpJsonGetString(result, "result");
                        // Chaining works because nested objects come back from the dictionary as
                        // JSON tokens, and their ToString is JSON text that the next helper call
                        // parses again.
                        string extInfo = AbcpJsonGetString(funcResult, "extInfo");
                        int extCode = AbcpJsonGetInt(extInfo, "code");

                        if (extCode == 1000)
                        {
                            //获取borderCode
                            string borderCode = AbcpJsonGetString(extInfo, "barCode");
                            //获取codeType，判断是否为NFCCASHIER环境
                            string codeType = AbcpJsonGetString(extInfo, "codeType");
                            // The comparison is exact and case-sensitive, so a value such as
                            // NFCCASHIER gives false.
                            bool isNfcCashier = codeType == "nfccashier";
                        }
                    }
                });
        }
        /// <summary>
        /// 设置内部参数（如收款金额）
        /// </summary>
        /// <returns>JSON格式的内部参数</returns>
        private string SetInternalParams()
        {
            // The amount is stored as a string, not a number, so it serializes with quotes as
            // "0.01".
            var paramsDict = new Dictionary<string, string>
            {
                { "amount", "0.01" } // 示例金额1分钱
            };
            return JsonConvert.SerializeObject(paramsDict);
        }

        /// <summary>
        /// 设置服务请求参数
        /// </summary>
        /// <param name="internalParams">内部参数（金额）</param>
        /// <returns>JSON格式的服务参数</returns>
        private string SetServiceParams(string internalParams)
        {
            // The timeout is a long and is written as a JSON integer, while params stays a string
            // rather than becoming a nested object.
            var serviceParams = new Dictionary<string, object>
            {
                { "bpaasExecutor", "nfc" },
                { "page", "cashier" },
                { "operateType", "show" },
                { "__bpaas_ipc_timeout__", 300000L },
                { "params", internalParams }
            };
            return JsonConvert.SerializeObject(serviceParams);
        }

        /// <summary>
        /// 解析JSON字符串为字符串值（简化版，用于解析ABCP返回结果）
        /// </summary>
        private string AbcpJsonGetString(string json, string key)
        {
            var jsonObj = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
            // A missing key yields null, and object or array values come back as their JSON text.
            return jsonObj.ContainsKey(key) ? jsonObj[key].ToString() : null;
        }

        /// <summary>
        /// 解析JSON字符串为整数值（简化版，用于解析ABCP返回结果）
        /// </summary>
        private int AbcpJsonGetInt(string json, string key)
        {
            var jsonObj = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
            // Json.NET reads whole numbers into object as Int64, and Convert.ToInt32 narrows them.
            // A missing key yields 0, which the caller treats the same as any code other than
            // 1000.
            return jsonObj.ContainsKey(key) ? Convert.ToInt32(jsonObj[key]) : 0;
        }

        private void BPAPIStartService(string appId, string serviceName, string serviceParams, Action<int, string, string, string> processCallback, Action<int, string, string, string> resultCallback)
        {
        }
    }
}
