namespace OEM.Themes.Resources.Strings {
    using System;
    
    
    public partial class Strings {

        public static string Common_BuyLoading {
            get {
                return ResourceManager.GetString("Common_BuyLoading", resourceCulture);
            }
        }
        
        public static string Common_Cancel {
            get {
                return ResourceManager.GetString("Common_Cancel", resourceCulture);
            }
        }

        public static string Common_Cashier {
            get {
                return ResourceManager.GetString("Common_Cashier", resourceCulture);
            }
        }

        public static string Common_Clear {
            get {
                return ResourceManager.GetString("Common_Clear", resourceCulture);
            }
        }

        public static string Common_Close {
            get {
                return ResourceManager.GetString("Common_Close", resourceCulture);
            }
        }

        public static string Common_ComfirmExitAsk {
            get {
                return ResourceManager.GetString("Common_ComfirmExitAsk", resourceCulture);
            }
        }

        public static string Common_Confirm {
            get {
                return ResourceManager.GetString("Common_Confirm", resourceCulture);
            }
        }

        public static string Common_ConfirmDelete {
            get {
                return ResourceManager.GetString("Common_ConfirmDelete", resourceCulture);
            }
        }

        public static string Common_ConfirmDeleteAsk {
            get {
                return ResourceManager.GetString("Common_ConfirmDeleteAsk", resourceCulture);
            }
        }

        public static string Common_ConfirmDeleteFormat {
            get {
                return ResourceManager.GetString("Common_ConfirmDeleteFormat", resourceCulture);
            }
        }

        public static string Common_ContactNum {
            get {
                return ResourceManager.GetString("Common_ContactNum", resourceCulture);
            }
        }

        public static string Common_Delete {
            get {
                return ResourceManager.GetString("Common_Delete", resourceCulture);
            }
        }

        public static string Common_Female {
            get {
                return ResourceManager.GetString("Common_Female", resourceCulture);
            }
        }

        public static string Common_Gender {
            get {
                return ResourceManager.GetString("Common_Gender", resourceCulture);
            }
        }

        public static string Common_GotIt {
            get {
                return ResourceManager.GetString("Common_GotIt", resourceCulture);
            }
        }

        public static string Common_ItemNotExist {
            get {
                return ResourceManager.GetString("Common_ItemNotExist", resourceCulture);
            }
        }

        public static string Common_Loading {
            get {
                return ResourceManager.GetString("Common_Loading", resourceCulture);
            }
        }

        public static string Common_LoginLoading {
            get {
                return ResourceManager.GetString("Common_LoginLoading", resourceCulture);
            }
        }

        public static string Common_Male {
            get {
                return ResourceManager.GetString("Common_Male", resourceCulture);
            }
        }

        public static string Common_Member {
            get {
                return ResourceManager.GetString("Common_Member", resourceCulture);
            }
        }

        public static string Common_MemberInfo {
            get {
                return ResourceManager.GetString("Common_MemberInfo", resourceCulture);
            }
        }

        public static string Common_MemberRecharge {
            get {
                return ResourceManager.GetString("Common_MemberRecharge", resourceCulture);
            }
        }

        public static string Common_MemTabLoading {
            get {
                return ResourceManager.GetString("Common_MemTabLoading", resourceCulture);
            }
        }

        public static string Common_Name {
            get {
                return ResourceManager.GetString("Common_Name", resourceCulture);
            }
        }

        public static string Common_nonMember {
            get {
                return ResourceManager.GetString("Common_nonMember", resourceCulture);
            }
        }

        public static string Common_OfflineQRPay {
            get {
                return ResourceManager.GetString("Common_OfflineQRPay", resourceCulture);
            }
        }

        public static string Common_OperateTip {
            get {
                return ResourceManager.GetString("Common_OperateTip", resourceCulture);
            }
        }

        public static string Common_PayEmptyMsg {
            get {
                return ResourceManager.GetString("Common_PayEmptyMsg", resourceCulture);
            }
        }

        public static string Common_PleaseEnter {
            get {
                return ResourceManager.GetString("Common_PleaseEnter", resourceCulture);
            }
        }

        public static string Common_PleaseSelect {
            get {
                return ResourceManager.GetString("Common_PleaseSelect", resourceCulture);
            }
        }

        public static string Common_Printer {
            get {
                return ResourceManager.GetString("Common_Printer", resourceCulture);
            }
        }

        public static string Common_PrintLoading {
            get {
                return ResourceManager.GetString("Common_PrintLoading", resourceCulture);
            }
        }

