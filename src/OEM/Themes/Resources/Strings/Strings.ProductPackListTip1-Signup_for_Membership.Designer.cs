namespace OEM.Themes.Resources.Strings {
    public partial class Strings {

        public static string ProductPackListTip1 {
            get {
                return ResourceManager.GetString("ProductPackListTip1", resourceCulture);
            }
        }

        public static string ProductPackMFormat {
            get {
                return ResourceManager.GetString("ProductPackMFormat", resourceCulture);
            }
        }

        public static string ProductPackMFormat1 {
            get {
                return ResourceManager.GetString("ProductPackMFormat1", resourceCulture);
            }
        }

        public static string ProductPackT1 {
            get {
                return ResourceManager.GetString("ProductPackT1", resourceCulture);
            }
        }

        public static string ProductPackT2 {
            get {
                return ResourceManager.GetString("ProductPackT2", resourceCulture);
            }
        }

        public static string ProductPackT3 {
            get {
                return ResourceManager.GetString("ProductPackT3", resourceCulture);
            }
        }

        public static string ProductQuantity {
            get {
                return ResourceManager.GetString("ProductQuantity", resourceCulture);
            }
        }

        public static string ProductSelectTip1 {
            get {
                return ResourceManager.GetString("ProductSelectTip1", resourceCulture);
            }
        }

        public static string ProductUnit {
            get {
                return ResourceManager.GetString("ProductUnit", resourceCulture);
            }
        }

        public static string ProductWeight {
            get {
                return ResourceManager.GetString("ProductWeight", resourceCulture);
            }
        }

        public static string ProductWinTip1 {
            get {
                return ResourceManager.GetString("ProductWinTip1", resourceCulture);
            }
        }

        public static string ProductWinTip2 {
            get {
                return ResourceManager.GetString("ProductWinTip2", resourceCulture);
            }
        }

        public static string Profit {
            get {
                return ResourceManager.GetString("Profit", resourceCulture);
            }
        }

        public static string Proportion_of_Sales_Amount {
            get {
                return ResourceManager.GetString("Proportion_of_Sales_Amount", resourceCulture);
            }
        }

        public static string PurchasePrice {
            get {
                return ResourceManager.GetString("PurchasePrice", resourceCulture);
            }
        }

        public static string PurchasePriceSubtotal {
            get {
                return ResourceManager.GetString("PurchasePriceSubtotal", resourceCulture);
            }
        }

        public static string PurchasePriceTip {
            get {
                return ResourceManager.GetString("PurchasePriceTip", resourceCulture);
            }
        }

        public static string PurchaseUnitPrice {
            get {
                return ResourceManager.GetString("PurchaseUnitPrice", resourceCulture);
            }
        }

        public static string QRCode_PaymentCollection {
            get {
                return ResourceManager.GetString("QRCode_PaymentCollection", resourceCulture);
            }
        }

        public static string Quantity {
            get {
                return ResourceManager.GetString("Quantity", resourceCulture);
            }
        }

        public static string Quantity_Weight {
            get {
                return ResourceManager.GetString("Quantity_Weight", resourceCulture);
            }
        }

        public static string QuantityEditFormat1 {
            get {
                return ResourceManager.GetString("QuantityEditFormat1", resourceCulture);
            }
        }

        public static string QuantityVariance {
            get {
                return ResourceManager.GetString("QuantityVariance", resourceCulture);
            }
        }

        public static string QueueNumTip {
            get {
                return ResourceManager.GetString("QueueNumTip", resourceCulture);
            }
        }

        public static string QuickCheck1 {
            get {
                return ResourceManager.GetString("QuickCheck1", resourceCulture);
            }
        }

        public static string QuickCheck2 {
            get {
                return ResourceManager.GetString("QuickCheck2", resourceCulture);
            }
        }

        public static string QuickCheck3 {
            get {
                return ResourceManager.GetString("QuickCheck3", resourceCulture);
            }
        }

        public static string QuickCheck4 {
            get {
                return ResourceManager.GetString("QuickCheck4", resourceCulture);
            }
        }

        public static string QuickMain1 {
            get {
                return ResourceManager.GetString("QuickMain1", resourceCulture);
            }
        }

        public static string QuickMainToast1 {
            get {
                return ResourceManager.GetString("QuickMainToast1", resourceCulture);
            }
        }

        public static string QuickMainToast2 {
            get {
                return ResourceManager.GetString("QuickMainToast2", resourceCulture);
            }
        }

        public static string Reacquire {
            get {
                return ResourceManager.GetString("Reacquire", resourceCulture);
            }
        }

        public static string Real_time {
            get {
                return ResourceManager.GetString("Real_time", resourceCulture);
            }
        }

        public static string Reason {
            get {
                return ResourceManager.GetString("Reason", resourceCulture);
            }
        }

        public static string Reason_for_Return {
            get {
                return ResourceManager.GetString("Reason_for_Return", resourceCulture);
            }
        }

        public static string ReceiptOrder {
            get {
                return ResourceManager.GetString("ReceiptOrder", resourceCulture);
            }
        }

        public static string ReceiptOrder_Simp {
            get {
                return ResourceManager.GetString("ReceiptOrder_Simp", resourceCulture);
            }
        }

        public static string ReceiptPrinting {
            get {
                return ResourceManager.GetString("ReceiptPrinting", resourceCulture);
            }
        }

        public static string Recharge {
            get {
                return ResourceManager.GetString("Recharge", resourceCulture);
            }
        }

        public static string Recharge_TextBlock_Text1 {
            get {
                return ResourceManager.GetString("Recharge_TextBlock_Text1", resourceCulture);
            }
        }

        public static string RechargeAmount {
            get {
                return ResourceManager.GetString("RechargeAmount", resourceCulture);
            }
        }

        public static string RechargeStatus {
            get {
                return ResourceManager.GetString("RechargeStatus", resourceCulture);
            }
        }

        public static string RechargeTime {
            get {
                return ResourceManager.GetString("RechargeTime", resourceCulture);
            }
        }

        public static string Recognition_Management {
            get {
                return ResourceManager.GetString("Recognition_Management", resourceCulture);
            }
        }

        public static string ReConnect {
            get {
                return ResourceManager.GetString("ReConnect", resourceCulture);
            }
        }

        public static string Records {
            get {
                return ResourceManager.GetString("Records", resourceCulture);
            }
        }

        public static string RecordsFormat {
            get {
                return ResourceManager.GetString("RecordsFormat", resourceCulture);
            }
        }

        public static string RecordTip1 {
            get {
                return ResourceManager.GetString("RecordTip1", resourceCulture);
            }
        }

        public static string RecordTip2 {
            get {
                return ResourceManager.GetString("RecordTip2", resourceCulture);
            }
        }

        public static string RecycleBin {
            get {
                return ResourceManager.GetString("RecycleBin", resourceCulture);
            }
        }

        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }

        public static string RefundGoods_Sentence1 {
            get {
                return ResourceManager.GetString("RefundGoods_Sentence1", resourceCulture);
            }
        }

        public static string RefundOrder {
            get {
                return ResourceManager.GetString("RefundOrder", resourceCulture);
            }
        }

        public static string RefundOrder_Simp {
            get {
                return ResourceManager.GetString("RefundOrder_Simp", resourceCulture);
            }
        }

        public static string RefundPwdToast1 {
            get {
                return ResourceManager.GetString("RefundPwdToast1", resourceCulture);
            }
        }

        public static string RefundPwdToast2 {
            get {
                return ResourceManager.GetString("RefundPwdToast2", resourceCulture);
            }
        }

        public static string RefundPwdToast3 {
            get {
                return ResourceManager.GetString("RefundPwdToast3", resourceCulture);
            }
        }

        public static string RefundPwdToast4 {
            get {
                return ResourceManager.GetString("RefundPwdToast4", resourceCulture);
            }
        }

        public static string RefundPwdToast5 {
            get {
                return ResourceManager.GetString("RefundPwdToast5", resourceCulture);
            }
        }

        public static string RefundQuantity {
            get {
                return ResourceManager.GetString("RefundQuantity", resourceCulture);
            }
        }

        public static string RefundSucceed {
            get {
                return ResourceManager.GetString("RefundSucceed", resourceCulture);
            }
        }

        public static string RefundViewFormat1 {
            get {
                return ResourceManager.GetString("RefundViewFormat1", resourceCulture);
            }
        }

        public static string RefundViewFormat2 {
            get {
                return ResourceManager.GetString("RefundViewFormat2", resourceCulture);
            }
        }

        public static string RefundViewToast1 {
            get {
                return ResourceManager.GetString("RefundViewToast1", resourceCulture);
            }
        }

        public static string RefundViewToast2 {
            get {
                return ResourceManager.GetString("RefundViewToast2", resourceCulture);
            }
        }

        public static string RefundViewToast3 {
            get {
                return ResourceManager.GetString("RefundViewToast3", resourceCulture);
            }
        }

        public static string RefundViewToast4 {
            get {
                return ResourceManager.GetString("RefundViewToast4", resourceCulture);
            }
        }

        public static string Register {
            get {
                return ResourceManager.GetString("Register", resourceCulture);
            }
        }

        public static string RegisterAndRecharge {
            get {
                return ResourceManager.GetString("RegisterAndRecharge", resourceCulture);
            }
        }

        public static string RegisterMemTip1 {
            get {
                return ResourceManager.GetString("RegisterMemTip1", resourceCulture);
            }
        }

        public static string RegisterMemTip10 {
            get {
                return ResourceManager.GetString("RegisterMemTip10", resourceCulture);
            }
        }

        public static string RegisterMemTip11 {
            get {
                return ResourceManager.GetString("RegisterMemTip11", resourceCulture);
            }
        }

        public static string RegisterMemTip12 {
            get {
                return ResourceManager.GetString("RegisterMemTip12", resourceCulture);
            }
        }

        public static string RegisterMemTip13 {
            get {
                return ResourceManager.GetString("RegisterMemTip13", resourceCulture);
            }
        }

        public static string RegisterMemTip14 {
            get {
                return ResourceManager.GetString("RegisterMemTip14", resourceCulture);
            }
        }

        public static string RegisterMemTip15 {
            get {
                return ResourceManager.GetString("RegisterMemTip15", resourceCulture);
            }
        }

        public static string RegisterMemTip16 {
            get {
                return ResourceManager.GetString("RegisterMemTip16", resourceCulture);
            }
        }

        public static string RegisterMemTip18 {
            get {
                return ResourceManager.GetString("RegisterMemTip18", resourceCulture);
            }
        }

        public static string RegisterMemTip19 {
            get {
                return ResourceManager.GetString("RegisterMemTip19", resourceCulture);
            }
        }

        public static string RegisterMemTip2 {
            get {
                return ResourceManager.GetString("RegisterMemTip2", resourceCulture);
            }
        }

        public static string RegisterMemTip20 {
            get {
                return ResourceManager.GetString("RegisterMemTip20", resourceCulture);
            }
        }

        public static string RegisterMemTip21 {
            get {
                return ResourceManager.GetString("RegisterMemTip21", resourceCulture);
            }
        }

        public static string RegisterMemTip22 {
            get {
                return ResourceManager.GetString("RegisterMemTip22", resourceCulture);
            }
        }

        public static string RegisterMemTip3 {
            get {
                return ResourceManager.GetString("RegisterMemTip3", resourceCulture);
            }
        }

        public static string RegisterMemTip4 {
            get {
                return ResourceManager.GetString("RegisterMemTip4", resourceCulture);
            }
        }

        public static string RegisterMemTip5 {
            get {
                return ResourceManager.GetString("RegisterMemTip5", resourceCulture);
            }
        }

        public static string RegisterMemTip6 {
            get {
                return ResourceManager.GetString("RegisterMemTip6", resourceCulture);
            }
        }

        public static string RegisterMemTip7 {
            get {
                return ResourceManager.GetString("RegisterMemTip7", resourceCulture);
            }
        }

        public static string RegisterMemTip8 {
            get {
                return ResourceManager.GetString("RegisterMemTip8", resourceCulture);
            }
        }

        public static string RegisterMemTip9 {
            get {
                return ResourceManager.GetString("RegisterMemTip9", resourceCulture);
            }
        }

        public static string RegistrationTip1 {
            get {
                return ResourceManager.GetString("RegistrationTip1", resourceCulture);
            }
        }

        public static string RegistrationTip2 {
            get {
                return ResourceManager.GetString("RegistrationTip2", resourceCulture);
            }
        }

        public static string RegistrationTip3 {
            get {
                return ResourceManager.GetString("RegistrationTip3", resourceCulture);
            }
        }

        public static string Remarks {
            get {
                return ResourceManager.GetString("Remarks", resourceCulture);
            }
        }

        public static string RemarksPrompt {
            get {
                return ResourceManager.GetString("RemarksPrompt", resourceCulture);
            }
        }

        public static string Remember_Password {
            get {
                return ResourceManager.GetString("Remember_Password", resourceCulture);
            }
        }

        public static string Reminder {
            get {
                return ResourceManager.GetString("Reminder", resourceCulture);
            }
        }

        public static string ReplenishMana1 {
            get {
                return ResourceManager.GetString("ReplenishMana1", resourceCulture);
            }
        }

        public static string ReplenishMana2 {
            get {
                return ResourceManager.GetString("ReplenishMana2", resourceCulture);
            }
        }

        public static string ReplenishMana3 {
            get {
                return ResourceManager.GetString("ReplenishMana3", resourceCulture);
            }
        }

        public static string ReplenishManaTip {
            get {
                return ResourceManager.GetString("ReplenishManaTip", resourceCulture);
            }
        }

        public static string RePrint {
            get {
                return ResourceManager.GetString("RePrint", resourceCulture);
            }
        }

        public static string ReprintReceipt {
            get {
                return ResourceManager.GetString("ReprintReceipt", resourceCulture);
            }
        }

        public static string RequiredMark {
            get {
                return ResourceManager.GetString("RequiredMark", resourceCulture);
            }
        }

        public static string rescan_the_QRcode {
            get {
                return ResourceManager.GetString("rescan_the_QRcode", resourceCulture);
            }
        }

        public static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }

        public static string ResetScaleIP {
            get {
                return ResourceManager.GetString("ResetScaleIP", resourceCulture);
            }
        }

        public static string ResetScaleIP1 {
            get {
                return ResourceManager.GetString("ResetScaleIP1", resourceCulture);
            }
        }

        public static string Restart {
            get {
                return ResourceManager.GetString("Restart", resourceCulture);
            }
        }

        public static string restock {
            get {
                return ResourceManager.GetString("restock", resourceCulture);
            }
        }

        public static string RestoreDefaults {
            get {
                return ResourceManager.GetString("RestoreDefaults", resourceCulture);
            }
        }

        public static string Retail_Price {
            get {
                return ResourceManager.GetString("Retail_Price", resourceCulture);
            }
        }

        public static string Return {
            get {
                return ResourceManager.GetString("Return", resourceCulture);
            }
        }

        public static string Return_Amount {
            get {
                return ResourceManager.GetString("Return_Amount", resourceCulture);
            }
        }

        public static string Return_Quantity_Restock {
            get {
                return ResourceManager.GetString("Return_Quantity_Restock", resourceCulture);
            }
        }

        public static string ReturnCount {
            get {
                return ResourceManager.GetString("ReturnCount", resourceCulture);
            }
        }

        public static string Reupload {
            get {
                return ResourceManager.GetString("Reupload", resourceCulture);
            }
        }

        public static string Reweigh {
            get {
                return ResourceManager.GetString("Reweigh", resourceCulture);
            }
        }

        public static string RMB {
            get {
                return ResourceManager.GetString("RMB", resourceCulture);
            }
        }

        public static string RoundedNoMoreDeduction {
            get {
                return ResourceManager.GetString("RoundedNoMoreDeduction", resourceCulture);
            }
        }

        public static string RoundOffFormat {
            get {
                return ResourceManager.GetString("RoundOffFormat", resourceCulture);
            }
        }

        public static string RoundOffTip1 {
            get {
                return ResourceManager.GetString("RoundOffTip1", resourceCulture);
            }
        }

        public static string RoundOffTip2 {
            get {
                return ResourceManager.GetString("RoundOffTip2", resourceCulture);
            }
        }

        public static string RoundOffTip3 {
            get {
                return ResourceManager.GetString("RoundOffTip3", resourceCulture);
            }
        }

        public static string RoundOffTip4 {
            get {
                return ResourceManager.GetString("RoundOffTip4", resourceCulture);
            }
        }

        public static string Sale {
            get {
                return ResourceManager.GetString("Sale", resourceCulture);
            }
        }

        public static string Sales_Quantity_Weight {
            get {
                return ResourceManager.GetString("Sales_Quantity_Weight", resourceCulture);
            }
        }

        public static string Sales_ranking {
            get {
                return ResourceManager.GetString("Sales_ranking", resourceCulture);
            }
        }

        public static string Sales_Reports {
            get {
                return ResourceManager.GetString("Sales_Reports", resourceCulture);
            }
        }

        public static string SalesCount {
            get {
                return ResourceManager.GetString("SalesCount", resourceCulture);
            }
        }

        public static string SalesInfo_Sentence {
            get {
                return ResourceManager.GetString("SalesInfo_Sentence", resourceCulture);
            }
        }

        public static string SaleUnit {
            get {
                return ResourceManager.GetString("SaleUnit", resourceCulture);
            }
        }

        public static string SameRouterForScalePOS {
            get {
                return ResourceManager.GetString("SameRouterForScalePOS", resourceCulture);
            }
        }

        public static string Save_Settings {
            get {
                return ResourceManager.GetString("Save_Settings", resourceCulture);
            }
        }

        public static string SaveFail {
            get {
                return ResourceManager.GetString("SaveFail", resourceCulture);
            }
        }

        public static string SaveLoading {
            get {
                return ResourceManager.GetString("SaveLoading", resourceCulture);
            }
        }

        public static string SaveLoading1 {
            get {
                return ResourceManager.GetString("SaveLoading1", resourceCulture);
            }
        }

        public static string SaveSuccess {
            get {
                return ResourceManager.GetString("SaveSuccess", resourceCulture);
            }
        }

        public static string Scale_AddBarcodeScale {
            get {
                return ResourceManager.GetString("Scale_AddBarcodeScale", resourceCulture);
            }
        }

        public static string Scale_Internal_Code {
            get {
                return ResourceManager.GetString("Scale_Internal_Code", resourceCulture);
            }
        }

        public static string ScanCodeToNetwork {
            get {
                return ResourceManager.GetString("ScanCodeToNetwork", resourceCulture);
            }
        }

        public static string ScanMain1 {
            get {
                return ResourceManager.GetString("ScanMain1", resourceCulture);
            }
        }

        public static string ScanMain2 {
            get {
                return ResourceManager.GetString("ScanMain2", resourceCulture);
            }
        }

        public static string ScanMain3 {
            get {
                return ResourceManager.GetString("ScanMain3", resourceCulture);
            }
        }

        public static string ScanMainSentence1 {
            get {
                return ResourceManager.GetString("ScanMainSentence1", resourceCulture);
            }
        }

        public static string ScanOfflinePay {
            get {
                return ResourceManager.GetString("ScanOfflinePay", resourceCulture);
            }
        }

        public static string SchoolMainToast1 {
            get {
                return ResourceManager.GetString("SchoolMainToast1", resourceCulture);
            }
        }

        public static string SchoolPayTip1 {
            get {
                return ResourceManager.GetString("SchoolPayTip1", resourceCulture);
            }
        }

        public static string SchoolPayTip2 {
            get {
                return ResourceManager.GetString("SchoolPayTip2", resourceCulture);
            }
        }

        public static string SchoolPayToast1 {
            get {
                return ResourceManager.GetString("SchoolPayToast1", resourceCulture);
            }
        }

        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }

        public static string Search_Results {
            get {
                return ResourceManager.GetString("Search_Results", resourceCulture);
            }
        }

        public static string Search2 {
            get {
                return ResourceManager.GetString("Search2", resourceCulture);
            }
        }

        public static string SearchLoading {
            get {
                return ResourceManager.GetString("SearchLoading", resourceCulture);
            }
        }

        public static string SecondaryScreen {
            get {
                return ResourceManager.GetString("SecondaryScreen", resourceCulture);
            }
        }

        public static string SecondTitle1 {
            get {
                return ResourceManager.GetString("SecondTitle1", resourceCulture);
            }
        }

        public static string SecondTitle2 {
            get {
                return ResourceManager.GetString("SecondTitle2", resourceCulture);
            }
        }

        public static string SecondTitle3 {
            get {
                return ResourceManager.GetString("SecondTitle3", resourceCulture);
            }
        }

        public static string Seed为必填项 {
            get {
                return ResourceManager.GetString("Seed为必填项", resourceCulture);
            }
        }

        public static string Select_Bags {
            get {
                return ResourceManager.GetString("Select_Bags", resourceCulture);
            }
        }

        public static string Select_Document {
            get {
                return ResourceManager.GetString("Select_Document", resourceCulture);
            }
        }

        public static string SelectAddType {
            get {
                return ResourceManager.GetString("SelectAddType", resourceCulture);
            }
        }

        public static string SelectAddType1 {
            get {
                return ResourceManager.GetString("SelectAddType1", resourceCulture);
            }
        }

        public static string SelectAddType2 {
            get {
                return ResourceManager.GetString("SelectAddType2", resourceCulture);
            }
        }

        public static string SelectAddType3 {
            get {
                return ResourceManager.GetString("SelectAddType3", resourceCulture);
            }
        }

        public static string SelectAddType4 {
            get {
                return ResourceManager.GetString("SelectAddType4", resourceCulture);
            }
        }

        public static string SelectBatch {
            get {
                return ResourceManager.GetString("SelectBatch", resourceCulture);
            }
        }

        public static string SelectDate {
            get {
                return ResourceManager.GetString("SelectDate", resourceCulture);
            }
        }

        public static string Selected {
            get {
                return ResourceManager.GetString("Selected", resourceCulture);
            }
        }

        public static string SelectedGoodsTip1 {
            get {
                return ResourceManager.GetString("SelectedGoodsTip1", resourceCulture);
            }
        }

        public static string SelectedGoodTip1 {
            get {
                return ResourceManager.GetString("SelectedGoodTip1", resourceCulture);
            }
        }

        public static string SelectedGoodTip2 {
            get {
                return ResourceManager.GetString("SelectedGoodTip2", resourceCulture);
            }
        }

        public static string SelectedType1 {
            get {
                return ResourceManager.GetString("SelectedType1", resourceCulture);
            }
        }

        public static string SelectedType2 {
            get {
                return ResourceManager.GetString("SelectedType2", resourceCulture);
            }
        }

        public static string SelectedType3 {
            get {
                return ResourceManager.GetString("SelectedType3", resourceCulture);
            }
        }

        public static string SelectedTypeTip1 {
            get {
                return ResourceManager.GetString("SelectedTypeTip1", resourceCulture);
            }
        }

        public static string SelectedTypeTip2 {
            get {
                return ResourceManager.GetString("SelectedTypeTip2", resourceCulture);
            }
        }

        public static string SelectGoods {
            get {
                return ResourceManager.GetString("SelectGoods", resourceCulture);
            }
        }

        public static string SelectGoods_Sentence {
            get {
                return ResourceManager.GetString("SelectGoods_Sentence", resourceCulture);
            }
        }

        public static string SelectGoods_Sentence1 {
            get {
                return ResourceManager.GetString("SelectGoods_Sentence1", resourceCulture);
            }
        }

        public static string SelectGoods_Toast {
            get {
                return ResourceManager.GetString("SelectGoods_Toast", resourceCulture);
            }
        }

        public static string SelectHotSell1 {
            get {
                return ResourceManager.GetString("SelectHotSell1", resourceCulture);
            }
        }

        public static string SelectHotSell2 {
            get {
                return ResourceManager.GetString("SelectHotSell2", resourceCulture);
            }
        }

        public static string SelectHotSell3 {
            get {
                return ResourceManager.GetString("SelectHotSell3", resourceCulture);
            }
        }

        public static string SelectImageT1 {
            get {
                return ResourceManager.GetString("SelectImageT1", resourceCulture);
            }
        }

        public static string SelectImageTip {
            get {
                return ResourceManager.GetString("SelectImageTip", resourceCulture);
            }
        }

        public static string SelectImageTip1 {
            get {
                return ResourceManager.GetString("SelectImageTip1", resourceCulture);
            }
        }

        public static string SelectImageTip2 {
            get {
                return ResourceManager.GetString("SelectImageTip2", resourceCulture);
            }
        }

        public static string SelectImageTip3 {
            get {
                return ResourceManager.GetString("SelectImageTip3", resourceCulture);
            }
        }

        public static string SelectLabelPrint1 {
            get {
                return ResourceManager.GetString("SelectLabelPrint1", resourceCulture);
            }
        }

        public static string SelectProductFormat1 {
            get {
                return ResourceManager.GetString("SelectProductFormat1", resourceCulture);
            }
        }

        public static string SelectProductFormat2 {
            get {
                return ResourceManager.GetString("SelectProductFormat2", resourceCulture);
            }
        }

        public static string SelectProductFormat3 {
            get {
                return ResourceManager.GetString("SelectProductFormat3", resourceCulture);
            }
        }

        public static string SelectProductLabel {
            get {
                return ResourceManager.GetString("SelectProductLabel", resourceCulture);
            }
        }

        public static string SelectProducts {
            get {
                return ResourceManager.GetString("SelectProducts", resourceCulture);
            }
        }

        public static string SelectProductTip1 {
            get {
                return ResourceManager.GetString("SelectProductTip1", resourceCulture);
            }
        }

        public static string SelectProductType {
            get {
                return ResourceManager.GetString("SelectProductType", resourceCulture);
            }
        }

        public static string SelectSupplier {
            get {
                return ResourceManager.GetString("SelectSupplier", resourceCulture);
            }
        }

        public static string SelectSupplier1 {
            get {
                return ResourceManager.GetString("SelectSupplier1", resourceCulture);
            }
        }

        public static string SelectSupplier2 {
            get {
                return ResourceManager.GetString("SelectSupplier2", resourceCulture);
            }
        }

        public static string SelectSupplier3 {
            get {
                return ResourceManager.GetString("SelectSupplier3", resourceCulture);
            }
        }

        public static string SelectTagFirst {
            get {
                return ResourceManager.GetString("SelectTagFirst", resourceCulture);
            }
        }

        public static string Self_Service_Onboarding {
            get {
                return ResourceManager.GetString("Self_Service_Onboarding", resourceCulture);
            }
        }

        public static string Serial_Number {
            get {
                return ResourceManager.GetString("Serial_Number", resourceCulture);
            }
        }

        public static string SerialPort {
            get {
                return ResourceManager.GetString("SerialPort", resourceCulture);
            }
        }

        public static string SerialPortType {
            get {
                return ResourceManager.GetString("SerialPortType", resourceCulture);
            }
        }

        public static string SetBarCode_Sentence {
            get {
                return ResourceManager.GetString("SetBarCode_Sentence", resourceCulture);
            }
        }

        public static string SetBarCode_Sentence1 {
            get {
                return ResourceManager.GetString("SetBarCode_Sentence1", resourceCulture);
            }
        }

        public static string SetBarCode_Sentence2 {
            get {
                return ResourceManager.GetString("SetBarCode_Sentence2", resourceCulture);
            }
        }

        public static string SetBarCode_Sentence3 {
            get {
                return ResourceManager.GetString("SetBarCode_Sentence3", resourceCulture);
            }
        }

        public static string SetBarCode_Sentence4 {
            get {
                return ResourceManager.GetString("SetBarCode_Sentence4", resourceCulture);
            }
        }

        public static string SetBarCode_Sentence5 {
            get {
                return ResourceManager.GetString("SetBarCode_Sentence5", resourceCulture);
            }
        }

        public static string SetBarcodeScale {
            get {
                return ResourceManager.GetString("SetBarcodeScale", resourceCulture);
            }
        }

        public static string SetHotKey_1 {
            get {
                return ResourceManager.GetString("SetHotKey_1", resourceCulture);
            }
        }

        public static string SetHotKey_2 {
            get {
                return ResourceManager.GetString("SetHotKey_2", resourceCulture);
            }
        }

        public static string SetHotKey_3 {
            get {
                return ResourceManager.GetString("SetHotKey_3", resourceCulture);
            }
        }

        public static string SetHotKey_4 {
            get {
                return ResourceManager.GetString("SetHotKey_4", resourceCulture);
            }
        }

        public static string SetHotKey_Sentence1 {
            get {
                return ResourceManager.GetString("SetHotKey_Sentence1", resourceCulture);
            }
        }

        public static string SetHotKey_Sentence2 {
            get {
                return ResourceManager.GetString("SetHotKey_Sentence2", resourceCulture);
            }
        }

        public static string SetLoading {
            get {
                return ResourceManager.GetString("SetLoading", resourceCulture);
            }
        }

        public static string SetModel {
            get {
                return ResourceManager.GetString("SetModel", resourceCulture);
            }
        }

        public static string SetProductDate {
            get {
                return ResourceManager.GetString("SetProductDate", resourceCulture);
            }
        }

        public static string SetSuccess {
            get {
                return ResourceManager.GetString("SetSuccess", resourceCulture);
            }
        }

        public static string SettingConfig_msg2 {
            get {
                return ResourceManager.GetString("SettingConfig_msg2", resourceCulture);
            }
        }

        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }

        public static string SettingTip1 {
            get {
                return ResourceManager.GetString("SettingTip1", resourceCulture);
            }
        }

        public static string SettingToast1 {
            get {
                return ResourceManager.GetString("SettingToast1", resourceCulture);
            }
        }

        public static string SettingToast2 {
            get {
                return ResourceManager.GetString("SettingToast2", resourceCulture);
            }
        }

        public static string SettingToast3 {
            get {
                return ResourceManager.GetString("SettingToast3", resourceCulture);
            }
        }

        public static string SettingToast4 {
            get {
                return ResourceManager.GetString("SettingToast4", resourceCulture);
            }
        }

        public static string SettlementDetails {
            get {
                return ResourceManager.GetString("SettlementDetails", resourceCulture);
            }
        }

        public static string Shelf_Life {
            get {
                return ResourceManager.GetString("Shelf_Life", resourceCulture);
            }
        }

        public static string Shelf_Life_Days {
            get {
                return ResourceManager.GetString("Shelf_Life_Days", resourceCulture);
            }
        }

        public static string Shelf_LifeRemain {
            get {
                return ResourceManager.GetString("Shelf_LifeRemain", resourceCulture);
            }
        }

        public static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }

        public static string ShowCategory1 {
            get {
                return ResourceManager.GetString("ShowCategory1", resourceCulture);
            }
        }

        public static string ShowCategory2 {
            get {
                return ResourceManager.GetString("ShowCategory2", resourceCulture);
            }
        }

        public static string ShowCategory3 {
            get {
                return ResourceManager.GetString("ShowCategory3", resourceCulture);
            }
        }

        public static string ShowCategory4 {
            get {
                return ResourceManager.GetString("ShowCategory4", resourceCulture);
            }
        }

        public static string ShowCategory5 {
            get {
                return ResourceManager.GetString("ShowCategory5", resourceCulture);
            }
        }

        public static string ShowMsgDialog1 {
            get {
                return ResourceManager.GetString("ShowMsgDialog1", resourceCulture);
            }
        }

        public static string ShowMsgDialog2 {
            get {
                return ResourceManager.GetString("ShowMsgDialog2", resourceCulture);
            }
        }

        public static string ShowPayCodeTip {
            get {
                return ResourceManager.GetString("ShowPayCodeTip", resourceCulture);
            }
        }

        public static string Signup_for_Membership {
            get {
                return ResourceManager.GetString("Signup_for_Membership", resourceCulture);
            }
        }
    }
}
