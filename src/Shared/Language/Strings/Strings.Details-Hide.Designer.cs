namespace Shared.Language.Strings {
    using System;
    
    
    public partial class Strings {
        
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        public static string Details1 {
            get {
                return ResourceManager.GetString("Details1", resourceCulture);
            }
        }
        
        public static string Details2 {
            get {
                return ResourceManager.GetString("Details2", resourceCulture);
            }
        }
        
        public static string Detect_newVersion {
            get {
                return ResourceManager.GetString("Detect_newVersion", resourceCulture);
            }
        }
        
        public static string device {
            get {
                return ResourceManager.GetString("device", resourceCulture);
            }
        }
        
        public static string DeviceApplicableScenarios {
            get {
                return ResourceManager.GetString("DeviceApplicableScenarios", resourceCulture);
            }
        }
        
        public static string DeviceBrand {
            get {
                return ResourceManager.GetString("DeviceBrand", resourceCulture);
            }
        }
        
        public static string DeviceBrand1 {
            get {
                return ResourceManager.GetString("DeviceBrand1", resourceCulture);
            }
        }
        
        public static string DeviceCodeSNLocatedOnBackOrBottom {
            get {
                return ResourceManager.GetString("DeviceCodeSNLocatedOnBackOrBottom", resourceCulture);
            }
        }
        
        public static string deviceConnectionFailed {
            get {
                return ResourceManager.GetString("deviceConnectionFailed", resourceCulture);
            }
        }
        
        public static string DeviceInfo {
            get {
                return ResourceManager.GetString("DeviceInfo", resourceCulture);
            }
        }
        
        public static string DeviceModel {
            get {
                return ResourceManager.GetString("DeviceModel", resourceCulture);
            }
        }
        
        public static string DeviceModel1 {
            get {
                return ResourceManager.GetString("DeviceModel1", resourceCulture);
            }
        }
        
        public static string DeviceMuteTitle {
            get {
                return ResourceManager.GetString("DeviceMuteTitle", resourceCulture);
            }
        }
        
        public static string DeviceName {
            get {
                return ResourceManager.GetString("DeviceName", resourceCulture);
            }
        }
        
        public static string DeviceName1 {
            get {
                return ResourceManager.GetString("DeviceName1", resourceCulture);
            }
        }
        
        public static string DeviceNoSN {
            get {
                return ResourceManager.GetString("DeviceNoSN", resourceCulture);
            }
        }
        
        public static string devicePaymentDisabled {
            get {
                return ResourceManager.GetString("devicePaymentDisabled", resourceCulture);
            }
        }
        
        public static string devicePaymentEnabled {
            get {
                return ResourceManager.GetString("devicePaymentEnabled", resourceCulture);
            }
        }
        
        public static string DeviceSN {
            get {
                return ResourceManager.GetString("DeviceSN", resourceCulture);
            }
        }
        
        public static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        public static string DisablePrinting {
            get {
                return ResourceManager.GetString("DisablePrinting", resourceCulture);
            }
        }
        
        public static string Disc_Price {
            get {
                return ResourceManager.GetString("Disc_Price", resourceCulture);
            }
        }
        
        public static string Discard {
            get {
                return ResourceManager.GetString("Discard", resourceCulture);
            }
        }
        
        public static string DiscardType {
            get {
                return ResourceManager.GetString("DiscardType", resourceCulture);
            }
        }
        
        public static string Discount_amount {
            get {
                return ResourceManager.GetString("Discount_amount", resourceCulture);
            }
        }
        
        public static string Discounted {
            get {
                return ResourceManager.GetString("Discounted", resourceCulture);
            }
        }
        
        public static string Discounted_Items {
            get {
                return ResourceManager.GetString("Discounted_Items", resourceCulture);
            }
        }
        
        public static string DiscountExceedsReceivable {
            get {
                return ResourceManager.GetString("DiscountExceedsReceivable", resourceCulture);
            }
        }
        
        public static string discountNotSupported {
            get {
                return ResourceManager.GetString("discountNotSupported", resourceCulture);
            }
        }
        
        public static string DontRemind {
            get {
                return ResourceManager.GetString("DontRemind", resourceCulture);
            }
        }
        
        public static string Down {
            get {
                return ResourceManager.GetString("Down", resourceCulture);
            }
        }
        
        public static string DownloadFail {
            get {
                return ResourceManager.GetString("DownloadFail", resourceCulture);
            }
        }
        
        public static string Downloading {
            get {
                return ResourceManager.GetString("Downloading", resourceCulture);
            }
        }
        
        public static string DownloadSuccess {
            get {
                return ResourceManager.GetString("DownloadSuccess", resourceCulture);
            }
        }
        
        public static string Driver {
            get {
                return ResourceManager.GetString("Driver", resourceCulture);
            }
        }
        
        public static string DueAmount {
            get {
                return ResourceManager.GetString("DueAmount", resourceCulture);
            }
        }
        
        public static string EarlyWarning {
            get {
                return ResourceManager.GetString("EarlyWarning", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EditFormat {
            get {
                return ResourceManager.GetString("EditFormat", resourceCulture);
            }
        }
        
        public static string EditLabelTemplateViewModel_msg1 {
            get {
                return ResourceManager.GetString("EditLabelTemplateViewModel_msg1", resourceCulture);
            }
        }
        
        public static string EditLabelTemplateViewModel_msg2 {
            get {
                return ResourceManager.GetString("EditLabelTemplateViewModel_msg2", resourceCulture);
            }
        }
        
        public static string EditLabelTemplateViewModel_msg3 {
            get {
                return ResourceManager.GetString("EditLabelTemplateViewModel_msg3", resourceCulture);
            }
        }
        
        public static string EditLabelTemplateViewModel_msg4 {
            get {
                return ResourceManager.GetString("EditLabelTemplateViewModel_msg4", resourceCulture);
            }
        }
        
        public static string EditName {
            get {
                return ResourceManager.GetString("EditName", resourceCulture);
            }
        }
        
        public static string EditProduct {
            get {
                return ResourceManager.GetString("EditProduct", resourceCulture);
            }
        }
        
        public static string EditTemplateViewModel_msg1 {
            get {
                return ResourceManager.GetString("EditTemplateViewModel_msg1", resourceCulture);
            }
        }
        
        public static string EditTemplateViewModel_msg2 {
            get {
                return ResourceManager.GetString("EditTemplateViewModel_msg2", resourceCulture);
            }
        }
        
        public static string EditTemplateViewModel_msg3 {
            get {
                return ResourceManager.GetString("EditTemplateViewModel_msg3", resourceCulture);
            }
        }
        
        public static string EditTemplateViewModel_msg4 {
            get {
                return ResourceManager.GetString("EditTemplateViewModel_msg4", resourceCulture);
            }
        }
        
        public static string EditTemplateViewModel_msg5 {
            get {
                return ResourceManager.GetString("EditTemplateViewModel_msg5", resourceCulture);
            }
        }
        
        public static string ElecBalanceTip1 {
            get {
                return ResourceManager.GetString("ElecBalanceTip1", resourceCulture);
            }
        }
        
        public static string ElecBalanceTip2 {
            get {
                return ResourceManager.GetString("ElecBalanceTip2", resourceCulture);
            }
        }
        
        public static string ElecPriceTagTip1 {
            get {
                return ResourceManager.GetString("ElecPriceTagTip1", resourceCulture);
            }
        }
        
        public static string ElecPriceTagTip15 {
            get {
                return ResourceManager.GetString("ElecPriceTagTip15", resourceCulture);
            }
        }
        
        public static string ElecPriceTagTip16 {
            get {
                return ResourceManager.GetString("ElecPriceTagTip16", resourceCulture);
            }
        }
        
        public static string ElecPriceTagTip2 {
            get {
                return ResourceManager.GetString("ElecPriceTagTip2", resourceCulture);
            }
        }
        
        public static string ElecPriceTagTip3 {
            get {
                return ResourceManager.GetString("ElecPriceTagTip3", resourceCulture);
            }
        }
        
        public static string ElecPriceTagTip4 {
            get {
                return ResourceManager.GetString("ElecPriceTagTip4", resourceCulture);
            }
        }
        
        public static string ElecPriceTagTip5 {
            get {
                return ResourceManager.GetString("ElecPriceTagTip5", resourceCulture);
            }
        }
        
        public static string ElecPriceTagTip6 {
            get {
                return ResourceManager.GetString("ElecPriceTagTip6", resourceCulture);
            }
        }
        
        public static string ElectronBalance1 {
            get {
                return ResourceManager.GetString("ElectronBalance1", resourceCulture);
            }
        }
        
        public static string ElectronBalance2 {
            get {
                return ResourceManager.GetString("ElectronBalance2", resourceCulture);
            }
        }
        
        public static string en {
            get {
                return ResourceManager.GetString("en", resourceCulture);
            }
        }
        
        public static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }
        
        public static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }
        
        public static string EnablePrinting {
            get {
                return ResourceManager.GetString("EnablePrinting", resourceCulture);
            }
        }
        
        public static string ensureDeviceOnWithRS232 {
            get {
                return ResourceManager.GetString("ensureDeviceOnWithRS232", resourceCulture);
            }
        }
        
        public static string Enter {
            get {
                return ResourceManager.GetString("Enter", resourceCulture);
            }
        }
        
        public static string Enter_IP_Watermark {
            get {
                return ResourceManager.GetString("Enter_IP_Watermark", resourceCulture);
            }
        }
        
        public static string Enter_Offline_Mode {
            get {
                return ResourceManager.GetString("Enter_Offline_Mode", resourceCulture);
            }
        }
        
        public static string Enter_Password {
            get {
                return ResourceManager.GetString("Enter_Password", resourceCulture);
            }
        }
        
        public static string EnterOfflineCashMode {
            get {
                return ResourceManager.GetString("EnterOfflineCashMode", resourceCulture);
            }
        }
        
        public static string EraseMemorySentence1 {
            get {
                return ResourceManager.GetString("EraseMemorySentence1", resourceCulture);
            }
        }
        
        public static string EraseMemorySentence2 {
            get {
                return ResourceManager.GetString("EraseMemorySentence2", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorOrder1 {
            get {
                return ResourceManager.GetString("ErrorOrder1", resourceCulture);
            }
        }
        
        public static string ErrorOrder2 {
            get {
                return ResourceManager.GetString("ErrorOrder2", resourceCulture);
            }
        }
        
        public static string ErrorOrder3 {
            get {
                return ResourceManager.GetString("ErrorOrder3", resourceCulture);
            }
        }
        
        public static string ErrorOrder4 {
            get {
                return ResourceManager.GetString("ErrorOrder4", resourceCulture);
            }
        }
        
        public static string ErrorOrder5 {
            get {
                return ResourceManager.GetString("ErrorOrder5", resourceCulture);
            }
        }
        
        public static string ErrorOrder6 {
            get {
                return ResourceManager.GetString("ErrorOrder6", resourceCulture);
            }
        }
        
        public static string ErrorOrder7 {
            get {
                return ResourceManager.GetString("ErrorOrder7", resourceCulture);
            }
        }
        
        public static string ErrorOrderSentence1 {
            get {
                return ResourceManager.GetString("ErrorOrderSentence1", resourceCulture);
            }
        }
        
        public static string ErrorOrderToast1 {
            get {
                return ResourceManager.GetString("ErrorOrderToast1", resourceCulture);
            }
        }
        
        public static string EScale {
            get {
                return ResourceManager.GetString("EScale", resourceCulture);
            }
        }
        
        public static string ExcludedFrom {
            get {
                return ResourceManager.GetString("ExcludedFrom", resourceCulture);
            }
        }
        
        public static string ExclusiveMemberActivity {
            get {
                return ResourceManager.GetString("ExclusiveMemberActivity", resourceCulture);
            }
        }
        
        public static string ExclusiveMemberPrice {
            get {
                return ResourceManager.GetString("ExclusiveMemberPrice", resourceCulture);
            }
        }
        
        public static string ExclusivePrice {
            get {
                return ResourceManager.GetString("ExclusivePrice", resourceCulture);
            }
        }
        
        public static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        public static string ExitDialogTip {
            get {
                return ResourceManager.GetString("ExitDialogTip", resourceCulture);
            }
        }
        
        public static string ExitPromptUnsaved {
            get {
                return ResourceManager.GetString("ExitPromptUnsaved", resourceCulture);
            }
        }
        
        public static string Expand {
            get {
                return ResourceManager.GetString("Expand", resourceCulture);
            }
        }
        
        public static string ExpandMenu {
            get {
                return ResourceManager.GetString("ExpandMenu", resourceCulture);
            }
        }
        
        public static string ExpirceManagement1 {
            get {
                return ResourceManager.GetString("ExpirceManagement1", resourceCulture);
            }
        }
        
        public static string ExpireManageTip {
            get {
                return ResourceManager.GetString("ExpireManageTip", resourceCulture);
            }
        }
        
        public static string ExpireManageTip1 {
            get {
                return ResourceManager.GetString("ExpireManageTip1", resourceCulture);
            }
        }
        
        public static string FastAddProduct {
            get {
                return ResourceManager.GetString("FastAddProduct", resourceCulture);
            }
        }
        
        public static string FastAddProduct_Tip1 {
            get {
                return ResourceManager.GetString("FastAddProduct_Tip1", resourceCulture);
            }
        }
        
        public static string FastAddProduct_Tip2 {
            get {
                return ResourceManager.GetString("FastAddProduct_Tip2", resourceCulture);
            }
        }
        
        public static string FastAddProduct_Tip3 {
            get {
                return ResourceManager.GetString("FastAddProduct_Tip3", resourceCulture);
            }
        }
        
        public static string FastAddProduct_Tip4 {
            get {
                return ResourceManager.GetString("FastAddProduct_Tip4", resourceCulture);
            }
        }
        
        public static string FastAddProduct_Tip5 {
            get {
                return ResourceManager.GetString("FastAddProduct_Tip5", resourceCulture);
            }
        }
        
        public static string FastAddProduct_Tip6 {
            get {
                return ResourceManager.GetString("FastAddProduct_Tip6", resourceCulture);
            }
        }
        
        public static string FastAddTip1 {
            get {
                return ResourceManager.GetString("FastAddTip1", resourceCulture);
            }
        }
        
        public static string FastAddTip2 {
            get {
                return ResourceManager.GetString("FastAddTip2", resourceCulture);
            }
        }
        
        public static string FastAddTip3 {
            get {
                return ResourceManager.GetString("FastAddTip3", resourceCulture);
            }
        }
        
        public static string FastAddTip4 {
            get {
                return ResourceManager.GetString("FastAddTip4", resourceCulture);
            }
        }
        
        public static string FastAddTip5 {
            get {
                return ResourceManager.GetString("FastAddTip5", resourceCulture);
            }
        }
        
        public static string FastAddTip6 {
            get {
                return ResourceManager.GetString("FastAddTip6", resourceCulture);
            }
        }
        
        public static string FeedLines {
            get {
                return ResourceManager.GetString("FeedLines", resourceCulture);
            }
        }
        
        public static string FeedLinesDescription {
            get {
                return ResourceManager.GetString("FeedLinesDescription", resourceCulture);
            }
        }
        
        public static string FileDialogT1 {
            get {
                return ResourceManager.GetString("FileDialogT1", resourceCulture);
            }
        }
        
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        public static string FirstOrder {
            get {
                return ResourceManager.GetString("FirstOrder", resourceCulture);
            }
        }
        
        public static string fistLineImg {
            get {
                return ResourceManager.GetString("fistLineImg", resourceCulture);
            }
        }
        
        public static string Fix_Cable_And_Plug {
            get {
                return ResourceManager.GetString("Fix_Cable_And_Plug", resourceCulture);
            }
        }
        
        public static string Fix_Cancel_Check {
            get {
                return ResourceManager.GetString("Fix_Cancel_Check", resourceCulture);
            }
        }
        
        public static string Fix_Check_Net {
            get {
                return ResourceManager.GetString("Fix_Check_Net", resourceCulture);
            }
        }
        
        public static string Fix_Check_Net_First {
            get {
                return ResourceManager.GetString("Fix_Check_Net_First", resourceCulture);
            }
        }
        
        public static string Fix_Check_Net_First1 {
            get {
                return ResourceManager.GetString("Fix_Check_Net_First1", resourceCulture);
            }
        }
        
        public static string Fix_Confirm {
            get {
                return ResourceManager.GetString("Fix_Confirm", resourceCulture);
            }
        }
        
        public static string Fix_Connecting {
            get {
                return ResourceManager.GetString("Fix_Connecting", resourceCulture);
            }
        }
        
        public static string Fix_Detect_Repair {
            get {
                return ResourceManager.GetString("Fix_Detect_Repair", resourceCulture);
            }
        }
        
        public static string Fix_Detecting_Repairing {
            get {
                return ResourceManager.GetString("Fix_Detecting_Repairing", resourceCulture);
            }
        }
        
        public static string Fix_Done_Btn {
            get {
                return ResourceManager.GetString("Fix_Done_Btn", resourceCulture);
            }
        }
        
        public static string Fix_Done_Btn1 {
            get {
                return ResourceManager.GetString("Fix_Done_Btn1", resourceCulture);
            }
        }
        
        public static string Fix_Err_No_Printer {
            get {
                return ResourceManager.GetString("Fix_Err_No_Printer", resourceCulture);
            }
        }
        
        public static string Fix_Install_Guide {
            get {
                return ResourceManager.GetString("Fix_Install_Guide", resourceCulture);
            }
        }
        
        public static string Fix_Install_Restart {
            get {
                return ResourceManager.GetString("Fix_Install_Restart", resourceCulture);
            }
        }
        
        public static string Fix_LAN_Plug {
            get {
                return ResourceManager.GetString("Fix_LAN_Plug", resourceCulture);
            }
        }
        
        public static string Fix_Net_Error {
            get {
                return ResourceManager.GetString("Fix_Net_Error", resourceCulture);
            }
        }
        
        public static string Fix_Net_Error1 {
            get {
                return ResourceManager.GetString("Fix_Net_Error1", resourceCulture);
            }
        }
        
        public static string Fix_Net_Normal {
            get {
                return ResourceManager.GetString("Fix_Net_Normal", resourceCulture);
            }
        }
        
        public static string Fix_Net_Normal1 {
            get {
                return ResourceManager.GetString("Fix_Net_Normal1", resourceCulture);
            }
        }
        
        public static string Fix_Paper {
            get {
                return ResourceManager.GetString("Fix_Paper", resourceCulture);
            }
        }
        
        public static string Fix_Paper_Restart {
            get {
                return ResourceManager.GetString("Fix_Paper_Restart", resourceCulture);
            }
        }
        
        public static string Fix_POS_Router {
            get {
                return ResourceManager.GetString("Fix_POS_Router", resourceCulture);
            }
        }
        
        public static string Fix_POS_Router1 {
            get {
                return ResourceManager.GetString("Fix_POS_Router1", resourceCulture);
            }
        }
        
        public static string Fix_Prefix_Detect {
            get {
                return ResourceManager.GetString("Fix_Prefix_Detect", resourceCulture);
            }
        }
        
        public static string Fix_Prefix_Detect1 {
            get {
                return ResourceManager.GetString("Fix_Prefix_Detect1", resourceCulture);
            }
        }
        
        public static string Fix_Printer {
            get {
                return ResourceManager.GetString("Fix_Printer", resourceCulture);
            }
        }
        
        public static string Fix_Printer_Router {
            get {
                return ResourceManager.GetString("Fix_Printer_Router", resourceCulture);
            }
        }
        
        public static string Fix_Printer_Router1 {
            get {
                return ResourceManager.GetString("Fix_Printer_Router1", resourceCulture);
            }
        }
        
        public static string Fix_Printer_Success {
            get {
                return ResourceManager.GetString("Fix_Printer_Success", resourceCulture);
            }
        }
        
        public static string Fix_Printer1 {
            get {
                return ResourceManager.GetString("Fix_Printer1", resourceCulture);
            }
        }
        
        public static string Fix_Re_Plug {
            get {
                return ResourceManager.GetString("Fix_Re_Plug", resourceCulture);
            }
        }
        
        public static string Fix_Re_Plug_Connect {
            get {
                return ResourceManager.GetString("Fix_Re_Plug_Connect", resourceCulture);
            }
        }
        
        public static string Fix_Re_Plug_Connect1 {
            get {
                return ResourceManager.GetString("Fix_Re_Plug_Connect1", resourceCulture);
            }
        }
        
        public static string Fix_Re_Plug1 {
            get {
                return ResourceManager.GetString("Fix_Re_Plug1", resourceCulture);
            }
        }
        
        public static string Fix_ReCheck_Btn {
            get {
                return ResourceManager.GetString("Fix_ReCheck_Btn", resourceCulture);
            }
        }
        
        public static string Fix_ReCheck_Btn1 {
            get {
                return ResourceManager.GetString("Fix_ReCheck_Btn1", resourceCulture);
            }
        }
        
        public static string Fix_Success_Title {
            get {
                return ResourceManager.GetString("Fix_Success_Title", resourceCulture);
            }
        }
        
        public static string Fix_Suffix_Detect {
            get {
                return ResourceManager.GetString("Fix_Suffix_Detect", resourceCulture);
            }
        }
        
        public static string Fix_Suffix_Detect1 {
            get {
                return ResourceManager.GetString("Fix_Suffix_Detect1", resourceCulture);
            }
        }
        
        public static string Fix_Suffix_Failed {
            get {
                return ResourceManager.GetString("Fix_Suffix_Failed", resourceCulture);
            }
        }
        
        public static string Fix_Suffix_Failed1 {
            get {
                return ResourceManager.GetString("Fix_Suffix_Failed1", resourceCulture);
            }
        }
        
        public static string Fix_Then_Repair {
            get {
                return ResourceManager.GetString("Fix_Then_Repair", resourceCulture);
            }
        }
        
        public static string Fix_Then_Repair1 {
            get {
                return ResourceManager.GetString("Fix_Then_Repair1", resourceCulture);
            }
        }
        
        public static string Fix_Title {
            get {
                return ResourceManager.GetString("Fix_Title", resourceCulture);
            }
        }
        
        public static string Fix_Title1 {
            get {
                return ResourceManager.GetString("Fix_Title1", resourceCulture);
            }
        }
        
        public static string Fix_Unknown_Printer {
            get {
                return ResourceManager.GetString("Fix_Unknown_Printer", resourceCulture);
            }
        }
        
        public static string Fix_USB_Cable {
            get {
                return ResourceManager.GetString("Fix_USB_Cable", resourceCulture);
            }
        }
        
        public static string Fix_USB_Cable1 {
            get {
                return ResourceManager.GetString("Fix_USB_Cable1", resourceCulture);
            }
        }
        
        public static string Fix_Waiting_1 {
            get {
                return ResourceManager.GetString("Fix_Waiting_1", resourceCulture);
            }
        }
        
        public static string Fix_Waiting_2 {
            get {
                return ResourceManager.GetString("Fix_Waiting_2", resourceCulture);
            }
        }
        
        public static string Fix_Waiting_3 {
            get {
                return ResourceManager.GetString("Fix_Waiting_3", resourceCulture);
            }
        }
        
        public static string fkcspstiptext {
            get {
                return ResourceManager.GetString("fkcspstiptext", resourceCulture);
            }
        }
        
        public static string Fold {
            get {
                return ResourceManager.GetString("Fold", resourceCulture);
            }
        }
        
        public static string FollowSystem {
            get {
                return ResourceManager.GetString("FollowSystem", resourceCulture);
            }
        }
        
        public static string FontSize {
            get {
                return ResourceManager.GetString("FontSize", resourceCulture);
            }
        }
        
        public static string ForgetPassword_1 {
            get {
                return ResourceManager.GetString("ForgetPassword_1", resourceCulture);
            }
        }
        
        public static string ForgetPassword_3 {
            get {
                return ResourceManager.GetString("ForgetPassword_3", resourceCulture);
            }
        }
        
        public static string ForgetPassword_4 {
            get {
                return ResourceManager.GetString("ForgetPassword_4", resourceCulture);
            }
        }
        
        public static string Forgot_Password {
            get {
                return ResourceManager.GetString("Forgot_Password", resourceCulture);
            }
        }
        
        public static string Forward {
            get {
                return ResourceManager.GetString("Forward", resourceCulture);
            }
        }
        
        public static string FreshSearchTxt2 {
            get {
                return ResourceManager.GetString("FreshSearchTxt2", resourceCulture);
            }
        }
        
        public static string FullOrderDiscountInvalid {
            get {
                return ResourceManager.GetString("FullOrderDiscountInvalid", resourceCulture);
            }
        }
        
        public static string FullOrderDiscountNegative {
            get {
                return ResourceManager.GetString("FullOrderDiscountNegative", resourceCulture);
            }
        }
        
        public static string FullRefund {
            get {
                return ResourceManager.GetString("FullRefund", resourceCulture);
            }
        }
        
        public static string Func {
            get {
                return ResourceManager.GetString("Func", resourceCulture);
            }
        }
        
        public static string Func1 {
            get {
                return ResourceManager.GetString("Func1", resourceCulture);
            }
        }
        
        public static string FunctionShortcut1 {
            get {
                return ResourceManager.GetString("FunctionShortcut1", resourceCulture);
            }
        }
        
        public static string FunctionShortcut2 {
            get {
                return ResourceManager.GetString("FunctionShortcut2", resourceCulture);
            }
        }
        
        public static string FWMergePayTip1 {
            get {
                return ResourceManager.GetString("FWMergePayTip1", resourceCulture);
            }
        }
        
        public static string FWMergePayTip2 {
            get {
                return ResourceManager.GetString("FWMergePayTip2", resourceCulture);
            }
        }
        
        public static string FWMergePayTip3 {
            get {
                return ResourceManager.GetString("FWMergePayTip3", resourceCulture);
            }
        }
        
        public static string FWMergePayTip4 {
            get {
                return ResourceManager.GetString("FWMergePayTip4", resourceCulture);
            }
        }
        
        public static string FWMorePayTip1 {
            get {
                return ResourceManager.GetString("FWMorePayTip1", resourceCulture);
            }
        }
        
        public static string FWMorePayTip2 {
            get {
                return ResourceManager.GetString("FWMorePayTip2", resourceCulture);
            }
        }
        
        public static string FWMorePayTip3 {
            get {
                return ResourceManager.GetString("FWMorePayTip3", resourceCulture);
            }
        }
        
        public static string FWMorePayTip4 {
            get {
                return ResourceManager.GetString("FWMorePayTip4", resourceCulture);
            }
        }
        
        public static string General_Goods {
            get {
                return ResourceManager.GetString("General_Goods", resourceCulture);
            }
        }
        
        public static string Generate {
            get {
                return ResourceManager.GetString("Generate", resourceCulture);
            }
        }
        
        public static string Generated {
            get {
                return ResourceManager.GetString("Generated", resourceCulture);
            }
        }
        
        public static string Get_Verification_Code {
            get {
                return ResourceManager.GetString("Get_Verification_Code", resourceCulture);
            }
        }
        
        public static string Give {
            get {
                return ResourceManager.GetString("Give", resourceCulture);
            }
        }
        
        public static string Go_AITraining {
            get {
                return ResourceManager.GetString("Go_AITraining", resourceCulture);
            }
        }
        
        public static string Go_to_Select {
            get {
                return ResourceManager.GetString("Go_to_Select", resourceCulture);
            }
        }
        
        public static string Goods {
            get {
                return ResourceManager.GetString("Goods", resourceCulture);
            }
        }
        
        public static string Goods_at_FullPrice {
            get {
                return ResourceManager.GetString("Goods_at_FullPrice", resourceCulture);
            }
        }
        
        public static string GoodsTransfer {
            get {
                return ResourceManager.GetString("GoodsTransfer", resourceCulture);
            }
        }
        
        public static string Goto_Hand_Over {
            get {
                return ResourceManager.GetString("Goto_Hand_Over", resourceCulture);
            }
        }
        
        public static string GoToActivate {
            get {
                return ResourceManager.GetString("GoToActivate", resourceCulture);
            }
        }
        
        public static string GoToAdd {
            get {
                return ResourceManager.GetString("GoToAdd", resourceCulture);
            }
        }
        
        public static string GoToInstall {
            get {
                return ResourceManager.GetString("GoToInstall", resourceCulture);
            }
        }
        
        public static string GotoModify {
            get {
                return ResourceManager.GetString("GotoModify", resourceCulture);
            }
        }
        
        public static string GoToSettingsBtnText {
            get {
                return ResourceManager.GetString("GoToSettingsBtnText", resourceCulture);
            }
        }
        
        public static string GrossProfitMargin {
            get {
                return ResourceManager.GetString("GrossProfitMargin", resourceCulture);
            }
        }
        
        public static string GrossWeight {
            get {
                return ResourceManager.GetString("GrossWeight", resourceCulture);
            }
        }
        
        public static string GroupBuyAmt {
            get {
                return ResourceManager.GetString("GroupBuyAmt", resourceCulture);
            }
        }
        
        public static string GroupbuyCode {
            get {
                return ResourceManager.GetString("GroupbuyCode", resourceCulture);
            }
        }
        
        public static string GroupBuyReport {
            get {
                return ResourceManager.GetString("GroupBuyReport", resourceCulture);
            }
        }
        
        public static string GroupBuyVerification {
            get {
                return ResourceManager.GetString("GroupBuyVerification", resourceCulture);
            }
        }
        
        public static string GroupVoucher {
            get {
                return ResourceManager.GetString("GroupVoucher", resourceCulture);
            }
        }
        
        public static string Guide_Check_List {
            get {
                return ResourceManager.GetString("Guide_Check_List", resourceCulture);
            }
        }
        
        public static string Guide_Device_Printer {
            get {
                return ResourceManager.GetString("Guide_Device_Printer", resourceCulture);
            }
        }
        
        public static string Guide_Download_Tip {
            get {
                return ResourceManager.GetString("Guide_Download_Tip", resourceCulture);
            }
        }
        
        public static string Guide_Step_2 {
            get {
                return ResourceManager.GetString("Guide_Step_2", resourceCulture);
            }
        }
        
        public static string Guide_Test_Print_Tip {
            get {
                return ResourceManager.GetString("Guide_Test_Print_Tip", resourceCulture);
            }
        }
        
        public static string GuideByDiagram {
            get {
                return ResourceManager.GetString("GuideByDiagram", resourceCulture);
            }
        }
        
        public static string HardSetTitle {
            get {
                return ResourceManager.GetString("HardSetTitle", resourceCulture);
            }
        }
        
        public static string HardSetTitle1 {
            get {
                return ResourceManager.GetString("HardSetTitle1", resourceCulture);
            }
        }
        
        public static string HardSetTitle2 {
            get {
                return ResourceManager.GetString("HardSetTitle2", resourceCulture);
            }
        }
        
        public static string HardSetTitle3 {
            get {
                return ResourceManager.GetString("HardSetTitle3", resourceCulture);
            }
        }
        
        public static string HardSetTitle4 {
            get {
                return ResourceManager.GetString("HardSetTitle4", resourceCulture);
            }
        }
        
        public static string HardSetTitle5 {
            get {
                return ResourceManager.GetString("HardSetTitle5", resourceCulture);
            }
        }
        
        public static string HardSetTitle6 {
            get {
                return ResourceManager.GetString("HardSetTitle6", resourceCulture);
            }
        }
        
        public static string HardSetTitle7 {
            get {
                return ResourceManager.GetString("HardSetTitle7", resourceCulture);
            }
        }
        
        public static string HardSetTitle8 {
            get {
                return ResourceManager.GetString("HardSetTitle8", resourceCulture);
            }
        }
        
        public static string HardSetTitle9 {
            get {
                return ResourceManager.GetString("HardSetTitle9", resourceCulture);
            }
        }
        
        public static string Hardware_ParallelPort {
            get {
                return ResourceManager.GetString("Hardware_ParallelPort", resourceCulture);
            }
        }
        
        public static string Hardware_WlanPort {
            get {
                return ResourceManager.GetString("Hardware_WlanPort", resourceCulture);
            }
        }
        
        public static string hardwareReadyWithPortBaud {
            get {
                return ResourceManager.GetString("hardwareReadyWithPortBaud", resourceCulture);
            }
        }
        
        public static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }
    }
}