        public static string Common_Save {
            get {
                return ResourceManager.GetString("Common_Save", resourceCulture);
            }
        }

        public static string Common_Search {
            get {
                return ResourceManager.GetString("Common_Search", resourceCulture);
            }
        }

        public static string Common_SearchHistory {
            get {
                return ResourceManager.GetString("Common_SearchHistory", resourceCulture);
            }
        }

        public static string Common_ShoppingCart_SearchTip {
            get {
                return ResourceManager.GetString("Common_ShoppingCart_SearchTip", resourceCulture);
            }
        }

        public static string Common_ShortProductName {
            get {
                return ResourceManager.GetString("Common_ShortProductName", resourceCulture);
            }
        }

        public static string Common_Sort {
            get {
                return ResourceManager.GetString("Common_Sort", resourceCulture);
            }
        }

        public static string Common_Supplier {
            get {
                return ResourceManager.GetString("Common_Supplier", resourceCulture);
            }
        }

        public static string Common_Tip {
            get {
                return ResourceManager.GetString("Common_Tip", resourceCulture);
            }
        }

        public static string Common_WechatNum {
            get {
                return ResourceManager.GetString("Common_WechatNum", resourceCulture);
            }
        }

        public static string Complete {
            get {
                return ResourceManager.GetString("Complete", resourceCulture);
            }
        }

        public static string ConditionAdd1 {
            get {
                return ResourceManager.GetString("ConditionAdd1", resourceCulture);
            }
        }

        public static string ConditionAdd2 {
            get {
                return ResourceManager.GetString("ConditionAdd2", resourceCulture);
            }
        }

        public static string ConditionAdd3 {
            get {
                return ResourceManager.GetString("ConditionAdd3", resourceCulture);
            }
        }

        public static string ConditionAdd4 {
            get {
                return ResourceManager.GetString("ConditionAdd4", resourceCulture);
            }
        }

        public static string ConditionAdd5 {
            get {
                return ResourceManager.GetString("ConditionAdd5", resourceCulture);
            }
        }

        public static string ConditionAdd6 {
            get {
                return ResourceManager.GetString("ConditionAdd6", resourceCulture);
            }
        }

        public static string ConditionAddFormat {
            get {
                return ResourceManager.GetString("ConditionAddFormat", resourceCulture);
            }
        }

        public static string ConfigView2 {
            get {
                return ResourceManager.GetString("ConfigView2", resourceCulture);
            }
        }

        public static string ConfigViewSentence1 {
            get {
                return ResourceManager.GetString("ConfigViewSentence1", resourceCulture);
            }
        }

        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }

        public static string Confirm_Clear {
            get {
                return ResourceManager.GetString("Confirm_Clear", resourceCulture);
            }
        }
        
        public static string Confirm_Clear1 {
            get {
                return ResourceManager.GetString("Confirm_Clear1", resourceCulture);
            }
        }

        public static string Confirm_Reset {
            get {
                return ResourceManager.GetString("Confirm_Reset", resourceCulture);
            }
        }

        public static string Confirm_Switch {
            get {
                return ResourceManager.GetString("Confirm_Switch", resourceCulture);
            }
        }

        public static string Confirm_to_Deduct {
            get {
                return ResourceManager.GetString("Confirm_to_Deduct", resourceCulture);
            }
        }

        public static string Confirm1 {
            get {
                return ResourceManager.GetString("Confirm1", resourceCulture);
            }
        }

        public static string Confirm2 {
            get {
                return ResourceManager.GetString("Confirm2", resourceCulture);
            }
        }

        public static string ConfirmBtn {
            get {
                return ResourceManager.GetString("ConfirmBtn", resourceCulture);
            }
        }

        public static string ConfirmCancellation {
            get {
                return ResourceManager.GetString("ConfirmCancellation", resourceCulture);
            }
        }

        public static string ConfirmExit {
            get {
                return ResourceManager.GetString("ConfirmExit", resourceCulture);
            }
        }

        public static string ConfirmInbound {
            get {
                return ResourceManager.GetString("ConfirmInbound", resourceCulture);
            }
        }

        public static string ConfirmListing {
            get {
                return ResourceManager.GetString("ConfirmListing", resourceCulture);
            }
        }

        public static string ConfirmModify {
            get {
                return ResourceManager.GetString("ConfirmModify", resourceCulture);
            }
        }

        public static string ConfirmObsoletion {
            get {
                return ResourceManager.GetString("ConfirmObsoletion", resourceCulture);
            }
        }

        public static string ConfirmOutbound {
            get {
                return ResourceManager.GetString("ConfirmOutbound", resourceCulture);
            }
        }

