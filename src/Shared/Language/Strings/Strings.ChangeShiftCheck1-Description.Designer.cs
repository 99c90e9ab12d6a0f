namespace Shared.Language.Strings {
    public partial class Strings {
        
        public static string ChangeShiftCheck1 {
            get {
                return ResourceManager.GetString("ChangeShiftCheck1", resourceCulture);
            }
        }
        
        public static string ChangeShiftCheck2 {
            get {
                return ResourceManager.GetString("ChangeShiftCheck2", resourceCulture);
            }
        }
        
        public static string ChangeShiftCheck3 {
            get {
                return ResourceManager.GetString("ChangeShiftCheck3", resourceCulture);
            }
        }
        
        public static string ChangeShiftCheck4 {
            get {
                return ResourceManager.GetString("ChangeShiftCheck4", resourceCulture);
            }
        }
        
        public static string ChangeShiftDate {
            get {
                return ResourceManager.GetString("ChangeShiftDate", resourceCulture);
            }
        }
        
        public static string ChangeShiftTip1 {
            get {
                return ResourceManager.GetString("ChangeShiftTip1", resourceCulture);
            }
        }
        
        public static string ChangeShiftTip2 {
            get {
                return ResourceManager.GetString("ChangeShiftTip2", resourceCulture);
            }
        }
        
        public static string ChangeShiftTip3 {
            get {
                return ResourceManager.GetString("ChangeShiftTip3", resourceCulture);
            }
        }
        
        public static string ChangeShiftTip4 {
            get {
                return ResourceManager.GetString("ChangeShiftTip4", resourceCulture);
            }
        }
        
        public static string ChangeShiftToast1 {
            get {
                return ResourceManager.GetString("ChangeShiftToast1", resourceCulture);
            }
        }
        
        public static string ChangeSucess {
            get {
                return ResourceManager.GetString("ChangeSucess", resourceCulture);
            }
        }
        
        public static string Check_Connection_Status {
            get {
                return ResourceManager.GetString("Check_Connection_Status", resourceCulture);
            }
        }
        
        public static string checkCableConnected {
            get {
                return ResourceManager.GetString("checkCableConnected", resourceCulture);
            }
        }
        
        public static string checkComPortBaudMatched {
            get {
                return ResourceManager.GetString("checkComPortBaudMatched", resourceCulture);
            }
        }
        
        public static string CheckConnection {
            get {
                return ResourceManager.GetString("CheckConnection", resourceCulture);
            }
        }
        
        public static string checkDeviceOnAndAtAmountScreen {
            get {
                return ResourceManager.GetString("checkDeviceOnAndAtAmountScreen", resourceCulture);
            }
        }
        
        public static string CheckLoading {
            get {
                return ResourceManager.GetString("CheckLoading", resourceCulture);
            }
        }
        
        public static string Checkout_Time {
            get {
                return ResourceManager.GetString("Checkout_Time", resourceCulture);
            }
        }
        
        public static string CheckoutMethodLimitReached {
            get {
                return ResourceManager.GetString("CheckoutMethodLimitReached", resourceCulture);
            }
        }
        
        public static string CheckPrinter_Filter_Network {
            get {
                return ResourceManager.GetString("CheckPrinter_Filter_Network", resourceCulture);
            }
        }
        
        public static string CheckPrinter_Header_Model {
            get {
                return ResourceManager.GetString("CheckPrinter_Header_Model", resourceCulture);
            }
        }
        
        public static string CheckPrinter_Header_PaperWidth {
            get {
                return ResourceManager.GetString("CheckPrinter_Header_PaperWidth", resourceCulture);
            }
        }
        
        public static string CheckPrinter_Header_Type {
            get {
                return ResourceManager.GetString("CheckPrinter_Header_Type", resourceCulture);
            }
        }
        
        public static string CheckPrinter_Search_Placeholder {
            get {
                return ResourceManager.GetString("CheckPrinter_Search_Placeholder", resourceCulture);
            }
        }
        
        public static string CheckPrinterAdaptModels {
            get {
                return ResourceManager.GetString("CheckPrinterAdaptModels", resourceCulture);
            }
        }
        
        public static string CheckQuantity {
            get {
                return ResourceManager.GetString("CheckQuantity", resourceCulture);
            }
        }
        
        public static string CheckStatusToOrder {
            get {
                return ResourceManager.GetString("CheckStatusToOrder", resourceCulture);
            }
        }
        
        public static string CheckTip2 {
            get {
                return ResourceManager.GetString("CheckTip2", resourceCulture);
            }
        }
        
        public static string CheckTip3 {
            get {
                return ResourceManager.GetString("CheckTip3", resourceCulture);
            }
        }
        
        public static string ChoiceSaleToast1 {
            get {
                return ResourceManager.GetString("ChoiceSaleToast1", resourceCulture);
            }
        }
        
        public static string ChoiceSaleToast2 {
            get {
                return ResourceManager.GetString("ChoiceSaleToast2", resourceCulture);
            }
        }
        
        public static string ChooseAddingMethod {
            get {
                return ResourceManager.GetString("ChooseAddingMethod", resourceCulture);
            }
        }
        
        public static string ChoosePaymentMethod {
            get {
                return ResourceManager.GetString("ChoosePaymentMethod", resourceCulture);
            }
        }
        
        public static string ClassicalSortToast {
            get {
                return ResourceManager.GetString("ClassicalSortToast", resourceCulture);
            }
        }
        
        public static string Classification_ranking {
            get {
                return ResourceManager.GetString("Classification_ranking", resourceCulture);
            }
        }
        
        public static string ClassificationTip1 {
            get {
                return ResourceManager.GetString("ClassificationTip1", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string Clear_All {
            get {
                return ResourceManager.GetString("Clear_All", resourceCulture);
            }
        }
        
        public static string Clear1 {
            get {
                return ResourceManager.GetString("Clear1", resourceCulture);
            }
        }
        
        public static string ClearImgSentence {
            get {
                return ResourceManager.GetString("ClearImgSentence", resourceCulture);
            }
        }
        
        public static string ClearOrderTip1 {
            get {
                return ResourceManager.GetString("ClearOrderTip1", resourceCulture);
            }
        }
        
        public static string ClearOrderTip2 {
            get {
                return ResourceManager.GetString("ClearOrderTip2", resourceCulture);
            }
        }
        
        public static string Click_to_refresh {
            get {
                return ResourceManager.GetString("Click_to_refresh", resourceCulture);
            }
        }
        
        public static string ClickCardSelectPrinter {
            get {
                return ResourceManager.GetString("ClickCardSelectPrinter", resourceCulture);
            }
        }
        
        public static string clickHereToTryConnect {
            get {
                return ResourceManager.GetString("clickHereToTryConnect", resourceCulture);
            }
        }
        
        public static string ClickRepair {
            get {
                return ResourceManager.GetString("ClickRepair", resourceCulture);
            }
        }
        
        public static string ClickText {
            get {
                return ResourceManager.GetString("ClickText", resourceCulture);
            }
        }
        
        public static string ClickToAI {
            get {
                return ResourceManager.GetString("ClickToAI", resourceCulture);
            }
        }
        
        public static string ClickToSelect {
            get {
                return ResourceManager.GetString("ClickToSelect", resourceCulture);
            }
        }
        
        public static string CloseForCurrentSession {
            get {
                return ResourceManager.GetString("CloseForCurrentSession", resourceCulture);
            }
        }
        
        public static string CloseSelectionReturnToCashierPage {
            get {
                return ResourceManager.GetString("CloseSelectionReturnToCashierPage", resourceCulture);
            }
        }
        
        public static string CloudConnectPrinter {
            get {
                return ResourceManager.GetString("CloudConnectPrinter", resourceCulture);
            }
        }
        
        public static string CloudPrinterAdaptModels {
            get {
                return ResourceManager.GetString("CloudPrinterAdaptModels", resourceCulture);
            }
        }
        
        public static string CloudProductTitle {
            get {
                return ResourceManager.GetString("CloudProductTitle", resourceCulture);
            }
        }
        
        public static string Code_Barcode {
            get {
                return ResourceManager.GetString("Code_Barcode", resourceCulture);
            }
        }
        
        public static string Code_ResendIn {
            get {
                return ResourceManager.GetString("Code_ResendIn", resourceCulture);
            }
        }
        
        public static string Collapse {
            get {
                return ResourceManager.GetString("Collapse", resourceCulture);
            }
        }
        
        public static string CollectingPayment {
            get {
                return ResourceManager.GetString("CollectingPayment", resourceCulture);
            }
        }
        
        public static string Collection_Offline_Sentence {
            get {
                return ResourceManager.GetString("Collection_Offline_Sentence", resourceCulture);
            }
        }
        
        public static string Collection_Toast_Sentence2 {
            get {
                return ResourceManager.GetString("Collection_Toast_Sentence2", resourceCulture);
            }
        }
        
        public static string Collection_Toast_Sentence3 {
            get {
                return ResourceManager.GetString("Collection_Toast_Sentence3", resourceCulture);
            }
        }
        
        public static string Collection_Top10Item {
            get {
                return ResourceManager.GetString("Collection_Top10Item", resourceCulture);
            }
        }
        
        public static string CollectionGreetTxt1 {
            get {
                return ResourceManager.GetString("CollectionGreetTxt1", resourceCulture);
            }
        }
        
        public static string CollectionGreetTxt2 {
            get {
                return ResourceManager.GetString("CollectionGreetTxt2", resourceCulture);
            }
        }
        
        public static string CollectionInfo_Sentence {
            get {
                return ResourceManager.GetString("CollectionInfo_Sentence", resourceCulture);
            }
        }
        
        public static string CollectionInfo_Toast_Sentence1 {
            get {
                return ResourceManager.GetString("CollectionInfo_Toast_Sentence1", resourceCulture);
            }
        }
        
        public static string CollectionsbyChannel {
            get {
                return ResourceManager.GetString("CollectionsbyChannel", resourceCulture);
            }
        }
        
        public static string CollectionSource {
            get {
                return ResourceManager.GetString("CollectionSource", resourceCulture);
            }
        }
        
        public static string Combined_Payment {
            get {
                return ResourceManager.GetString("Combined_Payment", resourceCulture);
            }
        }
        
        public static string ComfirmPayBtn {
            get {
                return ResourceManager.GetString("ComfirmPayBtn", resourceCulture);
            }
        }
        
        public static string CommandTip {
            get {
                return ResourceManager.GetString("CommandTip", resourceCulture);
            }
        }
        
        public static string Common {
            get {
                return ResourceManager.GetString("Common", resourceCulture);
            }
        }
        
        public static string Common_AdjustSort {
            get {
                return ResourceManager.GetString("Common_AdjustSort", resourceCulture);
            }
        }
        
        public static string Common_BaseInfo {
            get {
                return ResourceManager.GetString("Common_BaseInfo", resourceCulture);
            }
        }
        
        public static string Common_Birth {
            get {
                return ResourceManager.GetString("Common_Birth", resourceCulture);
            }
        }
        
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
        
        public static string Common_Click {
            get {
                return ResourceManager.GetString("Common_Click", resourceCulture);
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
        
        public static string Common_GotoPay {
            get {
                return ResourceManager.GetString("Common_GotoPay", resourceCulture);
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
        
        public static string Common_ResetSort {
            get {
                return ResourceManager.GetString("Common_ResetSort", resourceCulture);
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
        
        public static string Confirm_Deletion {
            get {
                return ResourceManager.GetString("Confirm_Deletion", resourceCulture);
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
        
        public static string ConfirmCancel {
            get {
                return ResourceManager.GetString("ConfirmCancel", resourceCulture);
            }
        }
        
        public static string ConfirmCancellation {
            get {
                return ResourceManager.GetString("ConfirmCancellation", resourceCulture);
            }
        }
        
        public static string ConfirmCheck {
            get {
                return ResourceManager.GetString("ConfirmCheck", resourceCulture);
            }
        }
        
        public static string ConfirmDeletePrinter {
            get {
                return ResourceManager.GetString("ConfirmDeletePrinter", resourceCulture);
            }
        }
        
        public static string ConfirmEnter {
            get {
                return ResourceManager.GetString("ConfirmEnter", resourceCulture);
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
        
        public static string ConfirmResetToDefault {
            get {
                return ResourceManager.GetString("ConfirmResetToDefault", resourceCulture);
            }
        }
        
        public static string ConfirmSaving {
            get {
                return ResourceManager.GetString("ConfirmSaving", resourceCulture);
            }
        }
        
        public static string ConfirmUncheck {
            get {
                return ResourceManager.GetString("ConfirmUncheck", resourceCulture);
            }
        }
        
        public static string connectingLine {
            get {
                return ResourceManager.GetString("connectingLine", resourceCulture);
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
        
        public static string ConnectPrinterToPos {
            get {
                return ResourceManager.GetString("ConnectPrinterToPos", resourceCulture);
            }
        }
        
        public static string ConnectSuccess {
            get {
                return ResourceManager.GetString("ConnectSuccess", resourceCulture);
            }
        }
        
        public static string ConnectViaPrinter {
            get {
                return ResourceManager.GetString("ConnectViaPrinter", resourceCulture);
            }
        }
        
        public static string ConnectViaScale {
            get {
                return ResourceManager.GetString("ConnectViaScale", resourceCulture);
            }
        }
        
        public static string consumptionAccount {
            get {
                return ResourceManager.GetString("consumptionAccount", resourceCulture);
            }
        }
        
        public static string Contact2 {
            get {
                return ResourceManager.GetString("Contact2", resourceCulture);
            }
        }
        
        public static string ContactAccountManagerIfNotRegistered {
            get {
                return ResourceManager.GetString("ContactAccountManagerIfNotRegistered", resourceCulture);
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
        
        public static string ContinueFill {
            get {
                return ResourceManager.GetString("ContinueFill", resourceCulture);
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
        
        public static string CostofSales {
            get {
                return ResourceManager.GetString("CostofSales", resourceCulture);
            }
        }
        
        public static string Count_1 {
            get {
                return ResourceManager.GetString("Count_1", resourceCulture);
            }
        }
        
        public static string Count_2 {
            get {
                return ResourceManager.GetString("Count_2", resourceCulture);
            }
        }
        
        public static string Count_3 {
            get {
                return ResourceManager.GetString("Count_3", resourceCulture);
            }
        }
        
        public static string Count_4 {
            get {
                return ResourceManager.GetString("Count_4", resourceCulture);
            }
        }
        
        public static string Count_5 {
            get {
                return ResourceManager.GetString("Count_5", resourceCulture);
            }
        }
        
        public static string CountCannotBeEmpty {
            get {
                return ResourceManager.GetString("CountCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string Counting {
            get {
                return ResourceManager.GetString("Counting", resourceCulture);
            }
        }
        
        public static string CountType {
            get {
                return ResourceManager.GetString("CountType", resourceCulture);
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
        
        public static string CustomerPayable {
            get {
                return ResourceManager.GetString("CustomerPayable", resourceCulture);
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
        
        public static string CustomTemplateName {
            get {
                return ResourceManager.GetString("CustomTemplateName", resourceCulture);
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
        
        public static string DamagedQty {
            get {
                return ResourceManager.GetString("DamagedQty", resourceCulture);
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
        
        public static string DateFormatYMD1 {
            get {
                return ResourceManager.GetString("DateFormatYMD1", resourceCulture);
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
        
        public static string ddbs_tiptext {
            get {
                return ResourceManager.GetString("ddbs_tiptext", resourceCulture);
            }
        }
        
        public static string ddyh_tiptext {
            get {
                return ResourceManager.GetString("ddyh_tiptext", resourceCulture);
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
        
        public static string DeletePrinter {
            get {
                return ResourceManager.GetString("DeletePrinter", resourceCulture);
            }
        }
        
        public static string DeletePrinterTaskWarning {
            get {
                return ResourceManager.GetString("DeletePrinterTaskWarning", resourceCulture);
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
    }
}
