namespace OEM.Themes.Resources.Strings {
    using System;
    
    
    public partial class Strings {
        
        public static global::System.String BarCodeBalanceTip16 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip16", resourceCulture);
            }
        }
        public static global::System.String BarCodeBalanceTip17 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip17", resourceCulture);
            }
        }
        public static global::System.String BarCodeBalanceTip18 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip18", resourceCulture);
            }
        }
        public static global::System.String BarCodeBalanceTip2 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip2", resourceCulture);
            }
        }
        public static global::System.String BarCodeBalanceTip3 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip3", resourceCulture);
            }
        }
        public static global::System.String BarCodeBalanceTip4 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip4", resourceCulture);
            }
        }
        public static global::System.String BarCodeBalanceTip5 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip5", resourceCulture);
            }
        }
        public static global::System.String BarCodeBalanceTip6 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip6", resourceCulture);
            }
        }
        public static global::System.String BarCodeBalanceTip7 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip7", resourceCulture);
            }
        }
        public static global::System.String BarCodeBalanceTip8 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip8", resourceCulture);
            }
        }
        public static global::System.String BarCodeBalanceTip9 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip9", resourceCulture);
            }
        }
        public static global::System.String BarCodeIssuedBtn {
            get {
                return ResourceManager.GetString("BarCodeIssuedBtn", resourceCulture);
            }
        }
        public static global::System.String BarCodeIssuedView1 {
            get {
                return ResourceManager.GetString("BarCodeIssuedView1", resourceCulture);
            }
        }
        public static global::System.String BarCodeIssuedView3 {
            get {
                return ResourceManager.GetString("BarCodeIssuedView3", resourceCulture);
            }
        }
        public static global::System.String BarcodeScale_List {
            get {
                return ResourceManager.GetString("BarcodeScale_List", resourceCulture);
            }
        }
        public static global::System.String BarcodeScale_Name {
            get {
                return ResourceManager.GetString("BarcodeScale_Name", resourceCulture);
            }
        }
        public static global::System.String BarcodeScaleTip1 {
            get {
                return ResourceManager.GetString("BarcodeScaleTip1", resourceCulture);
            }
        }
        public static global::System.String BarcodeScaleView1 {
            get {
                return ResourceManager.GetString("BarcodeScaleView1", resourceCulture);
            }
        }
        public static global::System.String Basic_Settings {
            get {
                return ResourceManager.GetString("Basic_Settings", resourceCulture);
            }
        }
        public static global::System.String Batch {
            get {
                return ResourceManager.GetString("Batch", resourceCulture);
            }
        }
        public static global::System.String BatchAdd {
            get {
                return ResourceManager.GetString("BatchAdd", resourceCulture);
            }
        }
        public static global::System.String BatchAddBtn {
            get {
                return ResourceManager.GetString("BatchAddBtn", resourceCulture);
            }
        }
        public static global::System.String BatchAddNum {
            get {
                return ResourceManager.GetString("BatchAddNum", resourceCulture);
            }
        }
        public static global::System.String BatchAddProFormat1 {
            get {
                return ResourceManager.GetString("BatchAddProFormat1", resourceCulture);
            }
        }
        public static global::System.String BatchAddProFormat2 {
            get {
                return ResourceManager.GetString("BatchAddProFormat2", resourceCulture);
            }
        }
        public static global::System.String BatchAddProFormat3 {
            get {
                return ResourceManager.GetString("BatchAddProFormat3", resourceCulture);
            }
        }
        public static global::System.String BatchAddProTip1 {
            get {
                return ResourceManager.GetString("BatchAddProTip1", resourceCulture);
            }
        }
        public static global::System.String BatchAddProTip10 {
            get {
                return ResourceManager.GetString("BatchAddProTip10", resourceCulture);
            }
        }
        public static global::System.String BatchAddProTip11 {
            get {
                return ResourceManager.GetString("BatchAddProTip11", resourceCulture);
            }
        }
        public static global::System.String BatchAddProTip2 {
            get {
                return ResourceManager.GetString("BatchAddProTip2", resourceCulture);
            }
        }
        public static global::System.String BatchAddProTip3 {
            get {
                return ResourceManager.GetString("BatchAddProTip3", resourceCulture);
            }
        }
        public static global::System.String BatchAddProTip4 {
            get {
                return ResourceManager.GetString("BatchAddProTip4", resourceCulture);
            }
        }
        public static global::System.String BatchAddProTip5 {
            get {
                return ResourceManager.GetString("BatchAddProTip5", resourceCulture);
            }
        }
        public static global::System.String BatchAddProTip6 {
            get {
                return ResourceManager.GetString("BatchAddProTip6", resourceCulture);
            }
        }
        public static global::System.String BatchAddProTip7 {
            get {
                return ResourceManager.GetString("BatchAddProTip7", resourceCulture);
            }
        }
        public static global::System.String BatchAddProTip8 {
            get {
                return ResourceManager.GetString("BatchAddProTip8", resourceCulture);
            }
        }
        public static global::System.String BatchAddProTip9 {
            get {
                return ResourceManager.GetString("BatchAddProTip9", resourceCulture);
            }
        }
        public static global::System.String BatchCancel1 {
            get {
                return ResourceManager.GetString("BatchCancel1", resourceCulture);
            }
        }
        public static global::System.String BatchCancelTip1 {
            get {
                return ResourceManager.GetString("BatchCancelTip1", resourceCulture);
            }
        }
        public static global::System.String BatchCancelTip2 {
            get {
                return ResourceManager.GetString("BatchCancelTip2", resourceCulture);
            }
        }
        public static global::System.String BatchCancelTip3 {
            get {
                return ResourceManager.GetString("BatchCancelTip3", resourceCulture);
            }
        }
        public static global::System.String BatchDelete {
            get {
                return ResourceManager.GetString("BatchDelete", resourceCulture);
            }
        }
        public static global::System.String BatchInBoundTip1 {
            get {
                return ResourceManager.GetString("BatchInBoundTip1", resourceCulture);
            }
        }
        public static global::System.String BatchInfo1 {
            get {
                return ResourceManager.GetString("BatchInfo1", resourceCulture);
            }
        }
        public static global::System.String BatchInfo2 {
            get {
                return ResourceManager.GetString("BatchInfo2", resourceCulture);
            }
        }
        public static global::System.String BatchInfo3 {
            get {
                return ResourceManager.GetString("BatchInfo3", resourceCulture);
            }
        }
        public static global::System.String BatchInStockT1 {
            get {
                return ResourceManager.GetString("BatchInStockT1", resourceCulture);
            }
        }
        public static global::System.String BatchInStockT2 {
            get {
                return ResourceManager.GetString("BatchInStockT2", resourceCulture);
            }
        }
        public static global::System.String BatchInStockTip1 {
            get {
                return ResourceManager.GetString("BatchInStockTip1", resourceCulture);
            }
        }
        public static global::System.String BatchInStockTip2 {
            get {
                return ResourceManager.GetString("BatchInStockTip2", resourceCulture);
            }
        }
        public static global::System.String BatchInStockTip3 {
            get {
                return ResourceManager.GetString("BatchInStockTip3", resourceCulture);
            }
        }
        public static global::System.String BatchNo {
            get {
                return ResourceManager.GetString("BatchNo", resourceCulture);
            }
        }
        public static global::System.String BatchNoExpireTip1 {
            get {
                return ResourceManager.GetString("BatchNoExpireTip1", resourceCulture);
            }
        }
        public static global::System.String BatchNoExpireTip2 {
            get {
                return ResourceManager.GetString("BatchNoExpireTip2", resourceCulture);
            }
        }
        public static global::System.String BatchNoExpireTip3 {
            get {
                return ResourceManager.GetString("BatchNoExpireTip3", resourceCulture);
            }
        }
        public static global::System.String BatchNoExpireWarn2 {
            get {
                return ResourceManager.GetString("BatchNoExpireWarn2", resourceCulture);
            }
        }
        public static global::System.String BatchNoExpireWarn3 {
            get {
                return ResourceManager.GetString("BatchNoExpireWarn3", resourceCulture);
            }
        }
        public static global::System.String BatchNoExpireWarn4 {
            get {
                return ResourceManager.GetString("BatchNoExpireWarn4", resourceCulture);
            }
        }
        public static global::System.String BatchNoExpireWarn5 {
            get {
                return ResourceManager.GetString("BatchNoExpireWarn5", resourceCulture);
            }
        }
        public static global::System.String BatchNoExpireWarn6 {
            get {
                return ResourceManager.GetString("BatchNoExpireWarn6", resourceCulture);
            }
        }
        public static global::System.String BatchOutStockTip1 {
            get {
                return ResourceManager.GetString("BatchOutStockTip1", resourceCulture);
            }
        }
        public static global::System.String BatchOutStockTip2 {
            get {
                return ResourceManager.GetString("BatchOutStockTip2", resourceCulture);
            }
        }
        public static global::System.String BatchOutStockTip3 {
            get {
                return ResourceManager.GetString("BatchOutStockTip3", resourceCulture);
            }
        }
        public static global::System.String BatchOutStockTip4 {
            get {
                return ResourceManager.GetString("BatchOutStockTip4", resourceCulture);
            }
        }
        public static global::System.String BatchSelected1 {
            get {
                return ResourceManager.GetString("BatchSelected1", resourceCulture);
            }
        }
        public static global::System.String BatchSelected2 {
            get {
                return ResourceManager.GetString("BatchSelected2", resourceCulture);
            }
        }
        public static global::System.String BatchSelectedToast1 {
            get {
                return ResourceManager.GetString("BatchSelectedToast1", resourceCulture);
            }
        }
        public static global::System.String BaudRate {
            get {
                return ResourceManager.GetString("BaudRate", resourceCulture);
            }
        }
        public static global::System.String Bind {
            get {
                return ResourceManager.GetString("Bind", resourceCulture);
            }
        }
        public static global::System.String BottomWithoutWeigh {
            get {
                return ResourceManager.GetString("BottomWithoutWeigh", resourceCulture);
            }
        }
        public static global::System.String Brand {
            get {
                return ResourceManager.GetString("Brand", resourceCulture);
            }
        }
        public static global::System.String Brand_and_Model {
            get {
                return ResourceManager.GetString("Brand_and_Model", resourceCulture);
            }
        }
        public static global::System.String BrandName {
            get {
                return ResourceManager.GetString("BrandName", resourceCulture);
            }
        }
        public static global::System.String BrandName1 {
            get {
                return ResourceManager.GetString("BrandName1", resourceCulture);
            }
        }
        public static global::System.String Business_Summary {
            get {
                return ResourceManager.GetString("Business_Summary", resourceCulture);
            }
        }
        public static global::System.String CanAdjustLabelSortText {
            get {
                return ResourceManager.GetString("CanAdjustLabelSortText", resourceCulture);
            }
        }
        public static global::System.String Cancel_Download {
            get {
                return ResourceManager.GetString("Cancel_Download", resourceCulture);
            }
        }
        public static global::System.String CancelBtn {
            get {
                return ResourceManager.GetString("CancelBtn", resourceCulture);
            }
        }
        public static global::System.String CancelCollection {
            get {
                return ResourceManager.GetString("CancelCollection", resourceCulture);
            }
        }
        public static global::System.String CanMultiSelect {
            get {
                return ResourceManager.GetString("CanMultiSelect", resourceCulture);
            }
        }
        public static global::System.String CannotOfflinePayTip1 {
            get {
                return ResourceManager.GetString("CannotOfflinePayTip1", resourceCulture);
            }
        }
        public static global::System.String Card_Balance {
            get {
                return ResourceManager.GetString("Card_Balance", resourceCulture);
            }
        }
        public static global::System.String CardReader {
            get {
                return ResourceManager.GetString("CardReader", resourceCulture);
            }
        }
        public static global::System.String CardReaderType {
            get {
                return ResourceManager.GetString("CardReaderType", resourceCulture);
            }
        }
        public static global::System.String Case {
            get {
                return ResourceManager.GetString("Case", resourceCulture);
            }
        }
        public static global::System.String CaseProduct {
            get {
                return ResourceManager.GetString("CaseProduct", resourceCulture);
            }
        }
        public static global::System.String Cash {
            get {
                return ResourceManager.GetString("Cash", resourceCulture);
            }
        }
        public static global::System.String Cash_Drawer_Amount {
            get {
                return ResourceManager.GetString("Cash_Drawer_Amount", resourceCulture);
            }
        }
        public static global::System.String Cash2thConfirm {
            get {
                return ResourceManager.GetString("Cash2thConfirm", resourceCulture);
            }
        }
        public static global::System.String CashBox {
            get {
                return ResourceManager.GetString("CashBox", resourceCulture);
            }
        }
        public static global::System.String CashBox1 {
            get {
                return ResourceManager.GetString("CashBox1", resourceCulture);
            }
        }
        public static global::System.String CashBox2 {
            get {
                return ResourceManager.GetString("CashBox2", resourceCulture);
            }
        }
        public static global::System.String CashBoxOriAmount {
            get {
                return ResourceManager.GetString("CashBoxOriAmount", resourceCulture);
            }
        }
        public static global::System.String CashBoxOV {
            get {
                return ResourceManager.GetString("CashBoxOV", resourceCulture);
            }
        }
        public static global::System.String CashBoxRV {
            get {
                return ResourceManager.GetString("CashBoxRV", resourceCulture);
            }
        }
        public static global::System.String CashBoxSentence {
            get {
                return ResourceManager.GetString("CashBoxSentence", resourceCulture);
            }
        }
        public static global::System.String CashBoxTip {
            get {
                return ResourceManager.GetString("CashBoxTip", resourceCulture);
            }
        }
        public static global::System.String Cashier {
            get {
                return ResourceManager.GetString("Cashier", resourceCulture);
            }
        }
        public static global::System.String CashierSet1 {
            get {
                return ResourceManager.GetString("CashierSet1", resourceCulture);
            }
        }
        public static global::System.String CashierSet11 {
            get {
                return ResourceManager.GetString("CashierSet11", resourceCulture);
            }
        }
        public static global::System.String CashierSet12 {
            get {
                return ResourceManager.GetString("CashierSet12", resourceCulture);
            }
        }
        public static global::System.String CashierSet14 {
            get {
                return ResourceManager.GetString("CashierSet14", resourceCulture);
            }
        }
        public static global::System.String CashierSet15 {
            get {
                return ResourceManager.GetString("CashierSet15", resourceCulture);
            }
        }
        public static global::System.String CashierSet16 {
            get {
                return ResourceManager.GetString("CashierSet16", resourceCulture);
            }
        }
        public static global::System.String CashierSet2 {
            get {
                return ResourceManager.GetString("CashierSet2", resourceCulture);
            }
        }
        public static global::System.String CashierSet3 {
            get {
                return ResourceManager.GetString("CashierSet3", resourceCulture);
            }
        }
        public static global::System.String CashierSet4 {
            get {
                return ResourceManager.GetString("CashierSet4", resourceCulture);
            }
        }
        public static global::System.String CashierSet5 {
            get {
                return ResourceManager.GetString("CashierSet5", resourceCulture);
            }
        }
        public static global::System.String CashierSet6 {
            get {
                return ResourceManager.GetString("CashierSet6", resourceCulture);
            }
        }
        public static global::System.String CashierSet7 {
            get {
                return ResourceManager.GetString("CashierSet7", resourceCulture);
            }
        }
        public static global::System.String CashierSet8 {
            get {
                return ResourceManager.GetString("CashierSet8", resourceCulture);
            }
        }
        public static global::System.String CashierSet9 {
            get {
                return ResourceManager.GetString("CashierSet9", resourceCulture);
            }
        }
        public static global::System.String CashierSetCom4 {
            get {
                return ResourceManager.GetString("CashierSetCom4", resourceCulture);
            }
        }
        public static global::System.String CashierSetCom5 {
            get {
                return ResourceManager.GetString("CashierSetCom5", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont1 {
            get {
                return ResourceManager.GetString("CashierSetCont1", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont10 {
            get {
                return ResourceManager.GetString("CashierSetCont10", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont11 {
            get {
                return ResourceManager.GetString("CashierSetCont11", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont12 {
            get {
                return ResourceManager.GetString("CashierSetCont12", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont13 {
            get {
                return ResourceManager.GetString("CashierSetCont13", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont14 {
            get {
                return ResourceManager.GetString("CashierSetCont14", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont15 {
            get {
                return ResourceManager.GetString("CashierSetCont15", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont16 {
            get {
                return ResourceManager.GetString("CashierSetCont16", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont17 {
            get {
                return ResourceManager.GetString("CashierSetCont17", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont18 {
            get {
                return ResourceManager.GetString("CashierSetCont18", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont19 {
            get {
                return ResourceManager.GetString("CashierSetCont19", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont2 {
            get {
                return ResourceManager.GetString("CashierSetCont2", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont3 {
            get {
                return ResourceManager.GetString("CashierSetCont3", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont4 {
            get {
                return ResourceManager.GetString("CashierSetCont4", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont5 {
            get {
                return ResourceManager.GetString("CashierSetCont5", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont6 {
            get {
                return ResourceManager.GetString("CashierSetCont6", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont7 {
            get {
                return ResourceManager.GetString("CashierSetCont7", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont8 {
            get {
                return ResourceManager.GetString("CashierSetCont8", resourceCulture);
            }
        }
        public static global::System.String CashierSetCont9 {
            get {
                return ResourceManager.GetString("CashierSetCont9", resourceCulture);
            }
        }
        public static global::System.String CashierSetT1 {
            get {
                return ResourceManager.GetString("CashierSetT1", resourceCulture);
            }
        }
        public static global::System.String CashierSetT2 {
            get {
                return ResourceManager.GetString("CashierSetT2", resourceCulture);
            }
        }
        public static global::System.String CashierSetT3 {
            get {
                return ResourceManager.GetString("CashierSetT3", resourceCulture);
            }
        }
        public static global::System.String CashierSetT4 {
            get {
                return ResourceManager.GetString("CashierSetT4", resourceCulture);
            }
        }
        public static global::System.String CashierSetT5 {
            get {
                return ResourceManager.GetString("CashierSetT5", resourceCulture);
            }
        }
        public static global::System.String CashierSetToast1 {
            get {
                return ResourceManager.GetString("CashierSetToast1", resourceCulture);
            }
        }
        public static global::System.String CashierSetToast2 {
            get {
                return ResourceManager.GetString("CashierSetToast2", resourceCulture);
            }
        }
        public static global::System.String CashierSetToast3 {
            get {
                return ResourceManager.GetString("CashierSetToast3", resourceCulture);
            }
        }
        public static global::System.String CashierSetToast4 {
            get {
                return ResourceManager.GetString("CashierSetToast4", resourceCulture);
            }
        }
        public static global::System.String CashierSetToast5 {
            get {
                return ResourceManager.GetString("CashierSetToast5", resourceCulture);
            }
        }
        public static global::System.String CashierSetToast6 {
            get {
                return ResourceManager.GetString("CashierSetToast6", resourceCulture);
            }
        }
        public static global::System.String CashPay_Sentence {
            get {
                return ResourceManager.GetString("CashPay_Sentence", resourceCulture);
            }
        }
        public static global::System.String CashPayFast {
            get {
                return ResourceManager.GetString("CashPayFast", resourceCulture);
            }
        }
        public static global::System.String CashPayment1 {
            get {
                return ResourceManager.GetString("CashPayment1", resourceCulture);
            }
        }
        public static global::System.String CashRegister {
            get {
                return ResourceManager.GetString("CashRegister", resourceCulture);
            }
        }
        public static global::System.String CashRegisterReceiptTemplate {
            get {
                return ResourceManager.GetString("CashRegisterReceiptTemplate", resourceCulture);
            }
        }
        public static global::System.String CashViewToast {
            get {
                return ResourceManager.GetString("CashViewToast", resourceCulture);
            }
        }
        public static global::System.String CashViewToast1 {
            get {
                return ResourceManager.GetString("CashViewToast1", resourceCulture);
            }
        }
        public static global::System.String CashViewToast2 {
            get {
                return ResourceManager.GetString("CashViewToast2", resourceCulture);
            }
        }
        public static global::System.String Category {
            get {
                return ResourceManager.GetString("Category", resourceCulture);
            }
        }
        public static global::System.String CategoryManagement {
            get {
                return ResourceManager.GetString("CategoryManagement", resourceCulture);
            }
        }
        public static global::System.String CategoryName {
            get {
                return ResourceManager.GetString("CategoryName", resourceCulture);
            }
        }
        public static global::System.String CateMenu1 {
            get {
                return ResourceManager.GetString("CateMenu1", resourceCulture);
            }
        }
        public static global::System.String CateMenu2 {
            get {
                return ResourceManager.GetString("CateMenu2", resourceCulture);
            }
        }
        public static global::System.String Change {
            get {
                return ResourceManager.GetString("Change", resourceCulture);
            }
        }
        public static global::System.String Change1 {
            get {
                return ResourceManager.GetString("Change1", resourceCulture);
            }
        }
        public static global::System.String ChangeGoodsPrice {
            get {
                return ResourceManager.GetString("ChangeGoodsPrice", resourceCulture);
            }
        }
        public static global::System.String ChangeLang {
            get {
                return ResourceManager.GetString("ChangeLang", resourceCulture);
            }
        }
        public static global::System.String ChangePayMode {
            get {
                return ResourceManager.GetString("ChangePayMode", resourceCulture);
            }
        }
        public static global::System.String ChangePrice {
            get {
                return ResourceManager.GetString("ChangePrice", resourceCulture);
            }
        }
        public static global::System.String ChangePrice4 {
            get {
                return ResourceManager.GetString("ChangePrice4", resourceCulture);
            }
        }
        public static global::System.String ChangePriceMsgTip3 {
            get {
                return ResourceManager.GetString("ChangePriceMsgTip3", resourceCulture);
            }
        }
        public static global::System.String ChangePriceMsgTip4 {
            get {
                return ResourceManager.GetString("ChangePriceMsgTip4", resourceCulture);
            }
        }
        public static global::System.String ChangePriceMsgTip5 {
            get {
                return ResourceManager.GetString("ChangePriceMsgTip5", resourceCulture);
            }
        }
        public static global::System.String ChangePriceMsgTip6 {
            get {
                return ResourceManager.GetString("ChangePriceMsgTip6", resourceCulture);
            }
        }
        public static global::System.String ChangePriceSentence1 {
            get {
                return ResourceManager.GetString("ChangePriceSentence1", resourceCulture);
            }
        }
        public static global::System.String ChangePriceSentence2 {
            get {
                return ResourceManager.GetString("ChangePriceSentence2", resourceCulture);
            }
        }
        public static global::System.String ChangePriceSentence3 {
            get {
                return ResourceManager.GetString("ChangePriceSentence3", resourceCulture);
            }
        }
        public static global::System.String ChangePriceTip {
            get {
                return ResourceManager.GetString("ChangePriceTip", resourceCulture);
            }
        }
        public static global::System.String ChangePriceTip1 {
            get {
                return ResourceManager.GetString("ChangePriceTip1", resourceCulture);
            }
        }
        public static global::System.String ChangePriceTip2 {
            get {
                return ResourceManager.GetString("ChangePriceTip2", resourceCulture);
            }
        }
        public static global::System.String ChangeShift1 {
            get {
                return ResourceManager.GetString("ChangeShift1", resourceCulture);
            }
        }
        public static global::System.String ChangeShift10 {
            get {
                return ResourceManager.GetString("ChangeShift10", resourceCulture);
            }
        }
        public static global::System.String ChangeShift11 {
            get {
                return ResourceManager.GetString("ChangeShift11", resourceCulture);
            }
        }
        public static global::System.String ChangeShift12 {
            get {
                return ResourceManager.GetString("ChangeShift12", resourceCulture);
            }
        }
        public static global::System.String ChangeShift2 {
            get {
                return ResourceManager.GetString("ChangeShift2", resourceCulture);
            }
        }
        public static global::System.String ChangeShift3 {
            get {
                return ResourceManager.GetString("ChangeShift3", resourceCulture);
            }
        }
        public static global::System.String ChangeShift4 {
            get {
                return ResourceManager.GetString("ChangeShift4", resourceCulture);
            }
        }
        public static global::System.String ChangeShift5 {
            get {
                return ResourceManager.GetString("ChangeShift5", resourceCulture);
            }
        }
        public static global::System.String ChangeShift6 {
            get {
                return ResourceManager.GetString("ChangeShift6", resourceCulture);
            }
        }
        public static global::System.String ChangeShift7 {
            get {
                return ResourceManager.GetString("ChangeShift7", resourceCulture);
            }
        }
        public static global::System.String ChangeShift8 {
            get {
                return ResourceManager.GetString("ChangeShift8", resourceCulture);
            }
        }
        public static global::System.String ChangeShift9 {
            get {
                return ResourceManager.GetString("ChangeShift9", resourceCulture);
            }
        }
        public static global::System.String ChangeShiftAndPrint {
            get {
                return ResourceManager.GetString("ChangeShiftAndPrint", resourceCulture);
            }
        }
        public static global::System.String ChangeShiftCheck1 {
            get {
                return ResourceManager.GetString("ChangeShiftCheck1", resourceCulture);
            }
        }
        public static global::System.String ChangeShiftCheck2 {
            get {
                return ResourceManager.GetString("ChangeShiftCheck2", resourceCulture);
            }
        }
        public static global::System.String ChangeShiftCheck3 {
            get {
                return ResourceManager.GetString("ChangeShiftCheck3", resourceCulture);
            }
        }
        public static global::System.String ChangeShiftCheck4 {
            get {
                return ResourceManager.GetString("ChangeShiftCheck4", resourceCulture);
            }
        }
        public static global::System.String ChangeShiftDate {
            get {
                return ResourceManager.GetString("ChangeShiftDate", resourceCulture);
            }
        }
        public static global::System.String ChangeShiftTip1 {
            get {
                return ResourceManager.GetString("ChangeShiftTip1", resourceCulture);
            }
        }
        public static global::System.String ChangeShiftTip2 {
            get {
                return ResourceManager.GetString("ChangeShiftTip2", resourceCulture);
            }
        }
        public static global::System.String ChangeShiftTip3 {
            get {
                return ResourceManager.GetString("ChangeShiftTip3", resourceCulture);
            }
        }
        public static global::System.String ChangeShiftToast1 {
            get {
                return ResourceManager.GetString("ChangeShiftToast1", resourceCulture);
            }
        }
        public static global::System.String ChangeSucess {
            get {
                return ResourceManager.GetString("ChangeSucess", resourceCulture);
            }
        }
        public static global::System.String Check_Connection_Status {
            get {
                return ResourceManager.GetString("Check_Connection_Status", resourceCulture);
            }
        }
        public static global::System.String CheckConnection {
            get {
                return ResourceManager.GetString("CheckConnection", resourceCulture);
            }
        }
        public static global::System.String CheckLoading {
            get {
                return ResourceManager.GetString("CheckLoading", resourceCulture);
            }
        }
        public static global::System.String Checkout_Time {
            get {
                return ResourceManager.GetString("Checkout_Time", resourceCulture);
            }
        }
        public static global::System.String CheckQuantity {
            get {
                return ResourceManager.GetString("CheckQuantity", resourceCulture);
            }
        }
        public static global::System.String CheckTip2 {
            get {
                return ResourceManager.GetString("CheckTip2", resourceCulture);
            }
        }
        public static global::System.String CheckTip3 {
            get {
                return ResourceManager.GetString("CheckTip3", resourceCulture);
            }
        }
        public static global::System.String ChoiceSaleToast1 {
            get {
                return ResourceManager.GetString("ChoiceSaleToast1", resourceCulture);
            }
        }
        public static global::System.String ChoiceSaleToast2 {
            get {
                return ResourceManager.GetString("ChoiceSaleToast2", resourceCulture);
            }
        }
        public static global::System.String ChooseAddingMethod {
            get {
                return ResourceManager.GetString("ChooseAddingMethod", resourceCulture);
            }
        }
        public static global::System.String ChoosePaymentMethod {
            get {
                return ResourceManager.GetString("ChoosePaymentMethod", resourceCulture);
            }
        }
        public static global::System.String ClassicalSortToast {
            get {
                return ResourceManager.GetString("ClassicalSortToast", resourceCulture);
            }
        }
        public static global::System.String Classification_ranking {
            get {
                return ResourceManager.GetString("Classification_ranking", resourceCulture);
            }
        }
        public static global::System.String ClassificationTip1 {
            get {
                return ResourceManager.GetString("ClassificationTip1", resourceCulture);
            }
        }
        public static global::System.String Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        public static global::System.String Clear_All {
            get {
                return ResourceManager.GetString("Clear_All", resourceCulture);
            }
        }
        public static global::System.String Clear1 {
            get {
                return ResourceManager.GetString("Clear1", resourceCulture);
            }
        }
        public static global::System.String ClearImgSentence {
            get {
                return ResourceManager.GetString("ClearImgSentence", resourceCulture);
            }
        }
        public static global::System.String ClearOrderTip1 {
            get {
                return ResourceManager.GetString("ClearOrderTip1", resourceCulture);
            }
        }
        public static global::System.String ClearOrderTip2 {
            get {
                return ResourceManager.GetString("ClearOrderTip2", resourceCulture);
            }
        }
        public static global::System.String Click_to_refresh {
            get {
                return ResourceManager.GetString("Click_to_refresh", resourceCulture);
            }
        }
        public static global::System.String ClickText {
            get {
                return ResourceManager.GetString("ClickText", resourceCulture);
            }
        }
        public static global::System.String ClickToAI {
            get {
                return ResourceManager.GetString("ClickToAI", resourceCulture);
            }
        }
        public static global::System.String ClickToSelect {
            get {
                return ResourceManager.GetString("ClickToSelect", resourceCulture);
            }
        }
        public static global::System.String CloudProductTitle {
            get {
                return ResourceManager.GetString("CloudProductTitle", resourceCulture);
            }
        }
        public static global::System.String Code_Barcode {
            get {
                return ResourceManager.GetString("Code_Barcode", resourceCulture);
            }
        }
        public static global::System.String Code_ResendIn {
            get {
                return ResourceManager.GetString("Code_ResendIn", resourceCulture);
            }
        }
        public static global::System.String Collapse {
            get {
                return ResourceManager.GetString("Collapse", resourceCulture);
            }
        }
        public static global::System.String CollectingPayment {
            get {
                return ResourceManager.GetString("CollectingPayment", resourceCulture);
            }
        }
        public static global::System.String Collection_Offline_Sentence {
            get {
                return ResourceManager.GetString("Collection_Offline_Sentence", resourceCulture);
            }
        }
        public static global::System.String Collection_Toast_Sentence2 {
            get {
                return ResourceManager.GetString("Collection_Toast_Sentence2", resourceCulture);
            }
        }
        public static global::System.String Collection_Toast_Sentence3 {
            get {
                return ResourceManager.GetString("Collection_Toast_Sentence3", resourceCulture);
            }
        }
        public static global::System.String Collection_Top10Item {
            get {
                return ResourceManager.GetString("Collection_Top10Item", resourceCulture);
            }
        }
        public static global::System.String CollectionGreetTxt1 {
            get {
                return ResourceManager.GetString("CollectionGreetTxt1", resourceCulture);
            }
        }
        public static global::System.String CollectionGreetTxt2 {
            get {
                return ResourceManager.GetString("CollectionGreetTxt2", resourceCulture);
            }
        }
        public static global::System.String CollectionInfo_Sentence {
            get {
                return ResourceManager.GetString("CollectionInfo_Sentence", resourceCulture);
            }
        }
        public static global::System.String CollectionInfo_Toast_Sentence1 {
            get {
                return ResourceManager.GetString("CollectionInfo_Toast_Sentence1", resourceCulture);
            }
        }
        public static global::System.String Combined_Payment {
            get {
                return ResourceManager.GetString("Combined_Payment", resourceCulture);
            }
        }
        public static global::System.String CommandTip {
            get {
                return ResourceManager.GetString("CommandTip", resourceCulture);
            }
        }
        public static global::System.String Common {
            get {
                return ResourceManager.GetString("Common", resourceCulture);
            }
        }
        public static global::System.String Common_BaseInfo {
            get {
                return ResourceManager.GetString("Common_BaseInfo", resourceCulture);
            }
        }
        public static global::System.String Common_Birth {
            get {
                return ResourceManager.GetString("Common_Birth", resourceCulture);
            }
        }
    }
}