        public static string ConfirmRecharge {
            get {
                return ResourceManager.GetString("ConfirmRecharge", resourceCulture);
            }
        }

        public static string ConfirmSaving {
            get {
                return ResourceManager.GetString("ConfirmSaving", resourceCulture);
            }
        }

        public static string Connection_Method {
            get {
                return ResourceManager.GetString("Connection_Method", resourceCulture);
            }
        }

        public static string Connection_Status {
            get {
                return ResourceManager.GetString("Connection_Status", resourceCulture);
            }
        }

        public static string ConnectSuccess {
            get {
                return ResourceManager.GetString("ConnectSuccess", resourceCulture);
            }
        }

        public static string Contact2 {
            get {
                return ResourceManager.GetString("Contact2", resourceCulture);
            }
        }

        public static string ContactManagerTip {
            get {
                return ResourceManager.GetString("ContactManagerTip", resourceCulture);
            }
        }

        public static string ContactUs {
            get {
                return ResourceManager.GetString("ContactUs", resourceCulture);
            }
        }

        public static string Controls_DataPicker_SelectEndDate {
            get {
                return ResourceManager.GetString("Controls_DataPicker_SelectEndDate", resourceCulture);
            }
        }

        public static string Controls_DataPicker_SelectStartDate {
            get {
                return ResourceManager.GetString("Controls_DataPicker_SelectStartDate", resourceCulture);
            }
        }

        public static string Convertby_ProductUnit {
            get {
                return ResourceManager.GetString("Convertby_ProductUnit", resourceCulture);
            }
        }

