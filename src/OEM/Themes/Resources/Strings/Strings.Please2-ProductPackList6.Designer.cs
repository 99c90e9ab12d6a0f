namespace OEM.Themes.Resources.Strings {
    public partial class Strings {
        
        public static string Please2 {
            get {
                return ResourceManager.GetString("Please2", resourceCulture);
            }
        }
        
        public static string PleaseEnterMemberPhoneNumber {
            get {
                return ResourceManager.GetString("PleaseEnterMemberPhoneNumber", resourceCulture);
            }
        }
        
        public static string PleaseEnterNicknameWithin8Characters {
            get {
                return ResourceManager.GetString("PleaseEnterNicknameWithin8Characters", resourceCulture);
            }
        }
        
        public static string PleaseEnterNum {
            get {
                return ResourceManager.GetString("PleaseEnterNum", resourceCulture);
            }
        }
        
        public static string PleaseEnterRemarkWithin20Characters {
            get {
                return ResourceManager.GetString("PleaseEnterRemarkWithin20Characters", resourceCulture);
            }
        }
        
        public static string PleaseSelect {
            get {
                return ResourceManager.GetString("PleaseSelect", resourceCulture);
            }
        }
        
        public static string PleaseSelectDate {
            get {
                return ResourceManager.GetString("PleaseSelectDate", resourceCulture);
            }
        }
        
        public static string PleaseSelectGoods {
            get {
                return ResourceManager.GetString("PleaseSelectGoods", resourceCulture);
            }
        }
        
        public static string PointExchangeTip1 {
            get {
                return ResourceManager.GetString("PointExchangeTip1", resourceCulture);
            }
        }
        
        public static string PointPayViewToast {
            get {
                return ResourceManager.GetString("PointPayViewToast", resourceCulture);
            }
        }
        
        public static string PointPayViewToast1 {
            get {
                return ResourceManager.GetString("PointPayViewToast1", resourceCulture);
            }
        }
        
        public static string Points {
            get {
                return ResourceManager.GetString("Points", resourceCulture);
            }
        }
        
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        public static string PortNumber {
            get {
                return ResourceManager.GetString("PortNumber", resourceCulture);
            }
        }
        
        public static string PortNumber1 {
            get {
                return ResourceManager.GetString("PortNumber1", resourceCulture);
            }
        }
        
        public static string PosNo {
            get {
                return ResourceManager.GetString("PosNo", resourceCulture);
            }
        }
        
        public static string POS机号 {
            get {
                return ResourceManager.GetString("POS机号", resourceCulture);
            }
        }
        
        public static string PrePack_Sentence1 {
            get {
                return ResourceManager.GetString("PrePack_Sentence1", resourceCulture);
            }
        }
        
        public static string PrePack_Sentence2 {
            get {
                return ResourceManager.GetString("PrePack_Sentence2", resourceCulture);
            }
        }
        
        public static string PrePackT1 {
            get {
                return ResourceManager.GetString("PrePackT1", resourceCulture);
            }
        }
        
        public static string Press {
            get {
                return ResourceManager.GetString("Press", resourceCulture);
            }
        }
        
        public static string Press1 {
            get {
                return ResourceManager.GetString("Press1", resourceCulture);
            }
        }
        
        public static string PressInOrder {
            get {
                return ResourceManager.GetString("PressInOrder", resourceCulture);
            }
        }
        
        public static string PressInOrder1 {
            get {
                return ResourceManager.GetString("PressInOrder1", resourceCulture);
            }
        }
        
        public static string Prev {
            get {
                return ResourceManager.GetString("Prev", resourceCulture);
            }
        }
        
        public static string Previous_Order {
            get {
                return ResourceManager.GetString("Previous_Order", resourceCulture);
            }
        }
        
        public static string Previous_Step {
            get {
                return ResourceManager.GetString("Previous_Step", resourceCulture);
            }
        }
        
        public static string PreviousPage {
            get {
                return ResourceManager.GetString("PreviousPage", resourceCulture);
            }
        }
        
        public static string Price {
            get {
                return ResourceManager.GetString("Price", resourceCulture);
            }
        }
        
        public static string PriceUnit {
            get {
                return ResourceManager.GetString("PriceUnit", resourceCulture);
            }
        }
        
        public static string PriceVolatileTip1 {
            get {
                return ResourceManager.GetString("PriceVolatileTip1", resourceCulture);
            }
        }
        
        public static string PriceVolatileTip2 {
            get {
                return ResourceManager.GetString("PriceVolatileTip2", resourceCulture);
            }
        }
        
        public static string Pricing_Scale {
            get {
                return ResourceManager.GetString("Pricing_Scale", resourceCulture);
            }
        }
        
        public static string PricingMode {
            get {
                return ResourceManager.GetString("PricingMode", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string Print_Label_BarcodeCantNull1 {
            get {
                return ResourceManager.GetString("Print_Label_BarcodeCantNull1", resourceCulture);
            }
        }
        
        public static string Print_Label_Label {
            get {
                return ResourceManager.GetString("Print_Label_Label", resourceCulture);
            }
        }
        
        public static string Print_Label_PrePackage {
            get {
                return ResourceManager.GetString("Print_Label_PrePackage", resourceCulture);
            }
        }
        
        public static string Print_Label_PrePackagedLabel {
            get {
                return ResourceManager.GetString("Print_Label_PrePackagedLabel", resourceCulture);
            }
        }
        
        public static string Print_Label_PriceTag {
            get {
                return ResourceManager.GetString("Print_Label_PriceTag", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData {
            get {
                return ResourceManager.GetString("Print_Label_TestData", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData1 {
            get {
                return ResourceManager.GetString("Print_Label_TestData1", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData10 {
            get {
                return ResourceManager.GetString("Print_Label_TestData10", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData2 {
            get {
                return ResourceManager.GetString("Print_Label_TestData2", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData3 {
            get {
                return ResourceManager.GetString("Print_Label_TestData3", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData4 {
            get {
                return ResourceManager.GetString("Print_Label_TestData4", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData5 {
            get {
                return ResourceManager.GetString("Print_Label_TestData5", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData6 {
            get {
                return ResourceManager.GetString("Print_Label_TestData6", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData7 {
            get {
                return ResourceManager.GetString("Print_Label_TestData7", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData8 {
            get {
                return ResourceManager.GetString("Print_Label_TestData8", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData9 {
            get {
                return ResourceManager.GetString("Print_Label_TestData9", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_CashierNum {
            get {
                return ResourceManager.GetString("Print_PayTicket_CashierNum", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_QueneNum {
            get {
                return ResourceManager.GetString("Print_PayTicket_QueneNum", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_SalesTime {
            get {
                return ResourceManager.GetString("Print_PayTicket_SalesTime", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_SaveBag {
            get {
                return ResourceManager.GetString("Print_PayTicket_SaveBag", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_ShowData {
            get {
                return ResourceManager.GetString("Print_PayTicket_ShowData", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_ShowData1 {
            get {
                return ResourceManager.GetString("Print_PayTicket_ShowData1", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_ShowData2 {
            get {
                return ResourceManager.GetString("Print_PayTicket_ShowData2", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_TempSerialNum {
            get {
                return ResourceManager.GetString("Print_PayTicket_TempSerialNum", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_TicketNum {
            get {
                return ResourceManager.GetString("Print_PayTicket_TicketNum", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_DirectCommand {
            get {
                return ResourceManager.GetString("Print_PrinterSet_DirectCommand", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_Driver {
            get {
                return ResourceManager.GetString("Print_PrinterSet_Driver", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_DriverCommand {
            get {
                return ResourceManager.GetString("Print_PrinterSet_DriverCommand", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_DriverFormat {
            get {
                return ResourceManager.GetString("Print_PrinterSet_DriverFormat", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_PortFormat {
            get {
                return ResourceManager.GetString("Print_PrinterSet_PortFormat", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_SelectPort {
            get {
                return ResourceManager.GetString("Print_PrinterSet_SelectPort", resourceCulture);
            }
        }
        
        public static string Print_Receipt {
            get {
                return ResourceManager.GetString("Print_Receipt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ActualAmt {
            get {
                return ResourceManager.GetString("Print_Receipt_ActualAmt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ActualAmtPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_ActualAmtPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_Address {
            get {
                return ResourceManager.GetString("Print_Receipt_Address", resourceCulture);
            }
        }
        
        public static string Print_Receipt_Barcode {
            get {
                return ResourceManager.GetString("Print_Receipt_Barcode", resourceCulture);
            }
        }
        
        public static string Print_Receipt_BarcodeShowTxt {
            get {
                return ResourceManager.GetString("Print_Receipt_BarcodeShowTxt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_BuildPayCash {
            get {
                return ResourceManager.GetString("Print_Receipt_BuildPayCash", resourceCulture);
            }
        }
        
        public static string Print_Receipt_BuildPayCashBag {
            get {
                return ResourceManager.GetString("Print_Receipt_BuildPayCashBag", resourceCulture);
            }
        }
        
        public static string Print_Receipt_Cashier {
            get {
                return ResourceManager.GetString("Print_Receipt_Cashier", resourceCulture);
            }
        }
        
        public static string Print_Receipt_CashierPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_CashierPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ContactNum {
            get {
                return ResourceManager.GetString("Print_Receipt_ContactNum", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ContactNumPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_ContactNumPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_CouponPay {
            get {
                return ResourceManager.GetString("Print_Receipt_CouponPay", resourceCulture);
            }
        }
        
        public static string Print_Receipt_DeliveryFee {
            get {
                return ResourceManager.GetString("Print_Receipt_DeliveryFee", resourceCulture);
            }
        }
        
        public static string Print_Receipt_DeliveryTime {
            get {
                return ResourceManager.GetString("Print_Receipt_DeliveryTime", resourceCulture);
            }
        }
        
        public static string Print_Receipt_DisCountAmt {
            get {
                return ResourceManager.GetString("Print_Receipt_DisCountAmt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_DisCountAmtPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_DisCountAmtPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_DocumentType {
            get {
                return ResourceManager.GetString("Print_Receipt_DocumentType", resourceCulture);
            }
        }
        
        public static string Print_Receipt_MemNo {
            get {
                return ResourceManager.GetString("Print_Receipt_MemNo", resourceCulture);
            }
        }
        
        public static string Print_Receipt_MemNoPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_MemNoPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_MemRV {
            get {
                return ResourceManager.GetString("Print_Receipt_MemRV", resourceCulture);
            }
        }
        
        public static string Print_Receipt_MemRVPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_MemRVPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_Name {
            get {
                return ResourceManager.GetString("Print_Receipt_Name", resourceCulture);
            }
        }
        
        public static string Print_Receipt_NormalAmt {
            get {
                return ResourceManager.GetString("Print_Receipt_NormalAmt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_NormalAmtPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_NormalAmtPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_Notes {
            get {
                return ResourceManager.GetString("Print_Receipt_Notes", resourceCulture);
            }
        }
        
        public static string Print_Receipt_NotesPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_NotesPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_OrderNo {
            get {
                return ResourceManager.GetString("Print_Receipt_OrderNo", resourceCulture);
            }
        }
        
        public static string Print_Receipt_OrderNoPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_OrderNoPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_OriAmt {
            get {
                return ResourceManager.GetString("Print_Receipt_OriAmt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_OriAmtPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_OriAmtPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_OriPrice {
            get {
                return ResourceManager.GetString("Print_Receipt_OriPrice", resourceCulture);
            }
        }
        
        public static string Print_Receipt_PayAmt {
            get {
                return ResourceManager.GetString("Print_Receipt_PayAmt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_PayMode {
            get {
                return ResourceManager.GetString("Print_Receipt_PayMode", resourceCulture);
            }
        }
        
        public static string Print_Receipt_PayModePoint {
            get {
                return ResourceManager.GetString("Print_Receipt_PayModePoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_PayPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_PayPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_PhoneNum {
            get {
                return ResourceManager.GetString("Print_Receipt_PhoneNum", resourceCulture);
            }
        }
        
        public static string Print_Receipt_PickupMethod {
            get {
                return ResourceManager.GetString("Print_Receipt_PickupMethod", resourceCulture);
            }
        }
        
        public static string Print_Receipt_PickUpTime {
            get {
                return ResourceManager.GetString("Print_Receipt_PickUpTime", resourceCulture);
            }
        }
        
        public static string Print_Receipt_PointFromat {
            get {
                return ResourceManager.GetString("Print_Receipt_PointFromat", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ProductNum {
            get {
                return ResourceManager.GetString("Print_Receipt_ProductNum", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ProductNumFormat {
            get {
                return ResourceManager.GetString("Print_Receipt_ProductNumFormat", resourceCulture);
            }
        }
        
        public static string Print_Receipt_Quanity {
            get {
                return ResourceManager.GetString("Print_Receipt_Quanity", resourceCulture);
            }
        }
        
        public static string Print_Receipt_QueneNum {
            get {
                return ResourceManager.GetString("Print_Receipt_QueneNum", resourceCulture);
            }
        }
        
        public static string Print_Receipt_QueneNumPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_QueneNumPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ReceiptBarcode {
            get {
                return ResourceManager.GetString("Print_Receipt_ReceiptBarcode", resourceCulture);
            }
        }
        
        public static string Print_Receipt_Refund {
            get {
                return ResourceManager.GetString("Print_Receipt_Refund", resourceCulture);
            }
        }
        
        public static string Print_Receipt_RemainCoupon {
            get {
                return ResourceManager.GetString("Print_Receipt_RemainCoupon", resourceCulture);
            }
        }
        
        public static string Print_Receipt_RemainCouponPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_RemainCouponPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_RemainPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_RemainPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_RemainPointWithPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_RemainPointWithPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_RoundAmt {
            get {
                return ResourceManager.GetString("Print_Receipt_RoundAmt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_RoundAmtPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_RoundAmtPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_SalePrice {
            get {
                return ResourceManager.GetString("Print_Receipt_SalePrice", resourceCulture);
            }
        }
        
        public static string Print_Receipt_SalesMan {
            get {
                return ResourceManager.GetString("Print_Receipt_SalesMan", resourceCulture);
            }
        }
        
        public static string Print_Receipt_SalesManPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_SalesManPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_SalesTime {
            get {
                return ResourceManager.GetString("Print_Receipt_SalesTime", resourceCulture);
            }
        }
        
        public static string Print_Receipt_SalesTimePoint {
            get {
                return ResourceManager.GetString("Print_Receipt_SalesTimePoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_SerialNum {
            get {
                return ResourceManager.GetString("Print_Receipt_SerialNum", resourceCulture);
            }
        }
        
        public static string Print_Receipt_SerialNumPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_SerialNumPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_Settle {
            get {
                return ResourceManager.GetString("Print_Receipt_Settle", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ShortProductName {
            get {
                return ResourceManager.GetString("Print_Receipt_ShortProductName", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ShowTxt {
            get {
                return ResourceManager.GetString("Print_Receipt_ShowTxt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_StoreName {
            get {
                return ResourceManager.GetString("Print_Receipt_StoreName", resourceCulture);
            }
        }
        
        public static string Print_Receipt_SubTotal {
            get {
                return ResourceManager.GetString("Print_Receipt_SubTotal", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ThisActualPayAmt {
            get {
                return ResourceManager.GetString("Print_Receipt_ThisActualPayAmt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ThisActualPayAmt1 {
            get {
                return ResourceManager.GetString("Print_Receipt_ThisActualPayAmt1", resourceCulture);
            }
        }
        
        public static string Print_Receipt_TotalAmt {
            get {
                return ResourceManager.GetString("Print_Receipt_TotalAmt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_UsePointNum {
            get {
                return ResourceManager.GetString("Print_Receipt_UsePointNum", resourceCulture);
            }
        }
        
        public static string Print_Receipt_UsePointNumPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_UsePointNumPoint", resourceCulture);
            }
        }
        
        public static string Print_Toast_SelectGoods {
            get {
                return ResourceManager.GetString("Print_Toast_SelectGoods", resourceCulture);
            }
        }
        
        public static string PrintedReceiptTypes {
            get {
                return ResourceManager.GetString("PrintedReceiptTypes", resourceCulture);
            }
        }
        
        public static string Printer_Settings {
            get {
                return ResourceManager.GetString("Printer_Settings", resourceCulture);
            }
        }
        
        public static string PrinterFormat1 {
            get {
                return ResourceManager.GetString("PrinterFormat1", resourceCulture);
            }
        }
        
        public static string PrinterSet1 {
            get {
                return ResourceManager.GetString("PrinterSet1", resourceCulture);
            }
        }
        
        public static string PrinterSet2 {
            get {
                return ResourceManager.GetString("PrinterSet2", resourceCulture);
            }
        }
        
        public static string PrinterSet3 {
            get {
                return ResourceManager.GetString("PrinterSet3", resourceCulture);
            }
        }
        
        public static string PrinterSet4 {
            get {
                return ResourceManager.GetString("PrinterSet4", resourceCulture);
            }
        }
        
        public static string PrinterSet5 {
            get {
                return ResourceManager.GetString("PrinterSet5", resourceCulture);
            }
        }
        
        public static string PrinterSet6 {
            get {
                return ResourceManager.GetString("PrinterSet6", resourceCulture);
            }
        }
        
        public static string PrinterSet7 {
            get {
                return ResourceManager.GetString("PrinterSet7", resourceCulture);
            }
        }
        
        public static string PrinterSet9 {
            get {
                return ResourceManager.GetString("PrinterSet9", resourceCulture);
            }
        }
        
        public static string PrinterSetBtn1 {
            get {
                return ResourceManager.GetString("PrinterSetBtn1", resourceCulture);
            }
        }
        
        public static string PrinterSetBtn2 {
            get {
                return ResourceManager.GetString("PrinterSetBtn2", resourceCulture);
            }
        }
        
        public static string PrinterSetBtn3 {
            get {
                return ResourceManager.GetString("PrinterSetBtn3", resourceCulture);
            }
        }
        
        public static string PrinterSetOpen1 {
            get {
                return ResourceManager.GetString("PrinterSetOpen1", resourceCulture);
            }
        }
        
        public static string PrinterSetOpen2 {
            get {
                return ResourceManager.GetString("PrinterSetOpen2", resourceCulture);
            }
        }
        
        public static string PrinterSetPrompt1 {
            get {
                return ResourceManager.GetString("PrinterSetPrompt1", resourceCulture);
            }
        }
        
        public static string PrinterSetPrompt2 {
            get {
                return ResourceManager.GetString("PrinterSetPrompt2", resourceCulture);
            }
        }
        
        public static string PrinterSetPrompt3 {
            get {
                return ResourceManager.GetString("PrinterSetPrompt3", resourceCulture);
            }
        }
        
        public static string PrinterSetting {
            get {
                return ResourceManager.GetString("PrinterSetting", resourceCulture);
            }
        }
        
        public static string PrinterSetTitle1 {
            get {
                return ResourceManager.GetString("PrinterSetTitle1", resourceCulture);
            }
        }
        
        public static string PrinterSetTitle2 {
            get {
                return ResourceManager.GetString("PrinterSetTitle2", resourceCulture);
            }
        }
        
        public static string PrinterSetTitle3 {
            get {
                return ResourceManager.GetString("PrinterSetTitle3", resourceCulture);
            }
        }
        
        public static string PrinterType1 {
            get {
                return ResourceManager.GetString("PrinterType1", resourceCulture);
            }
        }
        
        public static string PrinterType2 {
            get {
                return ResourceManager.GetString("PrinterType2", resourceCulture);
            }
        }
        
        public static string PrinterType3 {
            get {
                return ResourceManager.GetString("PrinterType3", resourceCulture);
            }
        }
        
        public static string PrinterType4 {
            get {
                return ResourceManager.GetString("PrinterType4", resourceCulture);
            }
        }
        
        public static string PrinterTypeCont1 {
            get {
                return ResourceManager.GetString("PrinterTypeCont1", resourceCulture);
            }
        }
        
        public static string PrinterTypeCont2 {
            get {
                return ResourceManager.GetString("PrinterTypeCont2", resourceCulture);
            }
        }
        
        public static string PrinterTypeCont3 {
            get {
                return ResourceManager.GetString("PrinterTypeCont3", resourceCulture);
            }
        }
        
        public static string PrintFormat {
            get {
                return ResourceManager.GetString("PrintFormat", resourceCulture);
            }
        }
        
        public static string PrintLabels {
            get {
                return ResourceManager.GetString("PrintLabels", resourceCulture);
            }
        }
        
        public static string PrintLabels1 {
            get {
                return ResourceManager.GetString("PrintLabels1", resourceCulture);
            }
        }
        
        public static string PrintPreBag {
            get {
                return ResourceManager.GetString("PrintPreBag", resourceCulture);
            }
        }
        
        public static string PrintPriceLabel {
            get {
                return ResourceManager.GetString("PrintPriceLabel", resourceCulture);
            }
        }
        
        public static string Product_GetOrder_ClearAll {
            get {
                return ResourceManager.GetString("Product_GetOrder_ClearAll", resourceCulture);
            }
        }
        
        public static string Product_Information {
            get {
                return ResourceManager.GetString("Product_Information", resourceCulture);
            }
        }
        
        public static string Product_name {
            get {
                return ResourceManager.GetString("Product_name", resourceCulture);
            }
        }
        
        public static string Product_NameBarcode {
            get {
                return ResourceManager.GetString("Product_NameBarcode", resourceCulture);
            }
        }
        
        public static string Product_ProductListTipSentence {
            get {
                return ResourceManager.GetString("Product_ProductListTipSentence", resourceCulture);
            }
        }
        
        public static string Product_ranking {
            get {
                return ResourceManager.GetString("Product_ranking", resourceCulture);
            }
        }
        
        public static string ProductBarcode {
            get {
                return ResourceManager.GetString("ProductBarcode", resourceCulture);
            }
        }
        
        public static string ProductCategories {
            get {
                return ResourceManager.GetString("ProductCategories", resourceCulture);
            }
        }
        
        public static string ProductCategories1 {
            get {
                return ResourceManager.GetString("ProductCategories1", resourceCulture);
            }
        }
        
        public static string ProductCategory {
            get {
                return ResourceManager.GetString("ProductCategory", resourceCulture);
            }
        }
        
        public static string ProductCheck1 {
            get {
                return ResourceManager.GetString("ProductCheck1", resourceCulture);
            }
        }
        
        public static string ProductCheck2 {
            get {
                return ResourceManager.GetString("ProductCheck2", resourceCulture);
            }
        }
        
        public static string ProductCheck3 {
            get {
                return ResourceManager.GetString("ProductCheck3", resourceCulture);
            }
        }
        
        public static string ProductCheck4 {
            get {
                return ResourceManager.GetString("ProductCheck4", resourceCulture);
            }
        }
        
        public static string ProductCheckTip1 {
            get {
                return ResourceManager.GetString("ProductCheckTip1", resourceCulture);
            }
        }
        
        public static string ProductCurrentPrice {
            get {
                return ResourceManager.GetString("ProductCurrentPrice", resourceCulture);
            }
        }
        
        public static string ProductDetail1 {
            get {
                return ResourceManager.GetString("ProductDetail1", resourceCulture);
            }
        }
        
        public static string ProductDetail10 {
            get {
                return ResourceManager.GetString("ProductDetail10", resourceCulture);
            }
        }
        
        public static string ProductDetail11 {
            get {
                return ResourceManager.GetString("ProductDetail11", resourceCulture);
            }
        }
        
        public static string ProductDetail2 {
            get {
                return ResourceManager.GetString("ProductDetail2", resourceCulture);
            }
        }
        
        public static string ProductDetail3 {
            get {
                return ResourceManager.GetString("ProductDetail3", resourceCulture);
            }
        }
        
        public static string ProductDetail4 {
            get {
                return ResourceManager.GetString("ProductDetail4", resourceCulture);
            }
        }
        
        public static string ProductDetail5 {
            get {
                return ResourceManager.GetString("ProductDetail5", resourceCulture);
            }
        }
        
        public static string ProductDetail6 {
            get {
                return ResourceManager.GetString("ProductDetail6", resourceCulture);
            }
        }
        
        public static string ProductDetail7 {
            get {
                return ResourceManager.GetString("ProductDetail7", resourceCulture);
            }
        }
        
        public static string ProductDetail8 {
            get {
                return ResourceManager.GetString("ProductDetail8", resourceCulture);
            }
        }
        
        public static string ProductDetail9 {
            get {
                return ResourceManager.GetString("ProductDetail9", resourceCulture);
            }
        }
        
        public static string ProductDetails {
            get {
                return ResourceManager.GetString("ProductDetails", resourceCulture);
            }
        }
        
        public static string ProductDetailTip1 {
            get {
                return ResourceManager.GetString("ProductDetailTip1", resourceCulture);
            }
        }
        
        public static string ProductDetailTip2 {
            get {
                return ResourceManager.GetString("ProductDetailTip2", resourceCulture);
            }
        }
        
        public static string ProductGetOrderTip {
            get {
                return ResourceManager.GetString("ProductGetOrderTip", resourceCulture);
            }
        }
        
        public static string ProductionDate {
            get {
                return ResourceManager.GetString("ProductionDate", resourceCulture);
            }
        }
        
        public static string ProductIssuedView1 {
            get {
                return ResourceManager.GetString("ProductIssuedView1", resourceCulture);
            }
        }
        
        public static string ProductIssuedView2 {
            get {
                return ResourceManager.GetString("ProductIssuedView2", resourceCulture);
            }
        }
        
        public static string ProductLabel {
            get {
                return ResourceManager.GetString("ProductLabel", resourceCulture);
            }
        }
        
        public static string ProductList_listbutton1 {
            get {
                return ResourceManager.GetString("ProductList_listbutton1", resourceCulture);
            }
        }
        
        public static string ProductListFormat1 {
            get {
                return ResourceManager.GetString("ProductListFormat1", resourceCulture);
            }
        }
        
        public static string ProductListFormat2 {
            get {
                return ResourceManager.GetString("ProductListFormat2", resourceCulture);
            }
        }
        
        public static string ProductListFormat3 {
            get {
                return ResourceManager.GetString("ProductListFormat3", resourceCulture);
            }
        }
        
        public static string ProductListFromat4 {
            get {
                return ResourceManager.GetString("ProductListFromat4", resourceCulture);
            }
        }
        
        public static string ProductListSentence1 {
            get {
                return ResourceManager.GetString("ProductListSentence1", resourceCulture);
            }
        }
        
        public static string ProductMain1 {
            get {
                return ResourceManager.GetString("ProductMain1", resourceCulture);
            }
        }
        
        public static string ProductMain2 {
            get {
                return ResourceManager.GetString("ProductMain2", resourceCulture);
            }
        }
        
        public static string ProductMain3 {
            get {
                return ResourceManager.GetString("ProductMain3", resourceCulture);
            }
        }
        
        public static string ProductPackList1 {
            get {
                return ResourceManager.GetString("ProductPackList1", resourceCulture);
            }
        }
        
        public static string ProductPackList2 {
            get {
                return ResourceManager.GetString("ProductPackList2", resourceCulture);
            }
        }
        
        public static string ProductPackList3 {
            get {
                return ResourceManager.GetString("ProductPackList3", resourceCulture);
            }
        }
        
        public static string ProductPackList4 {
            get {
                return ResourceManager.GetString("ProductPackList4", resourceCulture);
            }
        }
        
        public static string ProductPackList5 {
            get {
                return ResourceManager.GetString("ProductPackList5", resourceCulture);
            }
        }
        
        public static string ProductPackList6 {
            get {
                return ResourceManager.GetString("ProductPackList6", resourceCulture);
            }
        }
    }
}
