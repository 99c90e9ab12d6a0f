namespace OEM.Themes.Resources.Strings {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    public partial class Strings {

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

        public static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }

        public static string HostIP {
            get {
                return ResourceManager.GetString("HostIP", resourceCulture);
            }
        }

        public static string HotKey {
            get {
                return ResourceManager.GetString("HotKey", resourceCulture);
            }
        }

        public static string HotSellProduct {
            get {
                return ResourceManager.GetString("HotSellProduct", resourceCulture);
            }
        }

        public static string HotSellProduct1 {
            get {
                return ResourceManager.GetString("HotSellProduct1", resourceCulture);
            }
        }

        public static string HotSellProduct2 {
            get {
                return ResourceManager.GetString("HotSellProduct2", resourceCulture);
            }
        }

        public static string HotSellProduct3 {
            get {
                return ResourceManager.GetString("HotSellProduct3", resourceCulture);
            }
        }

        public static string HotSellProduct4 {
            get {
                return ResourceManager.GetString("HotSellProduct4", resourceCulture);
            }
        }

        public static string HotSellProduct5 {
            get {
                return ResourceManager.GetString("HotSellProduct5", resourceCulture);
            }
        }

        public static string HttpRequestError {
            get {
                return ResourceManager.GetString("HttpRequestError", resourceCulture);
            }
        }

        public static string Image_DefaultBannder {
            get {
                return ResourceManager.GetString("Image_DefaultBannder", resourceCulture);
            }
        }

        public static string Image_DefaultMinBannder {
            get {
                return ResourceManager.GetString("Image_DefaultMinBannder", resourceCulture);
            }
        }

        public static string ImageFile {
            get {
                return ResourceManager.GetString("ImageFile", resourceCulture);
            }
        }

        public static string ImageUploadFail {
            get {
                return ResourceManager.GetString("ImageUploadFail", resourceCulture);
            }
        }

        public static string ImageUploading {
            get {
                return ResourceManager.GetString("ImageUploading", resourceCulture);
            }
        }

        public static string Import_Products {
            get {
                return ResourceManager.GetString("Import_Products", resourceCulture);
            }
        }

        public static string ImportProducts_Sentence1 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence1", resourceCulture);
            }
        }

        public static string ImportProducts_Sentence2 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence2", resourceCulture);
            }
        }

        public static string ImportProducts_Sentence3 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence3", resourceCulture);
            }
        }

        public static string ImportProducts_Sentence4 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence4", resourceCulture);
            }
        }

        public static string ImportProducts_Sentence5 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence5", resourceCulture);
            }
        }

        public static string ImportProducts_Sentence6 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence6", resourceCulture);
            }
        }

        public static string ImportProductTip1 {
            get {
                return ResourceManager.GetString("ImportProductTip1", resourceCulture);
            }
        }

        public static string ImportProductTip2 {
            get {
                return ResourceManager.GetString("ImportProductTip2", resourceCulture);
            }
        }

        public static string In_the_past_30_days {
            get {
                return ResourceManager.GetString("In_the_past_30_days", resourceCulture);
            }
        }

        public static string In_the_past_7_days {
            get {
                return ResourceManager.GetString("In_the_past_7_days", resourceCulture);
            }
        }

        public static string In_the_past_90_days {
            get {
                return ResourceManager.GetString("In_the_past_90_days", resourceCulture);
            }
        }

        public static string Inbound {
            get {
                return ResourceManager.GetString("Inbound", resourceCulture);
            }
        }

        public static string InboundCategories {
            get {
                return ResourceManager.GetString("InboundCategories", resourceCulture);
            }
        }

        public static string InboundQuantity {
            get {
                return ResourceManager.GetString("InboundQuantity", resourceCulture);
            }
        }

        public static string InboundRecords {
            get {
                return ResourceManager.GetString("InboundRecords", resourceCulture);
            }
        }

        public static string InboundType {
            get {
                return ResourceManager.GetString("InboundType", resourceCulture);
            }
        }

        public static string InCheckRecordsError {
            get {
                return ResourceManager.GetString("InCheckRecordsError", resourceCulture);
            }
        }

        public static string InitialInventory {
            get {
                return ResourceManager.GetString("InitialInventory", resourceCulture);
            }
        }

        public static string InputMaxAmount {
            get {
                return ResourceManager.GetString("InputMaxAmount", resourceCulture);
            }
        }

        public static string InputMaxAmount_Simp {
            get {
                return ResourceManager.GetString("InputMaxAmount_Simp", resourceCulture);
            }
        }

        public static string InputMinAmount {
            get {
                return ResourceManager.GetString("InputMinAmount", resourceCulture);
            }
        }

        public static string InputMinAmount_Simp {
            get {
                return ResourceManager.GetString("InputMinAmount_Simp", resourceCulture);
            }
        }

        public static string InputOrderNo {
            get {
                return ResourceManager.GetString("InputOrderNo", resourceCulture);
            }
        }

        public static string InStockFormat1 {
            get {
                return ResourceManager.GetString("InStockFormat1", resourceCulture);
            }
        }

        public static string InStockFormat2 {
            get {
                return ResourceManager.GetString("InStockFormat2", resourceCulture);
            }
        }

        public static string InStockFormat3 {
            get {
                return ResourceManager.GetString("InStockFormat3", resourceCulture);
            }
        }

        public static string InStockFormat4 {
            get {
                return ResourceManager.GetString("InStockFormat4", resourceCulture);
            }
        }

        public static string InvCheckDetail1 {
            get {
                return ResourceManager.GetString("InvCheckDetail1", resourceCulture);
            }
        }

        public static string InvCheckDetail10 {
            get {
                return ResourceManager.GetString("InvCheckDetail10", resourceCulture);
            }
        }

        public static string InvCheckDetail11 {
            get {
                return ResourceManager.GetString("InvCheckDetail11", resourceCulture);
            }
        }

        public static string InvCheckDetail2 {
            get {
                return ResourceManager.GetString("InvCheckDetail2", resourceCulture);
            }
        }

        public static string InvCheckDetail3 {
            get {
                return ResourceManager.GetString("InvCheckDetail3", resourceCulture);
            }
        }

        public static string InvCheckDetail4 {
            get {
                return ResourceManager.GetString("InvCheckDetail4", resourceCulture);
            }
        }

        public static string InvCheckDetail5 {
            get {
                return ResourceManager.GetString("InvCheckDetail5", resourceCulture);
            }
        }

        public static string InvCheckDetail6 {
            get {
                return ResourceManager.GetString("InvCheckDetail6", resourceCulture);
            }
        }

        public static string InvCheckDetail7 {
            get {
                return ResourceManager.GetString("InvCheckDetail7", resourceCulture);
            }
        }

        public static string InvCheckDetail8 {
            get {
                return ResourceManager.GetString("InvCheckDetail8", resourceCulture);
            }
        }

        public static string InvCheckDetail9 {
            get {
                return ResourceManager.GetString("InvCheckDetail9", resourceCulture);
            }
        }

        public static string InvCheckRecord1 {
            get {
                return ResourceManager.GetString("InvCheckRecord1", resourceCulture);
            }
        }

        public static string InvCheckRecordFormat {
            get {
                return ResourceManager.GetString("InvCheckRecordFormat", resourceCulture);
            }
        }

        public static string Inventori {
            get {
                return ResourceManager.GetString("Inventori", resourceCulture);
            }
        }

        public static string InventoryCheck {
            get {
                return ResourceManager.GetString("InventoryCheck", resourceCulture);
            }
        }

        public static string InventorySettings1 {
            get {
                return ResourceManager.GetString("InventorySettings1", resourceCulture);
            }
        }

        public static string InventorySettings2 {
            get {
                return ResourceManager.GetString("InventorySettings2", resourceCulture);
            }
        }

        public static string InventorySettingsT2 {
            get {
                return ResourceManager.GetString("InventorySettingsT2", resourceCulture);
            }
        }

        public static string InventorySettingsT3 {
            get {
                return ResourceManager.GetString("InventorySettingsT3", resourceCulture);
            }
        }

        public static string InventorySettingsT4 {
            get {
                return ResourceManager.GetString("InventorySettingsT4", resourceCulture);
            }
        }

        public static string InventorySettingsT6 {
            get {
                return ResourceManager.GetString("InventorySettingsT6", resourceCulture);
            }
        }

        public static string InventorySettingsTip1 {
            get {
                return ResourceManager.GetString("InventorySettingsTip1", resourceCulture);
            }
        }

        public static string InventorySettingsTip2 {
            get {
                return ResourceManager.GetString("InventorySettingsTip2", resourceCulture);
            }
        }

        public static string InventorySettingsTip3 {
            get {
                return ResourceManager.GetString("InventorySettingsTip3", resourceCulture);
            }
        }

        public static string InventorySettingsTip4 {
            get {
                return ResourceManager.GetString("InventorySettingsTip4", resourceCulture);
            }
        }

        public static string InventorySettingsTip5 {
            get {
                return ResourceManager.GetString("InventorySettingsTip5", resourceCulture);
            }
        }

        public static string InvWasteDetail1 {
            get {
                return ResourceManager.GetString("InvWasteDetail1", resourceCulture);
            }
        }

        public static string InvWasteDetail2 {
            get {
                return ResourceManager.GetString("InvWasteDetail2", resourceCulture);
            }
        }

        public static string InvWasteDetail3 {
            get {
                return ResourceManager.GetString("InvWasteDetail3", resourceCulture);
            }
        }

        public static string InvWasteDetail4 {
            get {
                return ResourceManager.GetString("InvWasteDetail4", resourceCulture);
            }
        }

        public static string InvWasteDetail5 {
            get {
                return ResourceManager.GetString("InvWasteDetail5", resourceCulture);
            }
        }

        public static string InvWasteDetail6 {
            get {
                return ResourceManager.GetString("InvWasteDetail6", resourceCulture);
            }
        }

        public static string InvWasteTip1 {
            get {
                return ResourceManager.GetString("InvWasteTip1", resourceCulture);
            }
        }

        public static string IP_Address {
            get {
                return ResourceManager.GetString("IP_Address", resourceCulture);
            }
        }

        public static string IPAddress {
            get {
                return ResourceManager.GetString("IPAddress", resourceCulture);
            }
        }

        public static string IP地址不能为空 {
            get {
                return ResourceManager.GetString("IP地址不能为空", resourceCulture);
            }
        }

        public static string IP地址格式不正确 {
            get {
                return ResourceManager.GetString("IP地址格式不正确", resourceCulture);
            }
        }

        public static string ItemNo {
            get {
                return ResourceManager.GetString("ItemNo", resourceCulture);
            }
        }

        public static string Items {
            get {
                return ResourceManager.GetString("Items", resourceCulture);
            }
        }

        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }

        public static string KitchenOrderTicket {
            get {
                return ResourceManager.GetString("KitchenOrderTicket", resourceCulture);
            }
        }

        public static string Label_Printing {
            get {
                return ResourceManager.GetString("Label_Printing", resourceCulture);
            }
        }

        public static string Label_Template {
            get {
                return ResourceManager.GetString("Label_Template", resourceCulture);
            }
        }

        public static string LabelPrint_1 {
            get {
                return ResourceManager.GetString("LabelPrint_1", resourceCulture);
            }
        }

        public static string LabelPrint_2 {
            get {
                return ResourceManager.GetString("LabelPrint_2", resourceCulture);
            }
        }

        public static string LabelPrint_3 {
            get {
                return ResourceManager.GetString("LabelPrint_3", resourceCulture);
            }
        }

        public static string LabelPrint_5 {
            get {
                return ResourceManager.GetString("LabelPrint_5", resourceCulture);
            }
        }

        public static string LabelPrint_6 {
            get {
                return ResourceManager.GetString("LabelPrint_6", resourceCulture);
            }
        }

        public static string LabelPrinterCheck1 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck1", resourceCulture);
            }
        }

        public static string LabelPrinterCheck2 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck2", resourceCulture);
            }
        }

        public static string LabelPrinterCheck3 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck3", resourceCulture);
            }
        }

        public static string LabelPrinterCheck4 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck4", resourceCulture);
            }
        }

        public static string LabelPrinterCheck5 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck5", resourceCulture);
            }
        }

        public static string LabelPrinterCheck6 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck6", resourceCulture);
            }
        }

        public static string LabelPrintingFormat1 {
            get {
                return ResourceManager.GetString("LabelPrintingFormat1", resourceCulture);
            }
        }

        public static string LabelPrintingFormat2 {
            get {
                return ResourceManager.GetString("LabelPrintingFormat2", resourceCulture);
            }
        }

        public static string LabelPrintTip1 {
            get {
                return ResourceManager.GetString("LabelPrintTip1", resourceCulture);
            }
        }

        public static string LabelPrintTip2 {
            get {
                return ResourceManager.GetString("LabelPrintTip2", resourceCulture);
            }
        }

        public static string LabelPrintTip3 {
            get {
                return ResourceManager.GetString("LabelPrintTip3", resourceCulture);
            }
        }

        public static string LabelPrintToast2 {
            get {
                return ResourceManager.GetString("LabelPrintToast2", resourceCulture);
            }
        }

        public static string LabelTempateTip1 {
            get {
                return ResourceManager.GetString("LabelTempateTip1", resourceCulture);
            }
        }

        public static string LabelTempateTip2 {
            get {
                return ResourceManager.GetString("LabelTempateTip2", resourceCulture);
            }
        }

        public static string LabelTempateTip3 {
            get {
                return ResourceManager.GetString("LabelTempateTip3", resourceCulture);
            }
        }

        public static string LabelTempateTip4 {
            get {
                return ResourceManager.GetString("LabelTempateTip4", resourceCulture);
            }
        }

        public static string LabelTemplate_1 {
            get {
                return ResourceManager.GetString("LabelTemplate_1", resourceCulture);
            }
        }

        public static string LabelTemplate_10 {
            get {
                return ResourceManager.GetString("LabelTemplate_10", resourceCulture);
            }
        }

        public static string LabelTemplate_11 {
            get {
                return ResourceManager.GetString("LabelTemplate_11", resourceCulture);
            }
        }

        public static string LabelTemplate_12 {
            get {
                return ResourceManager.GetString("LabelTemplate_12", resourceCulture);
            }
        }

        public static string LabelTemplate_13 {
            get {
                return ResourceManager.GetString("LabelTemplate_13", resourceCulture);
            }
        }

        public static string LabelTemplate_14 {
            get {
                return ResourceManager.GetString("LabelTemplate_14", resourceCulture);
            }
        }

        public static string LabelTemplate_15 {
            get {
                return ResourceManager.GetString("LabelTemplate_15", resourceCulture);
            }
        }

        public static string LabelTemplate_16 {
            get {
                return ResourceManager.GetString("LabelTemplate_16", resourceCulture);
            }
        }

        public static string LabelTemplate_17 {
            get {
                return ResourceManager.GetString("LabelTemplate_17", resourceCulture);
            }
        }

        public static string LabelTemplate_18 {
            get {
                return ResourceManager.GetString("LabelTemplate_18", resourceCulture);
            }
        }

        public static string LabelTemplate_19 {
            get {
                return ResourceManager.GetString("LabelTemplate_19", resourceCulture);
            }
        }

        public static string LabelTemplate_2 {
            get {
                return ResourceManager.GetString("LabelTemplate_2", resourceCulture);
            }
        }

        public static string LabelTemplate_20 {
            get {
                return ResourceManager.GetString("LabelTemplate_20", resourceCulture);
            }
        }

        public static string LabelTemplate_21 {
            get {
                return ResourceManager.GetString("LabelTemplate_21", resourceCulture);
            }
        }

        public static string LabelTemplate_22 {
            get {
                return ResourceManager.GetString("LabelTemplate_22", resourceCulture);
            }
        }

        public static string LabelTemplate_23 {
            get {
                return ResourceManager.GetString("LabelTemplate_23", resourceCulture);
            }
        }

        public static string LabelTemplate_24 {
            get {
                return ResourceManager.GetString("LabelTemplate_24", resourceCulture);
            }
        }

        public static string LabelTemplate_25 {
            get {
                return ResourceManager.GetString("LabelTemplate_25", resourceCulture);
            }
        }

        public static string LabelTemplate_26 {
            get {
                return ResourceManager.GetString("LabelTemplate_26", resourceCulture);
            }
        }

        public static string LabelTemplate_27 {
            get {
                return ResourceManager.GetString("LabelTemplate_27", resourceCulture);
            }
        }

        public static string LabelTemplate_28 {
            get {
                return ResourceManager.GetString("LabelTemplate_28", resourceCulture);
            }
        }

        public static string LabelTemplate_29 {
            get {
                return ResourceManager.GetString("LabelTemplate_29", resourceCulture);
            }
        }

        public static string LabelTemplate_3 {
            get {
                return ResourceManager.GetString("LabelTemplate_3", resourceCulture);
            }
        }

        public static string LabelTemplate_30 {
            get {
                return ResourceManager.GetString("LabelTemplate_30", resourceCulture);
            }
        }

        public static string LabelTemplate_31 {
            get {
                return ResourceManager.GetString("LabelTemplate_31", resourceCulture);
            }
        }

        public static string LabelTemplate_32 {
            get {
                return ResourceManager.GetString("LabelTemplate_32", resourceCulture);
            }
        }

        public static string LabelTemplate_33 {
            get {
                return ResourceManager.GetString("LabelTemplate_33", resourceCulture);
            }
        }

        public static string LabelTemplate_34 {
            get {
                return ResourceManager.GetString("LabelTemplate_34", resourceCulture);
            }
        }

        public static string LabelTemplate_4 {
            get {
                return ResourceManager.GetString("LabelTemplate_4", resourceCulture);
            }
        }

        public static string LabelTemplate_5 {
            get {
                return ResourceManager.GetString("LabelTemplate_5", resourceCulture);
            }
        }

        public static string LabelTemplate_6 {
            get {
                return ResourceManager.GetString("LabelTemplate_6", resourceCulture);
            }
        }

        public static string LabelTemplate_7 {
            get {
                return ResourceManager.GetString("LabelTemplate_7", resourceCulture);
            }
        }

        public static string LabelTemplate_8 {
            get {
                return ResourceManager.GetString("LabelTemplate_8", resourceCulture);
            }
        }

        public static string LabelTemplate_9 {
            get {
                return ResourceManager.GetString("LabelTemplate_9", resourceCulture);
            }
        }

        public static string LabelTempSetFormat {
            get {
                return ResourceManager.GetString("LabelTempSetFormat", resourceCulture);
            }
        }

        public static string LabelTempSetToast1 {
            get {
                return ResourceManager.GetString("LabelTempSetToast1", resourceCulture);
            }
        }

        public static string LabelTempSetToast2 {
            get {
                return ResourceManager.GetString("LabelTempSetToast2", resourceCulture);
            }
        }

        public static string LablePrintingTip1 {
            get {
                return ResourceManager.GetString("LablePrintingTip1", resourceCulture);
            }
        }

        public static string LastLoginStr {
            get {
                return ResourceManager.GetString("LastLoginStr", resourceCulture);
            }
        }

        public static string LastOrder {
            get {
                return ResourceManager.GetString("LastOrder", resourceCulture);
            }
        }

        public static string LatestPurchasePrice {
            get {
                return ResourceManager.GetString("LatestPurchasePrice", resourceCulture);
            }
        }

        public static string Leave {
            get {
                return ResourceManager.GetString("Leave", resourceCulture);
            }
        }

        public static string Level {
            get {
                return ResourceManager.GetString("Level", resourceCulture);
            }
        }

        public static string ListBoxStyleTip1 {
            get {
                return ResourceManager.GetString("ListBoxStyleTip1", resourceCulture);
            }
        }

        public static string ListingSucceeded {
            get {
                return ResourceManager.GetString("ListingSucceeded", resourceCulture);
            }
        }

        public static string ListLoading {
            get {
                return ResourceManager.GetString("ListLoading", resourceCulture);
            }
        }

        public static string ListLoading1 {
            get {
                return ResourceManager.GetString("ListLoading1", resourceCulture);
            }
        }

        public static string ListProductFormat {
            get {
                return ResourceManager.GetString("ListProductFormat", resourceCulture);
            }
        }

        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }

        public static string LoadingSentence1 {
            get {
                return ResourceManager.GetString("LoadingSentence1", resourceCulture);
            }
        }

        public static string LoadingSentence2 {
            get {
                return ResourceManager.GetString("LoadingSentence2", resourceCulture);
            }
        }

        public static string LoadingTime {
            get {
                return ResourceManager.GetString("LoadingTime", resourceCulture);
            }
        }

        public static string LocalCurrencySymbol {
            get {
                return ResourceManager.GetString("LocalCurrencySymbol", resourceCulture);
            }
        }

        public static string log_out {
            get {
                return ResourceManager.GetString("log_out", resourceCulture);
            }
        }

        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }

        public static string Login_Member_Empty {
            get {
                return ResourceManager.GetString("Login_Member_Empty", resourceCulture);
            }
        }

        public static string LoginChange_Sentence {
            get {
                return ResourceManager.GetString("LoginChange_Sentence", resourceCulture);
            }
        }

        public static string LoginErrorTip1 {
            get {
                return ResourceManager.GetString("LoginErrorTip1", resourceCulture);
            }
        }

        public static string LoginErrorTip10 {
            get {
                return ResourceManager.GetString("LoginErrorTip10", resourceCulture);
            }
        }

        public static string LoginErrorTip11 {
            get {
                return ResourceManager.GetString("LoginErrorTip11", resourceCulture);
            }
        }

        public static string LoginErrorTip2 {
            get {
                return ResourceManager.GetString("LoginErrorTip2", resourceCulture);
            }
        }

        public static string LoginErrorTip3 {
            get {
                return ResourceManager.GetString("LoginErrorTip3", resourceCulture);
            }
        }

        public static string LoginErrorTip4 {
            get {
                return ResourceManager.GetString("LoginErrorTip4", resourceCulture);
            }
        }

        public static string LoginErrorTip5 {
            get {
                return ResourceManager.GetString("LoginErrorTip5", resourceCulture);
            }
        }

        public static string LoginErrorTip6 {
            get {
                return ResourceManager.GetString("LoginErrorTip6", resourceCulture);
            }
        }

        public static string LoginErrorTip7 {
            get {
                return ResourceManager.GetString("LoginErrorTip7", resourceCulture);
            }
        }

        public static string LoginErrorTip8 {
            get {
                return ResourceManager.GetString("LoginErrorTip8", resourceCulture);
            }
        }

        public static string LoginErrorTip9 {
            get {
                return ResourceManager.GetString("LoginErrorTip9", resourceCulture);
            }
        }

        public static string LoginLoading1 {
            get {
                return ResourceManager.GetString("LoginLoading1", resourceCulture);
            }
        }

        public static string LoginLoading2 {
            get {
                return ResourceManager.GetString("LoginLoading2", resourceCulture);
            }
        }

        public static string LoginMember_Sentence3 {
            get {
                return ResourceManager.GetString("LoginMember_Sentence3", resourceCulture);
            }
        }

        public static string LoginMember_Sentence4 {
            get {
                return ResourceManager.GetString("LoginMember_Sentence4", resourceCulture);
            }
        }

        public static string LoginMember_Watermark {
            get {
                return ResourceManager.GetString("LoginMember_Watermark", resourceCulture);
            }
        }

        public static string LoginSelect_Sentence {
            get {
                return ResourceManager.GetString("LoginSelect_Sentence", resourceCulture);
            }
        }

        public static string LoginSentence {
            get {
                return ResourceManager.GetString("LoginSentence", resourceCulture);
            }
        }

        public static string LoginView_1 {
            get {
                return ResourceManager.GetString("LoginView_1", resourceCulture);
            }
        }

        public static string LoginView_2 {
            get {
                return ResourceManager.GetString("LoginView_2", resourceCulture);
            }
        }

        public static string LoginView_3 {
            get {
                return ResourceManager.GetString("LoginView_3", resourceCulture);
            }
        }

        public static string LoginView_4 {
            get {
                return ResourceManager.GetString("LoginView_4", resourceCulture);
            }
        }

        public static string MakeAnInventory1 {
            get {
                return ResourceManager.GetString("MakeAnInventory1", resourceCulture);
            }
        }

        public static string MakeAnInventory2 {
            get {
                return ResourceManager.GetString("MakeAnInventory2", resourceCulture);
            }
        }

        public static string MakeAnInventory3 {
            get {
                return ResourceManager.GetString("MakeAnInventory3", resourceCulture);
            }
        }

        public static string MakeAnInventory4 {
            get {
                return ResourceManager.GetString("MakeAnInventory4", resourceCulture);
            }
        }

        public static string MakeAnInventory5 {
            get {
                return ResourceManager.GetString("MakeAnInventory5", resourceCulture);
            }
        }

        public static string MakeAnInventory8 {
            get {
                return ResourceManager.GetString("MakeAnInventory8", resourceCulture);
            }
        }

        public static string MakeUpMain1 {
            get {
                return ResourceManager.GetString("MakeUpMain1", resourceCulture);
            }
        }

        public static string MakeUpMain2 {
            get {
                return ResourceManager.GetString("MakeUpMain2", resourceCulture);
            }
        }

        public static string MakeUpMainTip1 {
            get {
                return ResourceManager.GetString("MakeUpMainTip1", resourceCulture);
            }
        }

        public static string MakeUpSelect1 {
            get {
                return ResourceManager.GetString("MakeUpSelect1", resourceCulture);
            }
        }

        public static string MakeUpSelect2 {
            get {
                return ResourceManager.GetString("MakeUpSelect2", resourceCulture);
            }
        }

        public static string MakeUpSelectFormat {
            get {
                return ResourceManager.GetString("MakeUpSelectFormat", resourceCulture);
            }
        }

        public static string MaLingType1 {
            get {
                return ResourceManager.GetString("MaLingType1", resourceCulture);
            }
        }

        public static string ManualAdd {
            get {
                return ResourceManager.GetString("ManualAdd", resourceCulture);
            }
        }

        public static string ManualInput {
            get {
                return ResourceManager.GetString("ManualInput", resourceCulture);
            }
        }

        public static string Manually_Select_Product {
            get {
                return ResourceManager.GetString("Manually_Select_Product", resourceCulture);
            }
        }

        public static string ManuallyEnterPaymentCode {
            get {
                return ResourceManager.GetString("ManuallyEnterPaymentCode", resourceCulture);
            }
        }

        public static string ManualVerifyToast1 {
            get {
                return ResourceManager.GetString("ManualVerifyToast1", resourceCulture);
            }
        }

        public static string Mem_EditMem_Name {
            get {
                return ResourceManager.GetString("Mem_EditMem_Name", resourceCulture);
            }
        }

        public static string Mem_HomeView_MemBirthLabel {
            get {
                return ResourceManager.GetString("Mem_HomeView_MemBirthLabel", resourceCulture);
            }
        }

        public static string Mem_HomeView_NewMonth {
            get {
                return ResourceManager.GetString("Mem_HomeView_NewMonth", resourceCulture);
            }
        }

        public static string Mem_HomeView_NewToday {
            get {
                return ResourceManager.GetString("Mem_HomeView_NewToday", resourceCulture);
            }
        }

        public static string Mem_HomeView_NewYesterToday {
            get {
                return ResourceManager.GetString("Mem_HomeView_NewYesterToday", resourceCulture);
            }
        }

        public static string Mem_HomeView_NextWeekBirth {
            get {
                return ResourceManager.GetString("Mem_HomeView_NextWeekBirth", resourceCulture);
            }
        }

        public static string Mem_HomeView_SaveMemCount {
            get {
                return ResourceManager.GetString("Mem_HomeView_SaveMemCount", resourceCulture);
            }
        }

        public static string Mem_HomeView_SaveMemLabel {
            get {
                return ResourceManager.GetString("Mem_HomeView_SaveMemLabel", resourceCulture);
            }
        }

        public static string Mem_HomeView_SaveMemRV {
            get {
                return ResourceManager.GetString("Mem_HomeView_SaveMemRV", resourceCulture);
            }
        }

        public static string Mem_HomeView_SaveNewToday {
            get {
                return ResourceManager.GetString("Mem_HomeView_SaveNewToday", resourceCulture);
            }
        }

        public static string Mem_HomeView_SaveNewYesterToday {
            get {
                return ResourceManager.GetString("Mem_HomeView_SaveNewYesterToday", resourceCulture);
            }
        }

        public static string Mem_HomeView_ThisMonthBirth {
            get {
                return ResourceManager.GetString("Mem_HomeView_ThisMonthBirth", resourceCulture);
            }
        }

        public static string Mem_HomeView_ThisWeekBirth {
            get {
                return ResourceManager.GetString("Mem_HomeView_ThisWeekBirth", resourceCulture);
            }
        }

        public static string Mem_HomeView_TodayBirth {
            get {
                return ResourceManager.GetString("Mem_HomeView_TodayBirth", resourceCulture);
            }
        }

        public static string Mem_HomeView_TotalCount {
            get {
                return ResourceManager.GetString("Mem_HomeView_TotalCount", resourceCulture);
            }
        }

        public static string Mem_MemberTab_MemLogin {
            get {
                return ResourceManager.GetString("Mem_MemberTab_MemLogin", resourceCulture);
            }
        }

        public static string Mem_MemberTab_MemRegister {
            get {
                return ResourceManager.GetString("Mem_MemberTab_MemRegister", resourceCulture);
            }
        }

        public static string Mem_MemTab_EnterMemName {
            get {
                return ResourceManager.GetString("Mem_MemTab_EnterMemName", resourceCulture);
            }
        }
    }
}
