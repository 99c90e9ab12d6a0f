/*
 * Process-wide NFC payment settings: fixed identifiers and plugin version, a settable member card
 * template, the plugin folder and library path, success codes, timeout and polling limits, and a
 * mutable status.
 */
using System;

namespace Cashier.Infrastructure.Global
{
    public class GlobalNfc
    {
        // NFC服务商的AppId
        public const string NfcAppid = "YOUR_NFC_APP_ID";

        // NFC唤起支付插件的版本
        public const string NfcAppVersion = "1.1.0.0";
        public static MemberCardTemplateModel MemberCardTemplateModel { get; set; } = new MemberCardTemplateModel()
        {
            appId = "YOUR_APP_ID",
            provider_id = "YOUR_PROVIDER_ID",
            template_id = "YOUR_TEMPLATE_ID"
        };

        public const string ALI_NFC_SERVERCODE = "BPaaSCashier";
        /// <summary>
        /// Recomputed on each read by joining the application base directory with "nfc".
        /// </summary>
        public static string NfcDirectory => System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nfc");

        public const int MessageSuccess = 1000;
        public const int ResultSuccess = 1000;

        /// <summary>
        /// A mutable static field rather than a const, so it can be reassigned at run time.
        /// </summary>
        public static string NfcDllPath = @"C:\opt\ant-abcp\bpaas_api.dll";


        public const int TimeOut = 30000;
        public const int MaxPollingCount = 30;
        public static string NFCcashier = "nfccashier";
        /// <summary>
        /// Starts at Error, so any read before NFC setup changes it sees the failed state rather
        /// than Initializing.
        /// </summary>
        public static NfcStatus NfcStatus = NfcStatus.Error;
    }

    public class MemberCardTemplateModel
    {
        public string provider_id { get; set; }

        public string appId { get; set; }
        public string template_id { get; set; }
    }

    public enum NfcStatus
    {
        Error = -1,
        Initializing = 0,
        Initialized = 1,
        /// <summary>
        /// Implicitly 2, following Initialized.
        /// </summary>
        None,
    }
}
