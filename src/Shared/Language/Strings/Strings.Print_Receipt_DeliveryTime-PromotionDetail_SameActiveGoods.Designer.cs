namespace Shared.Language.Strings {
    public partial class Strings {
        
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

        public static string PrintCount {
            get {
                return ResourceManager.GetString("PrintCount", resourceCulture);
            }
        }

        public static string PrintDirection {
            get {
                return ResourceManager.GetString("PrintDirection", resourceCulture);
            }
        }
        
        public static string PrintedReceiptTypes {
            get {
                return ResourceManager.GetString("PrintedReceiptTypes", resourceCulture);
            }
        }
        
        public static string Printer_LabelType_PrePackaged {
            get {
                return ResourceManager.GetString("Printer_LabelType_PrePackaged", resourceCulture);
            }
        }
        
        public static string Printer_LabelType_PriceTag {
            get {
                return ResourceManager.GetString("Printer_LabelType_PriceTag", resourceCulture);
            }
        }
        
        public static string Printer_LabelType_Tag {
            get {
                return ResourceManager.GetString("Printer_LabelType_Tag", resourceCulture);
            }
        }
        
        public static string Printer_SelectPrintType {
            get {
                return ResourceManager.GetString("Printer_SelectPrintType", resourceCulture);
            }
        }
        
        public static string Printer_Settings {
            get {
                return ResourceManager.GetString("Printer_Settings", resourceCulture);
            }
        }
        
        public static string PrinterAdaptedModels {
            get {
                return ResourceManager.GetString("PrinterAdaptedModels", resourceCulture);
            }
        }
        
        public static string PrinterAdded {
            get {
                return ResourceManager.GetString("PrinterAdded", resourceCulture);
            }
        }
        
        public static string PrinterAddFailed {
            get {
                return ResourceManager.GetString("PrinterAddFailed", resourceCulture);
            }
        }
        
        public static string PrinterCheckNotice {
            get {
                return ResourceManager.GetString("PrinterCheckNotice", resourceCulture);
            }
        }
        
        public static string PrinterFormat1 {
            get {
                return ResourceManager.GetString("PrinterFormat1", resourceCulture);
            }
        }
        
        public static string PrinterModified {
            get {
                return ResourceManager.GetString("PrinterModified", resourceCulture);
            }
        }
        
        public static string PrinterModifyFailed {
            get {
                return ResourceManager.GetString("PrinterModifyFailed", resourceCulture);
            }
        }
        
        public static string PrinterName {
            get {
                return ResourceManager.GetString("PrinterName", resourceCulture);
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
        
        public static string PrinterSet8 {
            get {
                return ResourceManager.GetString("PrinterSet8", resourceCulture);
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
        
        public static string PrinterType1_Desc {
            get {
                return ResourceManager.GetString("PrinterType1_Desc", resourceCulture);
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
        
        public static string PrintProduct {
            get {
                return ResourceManager.GetString("PrintProduct", resourceCulture);
            }
        }
        
        public static string PrintShareCode {
            get {
                return ResourceManager.GetString("PrintShareCode", resourceCulture);
            }
        }
        
        public static string PrintShelf {
            get {
                return ResourceManager.GetString("PrintShelf", resourceCulture);
            }
        }
        
        public static string Printtemplate {
            get {
                return ResourceManager.GetString("Printtemplate", resourceCulture);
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
        
        public static string ProductDiscount {
            get {
                return ResourceManager.GetString("ProductDiscount", resourceCulture);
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
        
        public static string ProductLabelTemplate {
            get {
                return ResourceManager.GetString("ProductLabelTemplate", resourceCulture);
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

        public static string ProductManager_msg1 {
            get {
                return ResourceManager.GetString("ProductManager_msg1", resourceCulture);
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
        
        public static string ProductPrice {
            get {
                return ResourceManager.GetString("ProductPrice", resourceCulture);
            }
        }
        
        public static string ProductQuantity {
            get {
                return ResourceManager.GetString("ProductQuantity", resourceCulture);
            }
        }
        
        public static string ProductReport {
            get {
                return ResourceManager.GetString("ProductReport", resourceCulture);
            }
        }
        
        public static string ProductSalesVolume {
            get {
                return ResourceManager.GetString("ProductSalesVolume", resourceCulture);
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

        public static string Promotion {
            get {
                return ResourceManager.GetString("Promotion", resourceCulture);
            }
        }
        
        public static string Promotion_DescFormat1 {
            get {
                return ResourceManager.GetString("Promotion_DescFormat1", resourceCulture);
            }
        }
        
        public static string PromotionActivityEndedTitle1 {
            get {
                return ResourceManager.GetString("PromotionActivityEndedTitle1", resourceCulture);
            }
        }

        public static string PromotionActivityEndedTitle2 {
            get {
                return ResourceManager.GetString("PromotionActivityEndedTitle2", resourceCulture);
            }
        }

        public static string PromotionActivityEndedTitleEnded {
            get {
                return ResourceManager.GetString("PromotionActivityEndedTitleEnded", resourceCulture);
            }
        }

        public static string PromotionActivityEndedTitlePrefix {
            get {
                return ResourceManager.GetString("PromotionActivityEndedTitlePrefix", resourceCulture);
            }
        }
        
        public static string PromotionActivityEndedTitleSuffix {
            get {
                return ResourceManager.GetString("PromotionActivityEndedTitleSuffix", resourceCulture);
            }
        }

        public static string PromotionComposition {
            get {
                return ResourceManager.GetString("PromotionComposition", resourceCulture);
            }
        }

        public static string PromotionDetail_ActiveGoods {
            get {
                return ResourceManager.GetString("PromotionDetail_ActiveGoods", resourceCulture);
            }
        }

        public static string PromotionDetail_BrandName {
            get {
                return ResourceManager.GetString("PromotionDetail_BrandName", resourceCulture);
            }
        }

        public static string PromotionDetail_CategoryName {
            get {
                return ResourceManager.GetString("PromotionDetail_CategoryName", resourceCulture);
            }
        }

        public static string PromotionDetail_CurrencyFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_CurrencyFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_CycleDefaultFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_CycleDefaultFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_CycleDonationFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_CycleDonationFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_CycleFixedFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_CycleFixedFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_CycleOnePriceFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_CycleOnePriceFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_CycleRateFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_CycleRateFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_CycleSpecialFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_CycleSpecialFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_DailyAvailable {
            get {
                return ResourceManager.GetString("PromotionDetail_DailyAvailable", resourceCulture);
            }
        }

        public static string PromotionDetail_DaySuffixFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_DaySuffixFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_DeductedPrice {
            get {
                return ResourceManager.GetString("PromotionDetail_DeductedPrice", resourceCulture);
            }
        }

        public static string PromotionDetail_DifferentActiveGoods {
            get {
                return ResourceManager.GetString("PromotionDetail_DifferentActiveGoods", resourceCulture);
            }
        }

        public static string PromotionDetail_DiscountAmount {
            get {
                return ResourceManager.GetString("PromotionDetail_DiscountAmount", resourceCulture);
            }
        }

        public static string PromotionDetail_DiscountFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_DiscountFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_DiscountPrice {
            get {
                return ResourceManager.GetString("PromotionDetail_DiscountPrice", resourceCulture);
            }
        }

        public static string PromotionDetail_DiscountTitle {
            get {
                return ResourceManager.GetString("PromotionDetail_DiscountTitle", resourceCulture);
            }
        }

        public static string PromotionDetail_LadderDefaultFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_LadderDefaultFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_LadderDonationFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_LadderDonationFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_LadderFixedFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_LadderFixedFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_LadderOnePriceFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_LadderOnePriceFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_LadderRateFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_LadderRateFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_LadderSpecialFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_LadderSpecialFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_ListSeparator {
            get {
                return ResourceManager.GetString("PromotionDetail_ListSeparator", resourceCulture);
            }
        }

        public static string PromotionDetail_MonthAvailableFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_MonthAvailableFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_OriginPrice {
            get {
                return ResourceManager.GetString("PromotionDetail_OriginPrice", resourceCulture);
            }
        }

        public static string PromotionDetail_PartialGoodsFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_PartialGoodsFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_ProductName {
            get {
                return ResourceManager.GetString("PromotionDetail_ProductName", resourceCulture);
            }
        }

        public static string PromotionDetail_RuleIndexFormat {
            get {
                return ResourceManager.GetString("PromotionDetail_RuleIndexFormat", resourceCulture);
            }
        }

        public static string PromotionDetail_SameActiveGoods {
            get {
                return ResourceManager.GetString("PromotionDetail_SameActiveGoods", resourceCulture);
            }
        }
    }
}
