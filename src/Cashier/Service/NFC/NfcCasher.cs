/*
 * Sets up and drives an external NFC cashier through the AbcpInvoke calls, reporting every outcome
 * through caller-supplied callbacks rather than return values. InitializeNfcAsync runs on a
 * background task: if the NFC library file is missing it downloads and starts an installer, then
 * waits for the iot_monitor process, arms a 30-second timeout and calls NfcInit, whose completion
 * delegate sets the shared GlobalNfc.NfcStatus. That status gates later work: NfcCasherPay checks
 * it through NfcCheck before sending a JSON request to the BPaaSCashier service, and
 * FinishCallback unpacks the nested JSON reply into a barcode and code type. NfcCasherCancelPay
 * sends a "pop" request to close the cashier page.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Service.Http;
using Newtonsoft.Json;
using NLog;
using Shared.Language.Strings;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Cashier.Service.NFC
{
    public class NfcCasher
    {
        /// <summary>
        /// Shared by every method through WriteLog.
        /// </summary>
        private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Returns at once; the callback receives (success, message) and progress receives display
        /// text such as a percentage or a stage name.
        /// </summary>
        public void InitializeNfcAsync(Action<bool, string> callback,  Action<string> progress = null)
        {
            // The whole body runs on a thread-pool task, so exceptions thrown here are caught only
            // by the catch at its end.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Download and install happen only when the library file is absent; otherwise
                    // execution goes straight to initialization.
                    if (!File.Exists(GlobalNfc.NfcDllPath))
                    {
                        var url = OemParameters.Instance.NfcDownloadUrl;
                        var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Abcp");
                        var fileName = Path.Combine(filePath, "abcp.exe");
                        if (!Directory.Exists(filePath))
                        {
                            Directory.CreateDirectory(filePath);
                        }

                        // Shared between the progress handler and the polling loop below; the
                        // handler clears it when all bytes have arrived.
                        bool downLoading = true;

                        // Returning here leaves the task lambda, so no initialization is attempted
                        // while offline.
                        if (!GlobalData.Instance.IsInternetConnected || !GlobalData.Instance.IsOnline)
                        {
                            callback?.Invoke(false, "当前网络不可用");
                            downLoading = false;
                            return;
                        }

                        //异步下载, 监听进度
                        FileDownloadHelper.FileDownloadToLocal(url, fileName, (object s, DownloadProgressChangedEventArgs progressArgs) =>
                        {

                            //计算百分比
                            double percent = ((double)progressArgs.BytesReceived / progressArgs.TotalBytesToReceive) * 100.0;

                            // For example 512 of 2048 bytes gives 0.25 × 100, shown as "25.00%";
                            // equal counts report completion instead.
                            if (progressArgs.BytesReceived == progressArgs.TotalBytesToReceive)
                            {
                                progress?.Invoke(Strings.下载完成);
                                downLoading = false;
                            }
                            else
                            {
                                var currentProgress = percent.ToString("F2") + "%";
                                progress?.Invoke(currentProgress);
                            }
                        });

                        //等待下载完成
                        int time = 0;
                        // Polls once a second and ends when the handler clears the flag, when the
                        // connection drops (returning from the task), or after more than 1200
                        // ticks, about 20 minutes.
                        while (downLoading)
                        {
                            // Only IsInternetConnected is rechecked while waiting; IsOnline is
                            // tested just once, before the download.
                            if (!GlobalData.Instance.IsInternetConnected)
                            {
                                callback?.Invoke(false, "当前网络不可用");
                                downLoading = false;
                                return;
                            }
                            Thread.Sleep(1000);
                            time++;
                            //超时时间20分钟，如果不成功则退出
                            if (time > 60 * 20)
                            {
                                // Clearing the flag ends the loop, and execution continues to the
                                // install step below.
                                downLoading = false;
                                WriteLog("下载失败");
                                progress?.Invoke(Strings.下载失败);

                            }
                        }

                        progress?.Invoke(Strings.正在安装);
                        // The installer is started but not waited on; disposing the Process object
                        // releases its handle without stopping the program.
                        using (Process p = new Process())
                        {
                            //安装、与支付无关的组件
                            p.StartInfo.FileName = fileName;
                            p.StartInfo.UseShellExecute = false;
                            p.StartInfo.CreateNoWindow = true;
                            p.Start();
                        }
                    }
                    

                    // Set before the waits, so NfcCheck rejects payment requests for this whole
                    // window.
                    GlobalNfc.NfcStatus = NfcStatus.Initializing;
                    progress?.Invoke(Strings.NFC初始化);

                    //等待收银台进程启动，启动时间很慢
                    for (int i = 0; i < 30; i++)
                    {
                        Thread.Sleep(1000);
                        // Checked once a second up to 30 times; if the process never appears the
                        // loop simply ends and initialization proceeds anyway.
                        Process[] plist = Process.GetProcessesByName("iot_monitor");
                        if (plist != null && plist.Length > 0)
                        {
                            break;
                        }
                    }

                    //初始化成功的情况下AbcpInit回调中改变了状态，这里不做处理
                    //启动约30秒后，NFC仍未初始化成功，初始化失败
                    Timer timer = null;
                    // One-shot timer: it fires once after 30000 ms (period Infinite), reports a
                    // timeout only if the status is still Initializing, then disposes itself
                    // through the captured variable.
                    timer = new Timer(state =>
                    {
                        if (GlobalNfc.NfcStatus == NfcStatus.Initializing)
                        {
                            WriteLog("阿里NFC收银台初始化超时");
                            callback?.Invoke(false, "NFC收银台初始化超时");
                            GlobalNfc.NfcStatus = NfcStatus.Error;
                        }
                        timer.Dispose();
                    }, null, 30000, Timeout.Infinite);

                    // Called after the timer is armed, so the 30 seconds count from this call.
                    NfcInit(callback);
                }
                catch (Exception)
                {
                    // Any exception in download, install or init is reported as a failure and
                    // leaves the status at Error.
                    WriteLog("阿里NFC收银台初始化出错，标记NfcStatus为异常状态-1");
                    callback?.Invoke(false, "NFC收银台初始化异常");
                    GlobalNfc.NfcStatus = NfcStatus.Error;
                }
            });
        }


        /// <summary>
        /// NFC收银台初始化
        /// </summary>
        private void NfcInit(Action<bool, string> callback)
        {
            // The library path must be set before AbcpInit is called.
            AbcpInvoke.SetAPIPathFile(GlobalNfc.NfcDllPath);
            AbcpInvoke.AbcpInit("YOUR_ALIPAY_APP_ID", "1.1.0.0", "", null,
            delegate (int code, string subCode, string subMsg, string result)
            {
                // Code 1000 means success here and in the payment and cancel replies.
                if (code == 1000)
                {
                    GlobalNfc.NfcStatus = NfcStatus.Initialized;
                    callback?.Invoke(true, "NFC收银台初始化成功");
                }
                else
                {
                    GlobalNfc.NfcStatus = NfcStatus.Error;
                    WriteLog($"阿里NFC收银台初始化失败：" + $"code:{code}|subCode:{subCode}|subMsg:{subMsg}|result:{result}|");
                    callback?.Invoke(false, "NFC收银台初始化失败");
                }
            });
        }

        /// <summary>
        /// Only Error and Initializing are rejected; any other status, including Initialized,
        /// passes.
        /// </summary>
        private bool NfcCheck()
        {
            if (GlobalNfc.NfcStatus == NfcStatus.Error)
            {
                WriteLog("NFC组件初始化失败");
                return false;
            }
            if (GlobalNfc.NfcStatus == NfcStatus.Initializing)
            {
                WriteLog("NFC组件正在初始化，请稍后再试");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 查询会员信息
        /// </summary>
        /// <param name="uid">UID卡号，8位字符</param>
        public void QueryMemberInfo(string uid)
        {
            // Only writes the UID to the console.
            Console.WriteLine("查询会员信息，UID: " + uid);
        }



        /// <summary>
        /// 阿里NFC收银台
        /// </summary>
        /// <param name="operate">操作类型对象</param>
        public void NfcCasherPay(string amount, OperateType operate, bool Iscashier, Action<bool,string,string,string> callBack)
        {
            if (!NfcCheck())
            {
                // Callback arguments are (success, barCode, codeType, message); all strings are
                // empty when the component is not ready.
                callBack?.Invoke(false, "", "", "");
                return;
            }
            try
            {
                // Defaults to "show", so any OperateType not matched below also sends "show".
                string op = "show";
                switch (operate)
                {
                    case OperateType.Show:
                        break;
                    case OperateType.Pop:
                        op = "pop";
                        break;
                    case OperateType.Update:
                        op = "update";
                        break;
                }
                string iscashier = Iscashier ? "cashier" : "customer";
                AlipayNfc alipayNfc = new AlipayNfc();
                // The amount object is serialized into a JSON string held inside the outer
                // request, so the request is JSON within JSON; each call gets a fresh tradeNo of
                // 32 hex digits from the "N" GUID format.
                alipayNfc.@params = new AlipayNfc_Amount()
                {
                    amount = amount,
                    tradeNo = Guid.NewGuid().ToString("N"),
                    enableSendHid = true,
                    cashierType = iscashier,
                }.ToJson();
                alipayNfc.page = "cashier";
                alipayNfc.bpaasExecutor = "nfc";
                // Timeout in milliseconds for the service's inter-process call.
                alipayNfc.__bpaas_ipc_timeout__ = 30000;
                alipayNfc.operateType = op;
                WriteLog($"nfc支付请求:{alipayNfc.ToJson()}");
                // ProcessCallback receives intermediate notifications and ignores them; the final
                // delegate forwards the reply and the caller's callback to FinishCallback.
                AbcpInvoke.AbcpStartService("YOUR_ALIPAY_APP_ID", "BPaaSCashier", alipayNfc.ToJson(),ProcessCallback,
                delegate (int code, string subCode, string subMsg, string result)
                {
                    FinishCallback(code, subCode, subMsg, result , callBack);
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Intentionally empty; intermediate notifications have no effect.
        /// </summary>
        private void ProcessCallback(int code , string subCode , string subMsg ,string result)
        {

        }

        /// <summary>
        /// 回调方法, 返回barcode
        /// </summary>
        private void FinishCallback(int code, string subCode, string subMsg, string result, Action<bool, string, string, string> callBack)
        {
            WriteLog($"阿里NFC收银台回调：" + $"code:{code}|subCode:{subCode}|subMsg:{subMsg}|result:{result}|");
            AlipayNfc_Return bcr = null;
            // The outer service code must be 1000 before the reply is read.
            if (code != 1000)
            {
                WriteLog("NFC收银台服务调用失败");

                callBack?.Invoke(false, "", "", "");
                return;
            }
            if (string.IsNullOrEmpty(result))
            {
                callBack?.Invoke(false, "", "", "");
                return;
            }

            try
            {
                // A parse failure is logged and leaves bcr null, which the next check turns into a
                // failure.
                bcr = result.ToObject<AlipayNfc_Return>();
            }
            catch (Exception ex)
            {
                WriteLog("NFC收银台报文解析异常:" + ex.Message);
                bcr = null;
            }
            // Only this failure passes a message in the fourth argument.
            if (bcr == null || bcr.result == null || string.IsNullOrEmpty(bcr.result.extInfo))
            {
                WriteLog("NFC收银台返回对象为空");
                callBack?.Invoke(false, "", "", $"NFC收银台返回对象为空");
                return;
            }

            // The inner result carries its own code, which must also be 1000.
            if (bcr.result.code != 1000)
            {
                callBack?.Invoke(false, "", "", "");
                return;
            }

            // extInfo is itself a JSON string, so it is deserialized a second time to reach
            // barCode and codeType.
            AlipayNfc_ExtInfo extInfo = bcr.result.extInfo.ToObject<AlipayNfc_ExtInfo>();

            // The logged state reflects the global initialization status, not the outcome of this
            // payment.
            WriteLog($"回调参数 状态码：{(GlobalNfc.NfcStatus == NfcStatus.Initialized ? "成功" : "失败")},barcode:{extInfo.barCode}，codeType：{extInfo.codeType}");


            // On success the barcode and code type go in the second and third arguments, with an
            // empty message.
            callBack?.Invoke(true, extInfo.barCode, extInfo.codeType , "");

        }
        private void WriteLog(string msg)
        {
            // Every message is logged at Info level.
            _logger?.Info(msg);
        }




        /// <summary>
        /// 取消收银台
        /// </summary>
        public void NfcCasherCancelPay()
        {
            try
            {
                WriteLog("阿里NFC收银台发起取消支付");
                // Sends an empty amount with operateType "pop"; no progress delegate is given, and
                // the result is only logged, so the caller is never notified.
                AlipayNfc alipayNfc = new AlipayNfc();
                AlipayNfc_Amount alipayNfcAmount = new AlipayNfc_Amount();
                alipayNfcAmount.amount = "";
                alipayNfcAmount.tradeNo = Guid.NewGuid().ToString("N");
                alipayNfcAmount.enableSendHid = false;
                alipayNfc.@params = alipayNfcAmount.ToJson();
                alipayNfc.page = "cashier";
                alipayNfc.bpaasExecutor = "nfc";
                alipayNfc.__bpaas_ipc_timeout__ = 30000;
                alipayNfc.operateType = "pop";
                string json = alipayNfc.ToJson();
                AbcpInvoke.AbcpStartService("YOUR_ALIPAY_APP_ID", "BPaaSCashier", json,null,
                delegate (int code, string subCode, string subMsg, string result)
                {
                    if (code == 1000)
                    {
                        WriteLog("阿里NFC收银台取消支付成功");
                    }
                    else
                    {
                        WriteLog($"阿里NFC收银台取消支付失败：" + $"code:{code}|subCode:{subCode}|subMsg:{subMsg}|result:{result}|");
                    }
                });


            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed.
                WriteLog($"阿里NFC收银台取消支付异常：" + ex.Message);
            }
        }
    }
}
