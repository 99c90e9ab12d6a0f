namespace Shared.Language.Strings {
    public partial class Strings {

        public static string TheRedeemedPointsCannotExceedTheMemberPoints {
            get {
                return ResourceManager.GetString("TheRedeemedPointsCannotExceedTheMemberPoints", resourceCulture);
            }
        }
        
        public static string TheWritten_offAmountCannotExceedTheMemberBalance {
            get {
                return ResourceManager.GetString("TheWritten-offAmountCannotExceedTheMemberBalance", resourceCulture);
            }
        }
        
        public static string Third_PartyDelivery {
            get {
                return ResourceManager.GetString("Third-PartyDelivery", resourceCulture);
            }
        }
        
        public static string ThreeLines {
            get {
                return ResourceManager.GetString("ThreeLines", resourceCulture);
            }
        }
        
        public static string TicketHelpTip1 {
            get {
                return ResourceManager.GetString("TicketHelpTip1", resourceCulture);
            }
        }
        
        public static string TicketPrinterTip1 {
            get {
                return ResourceManager.GetString("TicketPrinterTip1", resourceCulture);
            }
        }
        
        public static string TicketPrinterTitle1 {
            get {
                return ResourceManager.GetString("TicketPrinterTitle1", resourceCulture);
            }
        }
        
        public static string TicketPrinterTitle2 {
            get {
                return ResourceManager.GetString("TicketPrinterTitle2", resourceCulture);
            }
        }
        
        public static string TicketTypeT1 {
            get {
                return ResourceManager.GetString("TicketTypeT1", resourceCulture);
            }
        }
        
        public static string TicketTypeT10 {
            get {
                return ResourceManager.GetString("TicketTypeT10", resourceCulture);
            }
        }
        
        public static string TicketTypeT11 {
            get {
                return ResourceManager.GetString("TicketTypeT11", resourceCulture);
            }
        }
        
        public static string TicketTypeT12 {
            get {
                return ResourceManager.GetString("TicketTypeT12", resourceCulture);
            }
        }
        
        public static string TicketTypeT2 {
            get {
                return ResourceManager.GetString("TicketTypeT2", resourceCulture);
            }
        }
        
        public static string TicketTypeT3 {
            get {
                return ResourceManager.GetString("TicketTypeT3", resourceCulture);
            }
        }
        
        public static string TicketTypeT4 {
            get {
                return ResourceManager.GetString("TicketTypeT4", resourceCulture);
            }
        }
        
        public static string TicketTypeT5 {
            get {
                return ResourceManager.GetString("TicketTypeT5", resourceCulture);
            }
        }
        
        public static string TicketTypeT6 {
            get {
                return ResourceManager.GetString("TicketTypeT6", resourceCulture);
            }
        }
        
        public static string TicketTypeT7 {
            get {
                return ResourceManager.GetString("TicketTypeT7", resourceCulture);
            }
        }
        
        public static string TicketTypeT8 {
            get {
                return ResourceManager.GetString("TicketTypeT8", resourceCulture);
            }
        }
        
        public static string TicketTypeT9 {
            get {
                return ResourceManager.GetString("TicketTypeT9", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string TimeElapsed {
            get {
                return ResourceManager.GetString("TimeElapsed", resourceCulture);
            }
        }
        
        public static string TimeLeft {
            get {
                return ResourceManager.GetString("TimeLeft", resourceCulture);
            }
        }
        
        public static string TimeoutError {
            get {
                return ResourceManager.GetString("TimeoutError", resourceCulture);
            }
        }
        
        public static string TimeTip {
            get {
                return ResourceManager.GetString("TimeTip", resourceCulture);
            }
        }
        
        public static string Tip1 {
            get {
                return ResourceManager.GetString("Tip1", resourceCulture);
            }
        }
        
        public static string TK_Qty {
            get {
                return ResourceManager.GetString("TK_Qty", resourceCulture);
            }
        }
        
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        public static string Today1 {
            get {
                return ResourceManager.GetString("Today1", resourceCulture);
            }
        }
        
        public static string Top_upMethod {
            get {
                return ResourceManager.GetString("Top-upMethod", resourceCulture);
            }
        }
        
        public static string Top_upPayment_ {
            get {
                return ResourceManager.GetString("Top-upPayment%", resourceCulture);
            }
        }
        
        public static string TopAlign {
            get {
                return ResourceManager.GetString("TopAlign", resourceCulture);
            }
        }
        
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        public static string Total_Quantity {
            get {
                return ResourceManager.GetString("Total_Quantity", resourceCulture);
            }
        }
        
        public static string TotalCount {
            get {
                return ResourceManager.GetString("TotalCount", resourceCulture);
            }
        }
        
        public static string TotalDiscountAllOffers {
            get {
                return ResourceManager.GetString("TotalDiscountAllOffers", resourceCulture);
            }
        }
        
        public static string TotalDiscountAmount {
            get {
                return ResourceManager.GetString("TotalDiscountAmount", resourceCulture);
            }
        }
        
        public static string TotalInventoryCost {
            get {
                return ResourceManager.GetString("TotalInventoryCost", resourceCulture);
            }
        }
        
        public static string TotalItemsFormat {
            get {
                return ResourceManager.GetString("TotalItemsFormat", resourceCulture);
            }
        }
        
        public static string TotalObsoleteAmount {
            get {
                return ResourceManager.GetString("TotalObsoleteAmount", resourceCulture);
            }
        }
        
        public static string Totalof {
            get {
                return ResourceManager.GetString("Totalof", resourceCulture);
            }
        }
        
        public static string TotalOutboundAmount {
            get {
                return ResourceManager.GetString("TotalOutboundAmount", resourceCulture);
            }
        }
        
        public static string TotalPageFormat {
            get {
                return ResourceManager.GetString("TotalPageFormat", resourceCulture);
            }
        }
        
        public static string TotalPendingReceipts {
            get {
                return ResourceManager.GetString("TotalPendingReceipts", resourceCulture);
            }
        }
        
        public static string TotalProductInventory {
            get {
                return ResourceManager.GetString("TotalProductInventory", resourceCulture);
            }
        }
        
        public static string TotalProductValue {
            get {
                return ResourceManager.GetString("TotalProductValue", resourceCulture);
            }
        }
        
        public static string TotalPurchasePrice {
            get {
                return ResourceManager.GetString("TotalPurchasePrice", resourceCulture);
            }
        }
        
        public static string TotalReceived {
            get {
                return ResourceManager.GetString("TotalReceived", resourceCulture);
            }
        }
        
        public static string Trade {
            get {
                return ResourceManager.GetString("Trade", resourceCulture);
            }
        }
        
        public static string TradeTime {
            get {
                return ResourceManager.GetString("TradeTime", resourceCulture);
            }
        }
        
        public static string TradeTime_Simp {
            get {
                return ResourceManager.GetString("TradeTime_Simp", resourceCulture);
            }
        }
        
        public static string Transaction {
            get {
                return ResourceManager.GetString("Transaction", resourceCulture);
            }
        }
        
        public static string TransactionStatus {
            get {
                return ResourceManager.GetString("TransactionStatus", resourceCulture);
            }
        }
        
        public static string TransactionTotal {
            get {
                return ResourceManager.GetString("TransactionTotal", resourceCulture);
            }
        }
        
        public static string TryReSearchOrManualAdd {
            get {
                return ResourceManager.GetString("TryReSearchOrManualAdd", resourceCulture);
            }
        }
        
        public static string Turnover {
            get {
                return ResourceManager.GetString("Turnover", resourceCulture);
            }
        }
        
        public static string TwoLines {
            get {
                return ResourceManager.GetString("TwoLines", resourceCulture);
            }
        }
        
        public static string TypeFormat {
            get {
                return ResourceManager.GetString("TypeFormat", resourceCulture);
            }
        }
        
        public static string TypeSelectTip1 {
            get {
                return ResourceManager.GetString("TypeSelectTip1", resourceCulture);
            }
        }
        
        public static string TypeSelectTip10 {
            get {
                return ResourceManager.GetString("TypeSelectTip10", resourceCulture);
            }
        }
        
        public static string TypeSelectTip2 {
            get {
                return ResourceManager.GetString("TypeSelectTip2", resourceCulture);
            }
        }
        
        public static string TypeSelectTip3 {
            get {
                return ResourceManager.GetString("TypeSelectTip3", resourceCulture);
            }
        }
        
        public static string TypeSelectTip4 {
            get {
                return ResourceManager.GetString("TypeSelectTip4", resourceCulture);
            }
        }
        
        public static string TypeSelectTip5 {
            get {
                return ResourceManager.GetString("TypeSelectTip5", resourceCulture);
            }
        }
        
        public static string TypeSelectTip6 {
            get {
                return ResourceManager.GetString("TypeSelectTip6", resourceCulture);
            }
        }
        
        public static string TypeSelectTip7 {
            get {
                return ResourceManager.GetString("TypeSelectTip7", resourceCulture);
            }
        }
        
        public static string TypeSelectTip8 {
            get {
                return ResourceManager.GetString("TypeSelectTip8", resourceCulture);
            }
        }
        
        public static string TypeSelectTip9 {
            get {
                return ResourceManager.GetString("TypeSelectTip9", resourceCulture);
            }
        }
        
        public static string UID为必填项 {
            get {
                return ResourceManager.GetString("UID为必填项", resourceCulture);
            }
        }
        
        public static string Unboxing1 {
            get {
                return ResourceManager.GetString("Unboxing1", resourceCulture);
            }
        }
        
        public static string Unboxing2 {
            get {
                return ResourceManager.GetString("Unboxing2", resourceCulture);
            }
        }
        
        public static string Unboxing3 {
            get {
                return ResourceManager.GetString("Unboxing3", resourceCulture);
            }
        }
        
        public static string Unboxing4 {
            get {
                return ResourceManager.GetString("Unboxing4", resourceCulture);
            }
        }
        
        public static string Unboxing5 {
            get {
                return ResourceManager.GetString("Unboxing5", resourceCulture);
            }
        }
        
        public static string UnboxingFormat1 {
            get {
                return ResourceManager.GetString("UnboxingFormat1", resourceCulture);
            }
        }
        
        public static string UnboxingFormat2 {
            get {
                return ResourceManager.GetString("UnboxingFormat2", resourceCulture);
            }
        }
        
        public static string UnboxingT1 {
            get {
                return ResourceManager.GetString("UnboxingT1", resourceCulture);
            }
        }
        
        public static string UnboxingT2 {
            get {
                return ResourceManager.GetString("UnboxingT2", resourceCulture);
            }
        }
        
        public static string UnboxingT3 {
            get {
                return ResourceManager.GetString("UnboxingT3", resourceCulture);
            }
        }
        
        public static string UnboxingT4 {
            get {
                return ResourceManager.GetString("UnboxingT4", resourceCulture);
            }
        }
        
        public static string UnboxingT5 {
            get {
                return ResourceManager.GetString("UnboxingT5", resourceCulture);
            }
        }
        
        public static string UnfinishedShiftTip1 {
            get {
                return ResourceManager.GetString("UnfinishedShiftTip1", resourceCulture);
            }
        }
        
        public static string UnfinishedShiftTip2 {
            get {
                return ResourceManager.GetString("UnfinishedShiftTip2", resourceCulture);
            }
        }
        
        public static string UnfinishedShiftTip3 {
            get {
                return ResourceManager.GetString("UnfinishedShiftTip3", resourceCulture);
            }
        }
        
        public static string UnionPayCloudPay {
            get {
                return ResourceManager.GetString("UnionPayCloudPay", resourceCulture);
            }
        }
        
        public static string Unique_DeviceCode {
            get {
                return ResourceManager.GetString("Unique_DeviceCode", resourceCulture);
            }
        }
        
        public static string UnitPrice {
            get {
                return ResourceManager.GetString("UnitPrice", resourceCulture);
            }
        }
        
        public static string UnitTai {
            get {
                return ResourceManager.GetString("UnitTai", resourceCulture);
            }
        }
        
        public static string UniversalCustDisplay {
            get {
                return ResourceManager.GetString("UniversalCustDisplay", resourceCulture);
            }
        }
        
        public static string unknown {
            get {
                return ResourceManager.GetString("unknown", resourceCulture);
            }
        }
        
        public static string UnknownPayment {
            get {
                return ResourceManager.GetString("UnknownPayment", resourceCulture);
            }
        }
        
        public static string UnlistingSucceeded {
            get {
                return ResourceManager.GetString("UnlistingSucceeded", resourceCulture);
            }
        }
        
        public static string Unlock_all_services {
            get {
                return ResourceManager.GetString("Unlock_all_services", resourceCulture);
            }
        }
        
        public static string UnselectAll {
            get {
                return ResourceManager.GetString("UnselectAll", resourceCulture);
            }
        }
        
        public static string Up {
            get {
                return ResourceManager.GetString("Up", resourceCulture);
            }
        }
        
        public static string Update_Later {
            get {
                return ResourceManager.GetString("Update_Later", resourceCulture);
            }
        }
        
        public static string Update_Now {
            get {
                return ResourceManager.GetString("Update_Now", resourceCulture);
            }
        }
        
        public static string UpdateProPrice1 {
            get {
                return ResourceManager.GetString("UpdateProPrice1", resourceCulture);
            }
        }
        
        public static string USB_Connect {
            get {
                return ResourceManager.GetString("USB_Connect", resourceCulture);
            }
        }
        
        public static string USB_Desc {
            get {
                return ResourceManager.GetString("USB_Desc", resourceCulture);
            }
        }
        
        public static string USB_Port {
            get {
                return ResourceManager.GetString("USB_Port", resourceCulture);
            }
        }
        
        public static string USBConnectPrinter {
            get {
                return ResourceManager.GetString("USBConnectPrinter", resourceCulture);
            }
        }
        
        public static string UsbPrinterAdaptModels {
            get {
                return ResourceManager.GetString("UsbPrinterAdaptModels", resourceCulture);
            }
        }
        
        public static string UsbPrinterDataError {
            get {
                return ResourceManager.GetString("UsbPrinterDataError", resourceCulture);
            }
        }
        
        public static string usbScanImg {
            get {
                return ResourceManager.GetString("usbScanImg", resourceCulture);
            }
        }
        
        public static string USB打印机 {
            get {
                return ResourceManager.GetString("USB打印机", resourceCulture);
            }
        }
        
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        public static string User_Center {
            get {
                return ResourceManager.GetString("User_Center", resourceCulture);
            }
        }
        
        public static string UserDeactivatedUnableToRecharge {
            get {
                return ResourceManager.GetString("UserDeactivatedUnableToRecharge", resourceCulture);
            }
        }
        
        public static string UserExitOffline1 {
            get {
                return ResourceManager.GetString("UserExitOffline1", resourceCulture);
            }
        }
        
        public static string UserExitOffline2 {
            get {
                return ResourceManager.GetString("UserExitOffline2", resourceCulture);
            }
        }
        
        public static string UserExitOffline3 {
            get {
                return ResourceManager.GetString("UserExitOffline3", resourceCulture);
            }
        }
        
        public static string UserExitOffline4 {
            get {
                return ResourceManager.GetString("UserExitOffline4", resourceCulture);
            }
        }
        
        public static string UserExitOffline5 {
            get {
                return ResourceManager.GetString("UserExitOffline5", resourceCulture);
            }
        }

        public static string UserExitOffline7
        {
            get
            {
                return ResourceManager.GetString("UserExitOffline7", resourceCulture);
            }
        }
        
        public static string UseWechatAlipayTip {
            get {
                return ResourceManager.GetString("UseWechatAlipayTip", resourceCulture);
            }
        }
        
        public static string Verification_code_Sendto {
            get {
                return ResourceManager.GetString("Verification_code_Sendto", resourceCulture);
            }
        }
        
        public static string VerificationCodePrompt1 {
            get {
                return ResourceManager.GetString("VerificationCodePrompt1", resourceCulture);
            }
        }
        
        public static string VerificationStatus1 {
            get {
                return ResourceManager.GetString("VerificationStatus1", resourceCulture);
            }
        }
        
        public static string VerificationStatus2 {
            get {
                return ResourceManager.GetString("VerificationStatus2", resourceCulture);
            }
        }
        
        public static string VerificationStatus3 {
            get {
                return ResourceManager.GetString("VerificationStatus3", resourceCulture);
            }
        }
        
        public static string VerifiedWithCustomer {
            get {
                return ResourceManager.GetString("VerifiedWithCustomer", resourceCulture);
            }
        }
        
        public static string Verify_Account {
            get {
                return ResourceManager.GetString("Verify_Account", resourceCulture);
            }
        }
        
        public static string Verify_the_beneficiary_account {
            get {
                return ResourceManager.GetString("Verify_the_beneficiary_account", resourceCulture);
            }
        }
        
        public static string VerifyReceipt_Sentence1 {
            get {
                return ResourceManager.GetString("VerifyReceipt_Sentence1", resourceCulture);
            }
        }
        
        public static string VerifyReceipt_Sentence2 {
            get {
                return ResourceManager.GetString("VerifyReceipt_Sentence2", resourceCulture);
            }
        }
        
        public static string VerifyReceipt_Sentence3 {
            get {
                return ResourceManager.GetString("VerifyReceipt_Sentence3", resourceCulture);
            }
        }
        
        public static string VerifyReceipt_Sentence4 {
            get {
                return ResourceManager.GetString("VerifyReceipt_Sentence4", resourceCulture);
            }
        }
        
        public static string VerifyReceipt_Sentence5 {
            get {
                return ResourceManager.GetString("VerifyReceipt_Sentence5", resourceCulture);
            }
        }
        
        public static string VerifyReceipt1 {
            get {
                return ResourceManager.GetString("VerifyReceipt1", resourceCulture);
            }
        }
        
        public static string VerifyReceipt2 {
            get {
                return ResourceManager.GetString("VerifyReceipt2", resourceCulture);
            }
        }
        
        public static string VerifyReceipt3 {
            get {
                return ResourceManager.GetString("VerifyReceipt3", resourceCulture);
            }
        }
        
        public static string VerifyReceipt4 {
            get {
                return ResourceManager.GetString("VerifyReceipt4", resourceCulture);
            }
        }
        
        public static string VerifyReceipt5 {
            get {
                return ResourceManager.GetString("VerifyReceipt5", resourceCulture);
            }
        }
        
        public static string VerifyReceipt6 {
            get {
                return ResourceManager.GetString("VerifyReceipt6", resourceCulture);
            }
        }
        
        public static string VerifyReceiptPrompt1 {
            get {
                return ResourceManager.GetString("VerifyReceiptPrompt1", resourceCulture);
            }
        }
        
        public static string VerifyReceiptPrompt2 {
            get {
                return ResourceManager.GetString("VerifyReceiptPrompt2", resourceCulture);
            }
        }
        
        public static string VerifyReceiptPrompt3 {
            get {
                return ResourceManager.GetString("VerifyReceiptPrompt3", resourceCulture);
            }
        }
        
        public static string VerifyReceiptPrompt4 {
            get {
                return ResourceManager.GetString("VerifyReceiptPrompt4", resourceCulture);
            }
        }
        
        public static string VerifyReceiptToast1 {
            get {
                return ResourceManager.GetString("VerifyReceiptToast1", resourceCulture);
            }
        }
        
        public static string VerifyReceiptToast2 {
            get {
                return ResourceManager.GetString("VerifyReceiptToast2", resourceCulture);
            }
        }
        
        public static string VerifyReceiptToast3 {
            get {
                return ResourceManager.GetString("VerifyReceiptToast3", resourceCulture);
            }
        }
        
        public static string VersionFormat {
            get {
                return ResourceManager.GetString("VersionFormat", resourceCulture);
            }
        }
        
        public static string VersionNumber {
            get {
                return ResourceManager.GetString("VersionNumber", resourceCulture);
            }
        }
        
        public static string Vertical {
            get {
                return ResourceManager.GetString("Vertical", resourceCulture);
            }
        }
        
        public static string ViceScreenSet1 {
            get {
                return ResourceManager.GetString("ViceScreenSet1", resourceCulture);
            }
        }
        
        public static string ViceScreenSet2 {
            get {
                return ResourceManager.GetString("ViceScreenSet2", resourceCulture);
            }
        }
        
        public static string ViceScreenSet3 {
            get {
                return ResourceManager.GetString("ViceScreenSet3", resourceCulture);
            }
        }
        
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        public static string View_Now {
            get {
                return ResourceManager.GetString("View_Now", resourceCulture);
            }
        }
        
        public static string ViewAll {
            get {
                return ResourceManager.GetString("ViewAll", resourceCulture);
            }
        }
        
        public static string ViewCompatibleCloudPrinterModels {
            get {
                return ResourceManager.GetString("ViewCompatibleCloudPrinterModels", resourceCulture);
            }
        }
        
        public static string ViewOrder {
            get {
                return ResourceManager.GetString("ViewOrder", resourceCulture);
            }
        }
        
        public static string VipLogin {
            get {
                return ResourceManager.GetString("VipLogin", resourceCulture);
            }
        }
        
        public static string VipMessage {
            get {
                return ResourceManager.GetString("VipMessage", resourceCulture);
            }
        }
        
        public static string Volumn {
            get {
                return ResourceManager.GetString("Volumn", resourceCulture);
            }
        }
        
        public static string VoucherFullPay {
            get {
                return ResourceManager.GetString("VoucherFullPay", resourceCulture);
            }
        }
        
        public static string WaitTip {
            get {
                return ResourceManager.GetString("WaitTip", resourceCulture);
            }
        }
        
        public static string WapPay1 {
            get {
                return ResourceManager.GetString("WapPay1", resourceCulture);
            }
        }
        
        public static string WapPay2 {
            get {
                return ResourceManager.GetString("WapPay2", resourceCulture);
            }
        }
        
        public static string WapPay3 {
            get {
                return ResourceManager.GetString("WapPay3", resourceCulture);
            }
        }
        
        public static string WapPay4 {
            get {
                return ResourceManager.GetString("WapPay4", resourceCulture);
            }
        }
        
        public static string WapPay5 {
            get {
                return ResourceManager.GetString("WapPay5", resourceCulture);
            }
        }
        
        public static string WarehouseCancelTip1 {
            get {
                return ResourceManager.GetString("WarehouseCancelTip1", resourceCulture);
            }
        }
        
        public static string WarehouseCancelTip2 {
            get {
                return ResourceManager.GetString("WarehouseCancelTip2", resourceCulture);
            }
        }
        
        public static string WarehouseCancelTip3 {
            get {
                return ResourceManager.GetString("WarehouseCancelTip3", resourceCulture);
            }
        }
        
        public static string WarehouseCancelTip4 {
            get {
                return ResourceManager.GetString("WarehouseCancelTip4", resourceCulture);
            }
        }
        
        public static string WarehouseCancelTip5 {
            get {
                return ResourceManager.GetString("WarehouseCancelTip5", resourceCulture);
            }
        }
        
        public static string WarehouseCancelTip6 {
            get {
                return ResourceManager.GetString("WarehouseCancelTip6", resourceCulture);
            }
        }
        
        public static string WarehouseCancelTip7 {
            get {
                return ResourceManager.GetString("WarehouseCancelTip7", resourceCulture);
            }
        }
        
        public static string WarehouseCancelTip8 {
            get {
                return ResourceManager.GetString("WarehouseCancelTip8", resourceCulture);
            }
        }
        
        public static string WarehouseCancelTip9 {
            get {
                return ResourceManager.GetString("WarehouseCancelTip9", resourceCulture);
            }
        }
        
        public static string WarehouseInTip {
            get {
                return ResourceManager.GetString("WarehouseInTip", resourceCulture);
            }
        }
        
        public static string WarehouseInTip1 {
            get {
                return ResourceManager.GetString("WarehouseInTip1", resourceCulture);
            }
        }
        
        public static string WarehouseInTip2 {
            get {
                return ResourceManager.GetString("WarehouseInTip2", resourceCulture);
            }
        }
        
        public static string WarehouseInTip3 {
            get {
                return ResourceManager.GetString("WarehouseInTip3", resourceCulture);
            }
        }
        
        public static string WarehouseInTip4 {
            get {
                return ResourceManager.GetString("WarehouseInTip4", resourceCulture);
            }
        }
        
        public static string WarehouseInTip5 {
            get {
                return ResourceManager.GetString("WarehouseInTip5", resourceCulture);
            }
        }
        
        public static string WarehousingBatch {
            get {
                return ResourceManager.GetString("WarehousingBatch", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string WarningSetLoading {
            get {
                return ResourceManager.GetString("WarningSetLoading", resourceCulture);
            }
        }
        
        public static string WeakNetwork1 {
            get {
                return ResourceManager.GetString("WeakNetwork1", resourceCulture);
            }
        }
        
        public static string WeakNetwork2 {
            get {
                return ResourceManager.GetString("WeakNetwork2", resourceCulture);
            }
        }
        
        public static string WeChatVerification {
            get {
                return ResourceManager.GetString("WeChatVerification", resourceCulture);
            }
        }
        
        public static string WeChatVerification1 {
            get {
                return ResourceManager.GetString("WeChatVerification1", resourceCulture);
            }
        }
        
        public static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }
        
        public static string Weigh2thDesc {
            get {
                return ResourceManager.GetString("Weigh2thDesc", resourceCulture);
            }
        }
        
        public static string Weighing {
            get {
                return ResourceManager.GetString("Weighing", resourceCulture);
            }
        }
        
        public static string WeighingMode {
            get {
                return ResourceManager.GetString("WeighingMode", resourceCulture);
            }
        }
        
        public static string WeighingUnit {
            get {
                return ResourceManager.GetString("WeighingUnit", resourceCulture);
            }
        }
        
        public static string WeighScale {
            get {
                return ResourceManager.GetString("WeighScale", resourceCulture);
            }
        }
        
        public static string WeighScaleTip {
            get {
                return ResourceManager.GetString("WeighScaleTip", resourceCulture);
            }
        }
        
        public static string Weight {
            get {
                return ResourceManager.GetString("Weight", resourceCulture);
            }
        }
        
        public static string WeightCannotBeEmpty {
            get {
                return ResourceManager.GetString("WeightCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string WeightTaking {
            get {
                return ResourceManager.GetString("WeightTaking", resourceCulture);
            }
        }
        
        public static string Welcome_msg1 {
            get {
                return ResourceManager.GetString("Welcome_msg1", resourceCulture);
            }
        }
        
        public static string Welcome_msg2 {
            get {
                return ResourceManager.GetString("Welcome_msg2", resourceCulture);
            }
        }
        
        public static string Welcome_msg3 {
            get {
                return ResourceManager.GetString("Welcome_msg3", resourceCulture);
            }
        }
        
        public static string Welcome_msg4 {
            get {
                return ResourceManager.GetString("Welcome_msg4", resourceCulture);
            }
        }
        
        public static string WelcomeMember {
            get {
                return ResourceManager.GetString("WelcomeMember", resourceCulture);
            }
        }
        
        public static string WelcomeText {
            get {
                return ResourceManager.GetString("WelcomeText", resourceCulture);
            }
        }

        public static string WhatisOfflineCashMode
        {
            get
            {
                return ResourceManager.GetString("WhatisOfflineCashMode", resourceCulture);
            }
        }

        public static string WindowedMode
        {
            get
            {
                return ResourceManager.GetString("WindowedMode", resourceCulture);
            }
        }

        public static string WindowedModePrompt
        {
            get
            {
                return ResourceManager.GetString("WindowedModePrompt", resourceCulture);
            }
        }

        public static string WindowedModeRestartTip
        {
            get
            {
                return ResourceManager.GetString("WindowedModeRestartTip", resourceCulture);
            }
        }

        public static string xscbtiptext
        {
            get
            {
                return ResourceManager.GetString("xscbtiptext", resourceCulture);
            }
        }

        public static string YesCancelDialog1
        {
            get
            {
                return ResourceManager.GetString("YesCancelDialog1", resourceCulture);
            }
        }

        public static string Yesterday
        {
            get
            {
                return ResourceManager.GetString("Yesterday", resourceCulture);
            }
        }

        public static string Yesterday1
        {
            get
            {
                return ResourceManager.GetString("Yesterday1", resourceCulture);
            }
        }

        public static string yybb_tiptext
        {
            get
            {
                return ResourceManager.GetString("yybb_tiptext", resourceCulture);
            }
        }

        public static string Zero
        {
            get
            {
                return ResourceManager.GetString("Zero", resourceCulture);
            }
        }

        public static string ZeroLines
        {
            get
            {
                return ResourceManager.GetString("ZeroLines", resourceCulture);
            }
        }

        public static string ZeroStock
        {
            get
            {
                return ResourceManager.GetString("ZeroStock", resourceCulture);
            }
        }

        public static string zfyh_tiptext
        {
            get
            {
                return ResourceManager.GetString("zfyh_tiptext", resourceCulture);
            }
        }

        public static string zhbdj_tiptext
        {
            get
            {
                return ResourceManager.GetString("zhbdj_tiptext", resourceCulture);
            }
        }

        public static string zxzfje_tiptext
        {
            get
            {
                return ResourceManager.GetString("zxzfje_tiptext", resourceCulture);
            }
        }

        public static string zyyezfje_tiptext
        {
            get
            {
                return ResourceManager.GetString("zyyezfje_tiptext", resourceCulture);
            }
        }

        public static string ZZRW_Alipay
        {
            get
            {
                return ResourceManager.GetString("ZZRW_Alipay", resourceCulture);
            }
        }

        public static string ZZRW_WeChatPay
        {
            get
            {
                return ResourceManager.GetString("ZZRW_WeChatPay", resourceCulture);
            }
        }

        public static string 一口价 {
            get {
                return ResourceManager.GetString("一口价", resourceCulture);
            }
        }
        
        public static string 一键填入 {
            get {
                return ResourceManager.GetString("一键填入", resourceCulture);
            }
        }
        
        public static string 三方团购 {
            get {
                return ResourceManager.GetString("三方团购", resourceCulture);
            }
        }
        
        public static string 上传图片不能超过3M请处理后再上传 {
            get {
                return ResourceManager.GetString("上传图片不能超过3M请处理后再上传", resourceCulture);
            }
        }
        
        public static string 上传服务器成功存本地失败请手动同步数据 {
            get {
                return ResourceManager.GetString("上传服务器成功存本地失败请手动同步数据", resourceCulture);
            }
        }
        
        public static string 上传本地图片失败 {
            get {
                return ResourceManager.GetString("上传本地图片失败", resourceCulture);
            }
        }
        
        public static string 上午好 {
            get {
                return ResourceManager.GetString("上午好", resourceCulture);
            }
        }
        
        public static string 上市日期 {
            get {
                return ResourceManager.GetString("上市日期", resourceCulture);
            }
        }
        
        public static string 上架 {
            get {
                return ResourceManager.GetString("上架", resourceCulture);
            }
        }
        
        public static string 上移 {
            get {
                return ResourceManager.GetString("上移", resourceCulture);
            }
        }
        
        public static string 下午好 {
            get {
                return ResourceManager.GetString("下午好", resourceCulture);
            }
        }
        
        public static string 下架 {
            get {
                return ResourceManager.GetString("下架", resourceCulture);
            }
        }
        
        public static string 下移 {
            get {
                return ResourceManager.GetString("下移", resourceCulture);
            }
        }
        
        public static string 下载失败 {
            get {
                return ResourceManager.GetString("下载失败", resourceCulture);
            }
        }
        
        public static string 下载完成 {
            get {
                return ResourceManager.GetString("下载完成", resourceCulture);
            }
        }
        
        public static string 不切 {
            get {
                return ResourceManager.GetString("不切", resourceCulture);
            }
        }
        
        public static string 不可用原因 {
            get {
                return ResourceManager.GetString("不可用原因", resourceCulture);
            }
        }
        
        public static string 不可用日期 {
            get {
                return ResourceManager.GetString("不可用日期", resourceCulture);
            }
        }
        
        public static string 不可用活动 {
            get {
                return ResourceManager.GetString("不可用活动", resourceCulture);
            }
        }
        
        public static string 不可超过最多可付金额元 {
            get {
                return ResourceManager.GetString("不可超过最多可付金额元", resourceCulture);
            }
        }
        
        public static string 不存在商品 {
            get {
                return ResourceManager.GetString("不存在商品", resourceCulture);
            }
        }
        
        public static string 不支持去皮 {
            get {
                return ResourceManager.GetString("不支持去皮", resourceCulture);
            }
        }
    }
}