        public static string Copies {
            get {
                return ResourceManager.GetString("Copies", resourceCulture);
            }
        }

        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }

        public static string Counting {
            get {
                return ResourceManager.GetString("Counting", resourceCulture);
            }
        }

        public static string Coupon_AmountFormat {
            get {
                return ResourceManager.GetString("Coupon_AmountFormat", resourceCulture);
            }
        }

        public static string CouponNotExist {
            get {
                return ResourceManager.GetString("CouponNotExist", resourceCulture);
            }
        }

        public static string CouponPackTip1 {
            get {
                return ResourceManager.GetString("CouponPackTip1", resourceCulture);
            }
        }

        public static string CouponPackTip2 {
            get {
                return ResourceManager.GetString("CouponPackTip2", resourceCulture);
            }
        }

        public static string CouponPackTip3 {
            get {
                return ResourceManager.GetString("CouponPackTip3", resourceCulture);
            }
        }

        public static string CouponPackTip4 {
            get {
                return ResourceManager.GetString("CouponPackTip4", resourceCulture);
            }
        }

        public static string CouponPackTip5 {
            get {
                return ResourceManager.GetString("CouponPackTip5", resourceCulture);
            }
        }

        public static string CouponPackTip6 {
            get {
                return ResourceManager.GetString("CouponPackTip6", resourceCulture);
            }
        }

        public static string CouponsMain1 {
            get {
                return ResourceManager.GetString("CouponsMain1", resourceCulture);
            }
        }

        public static string CouponsMain2 {
            get {
                return ResourceManager.GetString("CouponsMain2", resourceCulture);
            }
        }

        public static string CouponsMain3 {
            get {
                return ResourceManager.GetString("CouponsMain3", resourceCulture);
            }
        }

        public static string CouponsNumFormat {
            get {
                return ResourceManager.GetString("CouponsNumFormat", resourceCulture);
            }
        }

        public static string CouponVerify1 {
            get {
                return ResourceManager.GetString("CouponVerify1", resourceCulture);
            }
        }

        public static string Currency_unit {
            get {
                return ResourceManager.GetString("Currency_unit", resourceCulture);
            }
        }

        public static string CurrencyYuan {
            get {
                return ResourceManager.GetString("CurrencyYuan", resourceCulture);
            }
        }

        public static string CurrentInventory {
            get {
                return ResourceManager.GetString("CurrentInventory", resourceCulture);
            }
        }

        public static string CurrentPrice {
            get {
                return ResourceManager.GetString("CurrentPrice", resourceCulture);
            }
        }

        public static string CurrentPricegoods {
            get {
                return ResourceManager.GetString("CurrentPricegoods", resourceCulture);
            }
        }

        public static string CurrentShiftStartTime {
            get {
                return ResourceManager.GetString("CurrentShiftStartTime", resourceCulture);
            }
        }

        public static string Custom {
            get {
                return ResourceManager.GetString("Custom", resourceCulture);
            }
        }

        public static string Customer_Return {
            get {
                return ResourceManager.GetString("Customer_Return", resourceCulture);
            }
        }

        public static string CustomerDisplay {
            get {
                return ResourceManager.GetString("CustomerDisplay", resourceCulture);
            }
        }

        public static string Customize {
            get {
                return ResourceManager.GetString("Customize", resourceCulture);
            }
        }

        public static string CustomLabel {
            get {
                return ResourceManager.GetString("CustomLabel", resourceCulture);
            }
        }

        public static string CutPictureControl_Sentence1 {
            get {
                return ResourceManager.GetString("CutPictureControl_Sentence1", resourceCulture);
            }
        }

        public static string CutPictureControl_Sentence2 {
            get {
                return ResourceManager.GetString("CutPictureControl_Sentence2", resourceCulture);
            }
        }

        public static string Data_Synchronization {
            get {
                return ResourceManager.GetString("Data_Synchronization", resourceCulture);
            }
        }

        public static string DataBit {
            get {
                return ResourceManager.GetString("DataBit", resourceCulture);
            }
        }

        public static string DataDownLoading {
            get {
                return ResourceManager.GetString("DataDownLoading", resourceCulture);
            }
        }

        public static string DataError {
            get {
                return ResourceManager.GetString("DataError", resourceCulture);
            }
        }

        public static string DataLoading {
            get {
                return ResourceManager.GetString("DataLoading", resourceCulture);
            }
        }

        public static string DateDay {
            get {
                return ResourceManager.GetString("DateDay", resourceCulture);
            }
        }

        public static string DateFormatYMD {
            get {
                return ResourceManager.GetString("DateFormatYMD", resourceCulture);
            }
        }

        public static string DateHour {
            get {
                return ResourceManager.GetString("DateHour", resourceCulture);
            }
        }

        public static string DateMinute {
            get {
                return ResourceManager.GetString("DateMinute", resourceCulture);
            }
        }

        public static string DateMonth {
            get {
                return ResourceManager.GetString("DateMonth", resourceCulture);
            }
        }

        public static string DateTimeFormatYMDHM {
            get {
                return ResourceManager.GetString("DateTimeFormatYMDHM", resourceCulture);
            }
        }

        public static string DateYear {
            get {
                return ResourceManager.GetString("DateYear", resourceCulture);
            }
        }

        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }

        public static string Day_Plural {
            get {
                return ResourceManager.GetString("Day_Plural", resourceCulture);
            }
        }

        public static string Deactivate {
            get {
                return ResourceManager.GetString("Deactivate", resourceCulture);
            }
        }

        public static string DeleteCheckProduct1 {
            get {
                return ResourceManager.GetString("DeleteCheckProduct1", resourceCulture);
            }
        }

        public static string DeleteLabelFormat {
            get {
                return ResourceManager.GetString("DeleteLabelFormat", resourceCulture);
            }
        }

        public static string DeleteLoading {
            get {
                return ResourceManager.GetString("DeleteLoading", resourceCulture);
            }
        }

        public static string DeleteLoading1 {
            get {
                return ResourceManager.GetString("DeleteLoading1", resourceCulture);
            }
        }

        public static string DeleteProductFormat {
            get {
                return ResourceManager.GetString("DeleteProductFormat", resourceCulture);
            }
        }

        public static string DeleteSuccess {
            get {
                return ResourceManager.GetString("DeleteSuccess", resourceCulture);
            }
        }

        public static string DeleteTip3 {
            get {
                return ResourceManager.GetString("DeleteTip3", resourceCulture);
            }
        }

        public static string DeleteTipFormat2 {
            get {
                return ResourceManager.GetString("DeleteTipFormat2", resourceCulture);
            }
        }

        public static string DeployProducts {
            get {
                return ResourceManager.GetString("DeployProducts", resourceCulture);
            }
        }

        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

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

        public static string Detect_newVersion {
            get {
                return ResourceManager.GetString("Detect_newVersion", resourceCulture);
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

        public static string Discard {
            get {
                return ResourceManager.GetString("Discard", resourceCulture);
            }
        }

        public static string Discount_amount {
            get {
                return ResourceManager.GetString("Discount_amount", resourceCulture);
            }
        }

        public static string Discounted_Items {
            get {
                return ResourceManager.GetString("Discounted_Items", resourceCulture);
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

        public static string EditProduct {
            get {
                return ResourceManager.GetString("EditProduct", resourceCulture);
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

        public static string Enter {
            get {
                return ResourceManager.GetString("Enter", resourceCulture);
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
    }
}
