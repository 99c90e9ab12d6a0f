namespace Shared.Language.Strings {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    public partial class Strings {
        
        /// <summary>
        ///   AutoOnlineSentence2 的本地化字符串。
        /// </summary>
        public static string AutoOnlineSentence2 {
            get {
                return ResourceManager.GetString("AutoOnlineSentence2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AutoTareRemoval 的本地化字符串。
        /// </summary>
        public static string AutoTareRemoval {
            get {
                return ResourceManager.GetString("AutoTareRemoval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AveragePurchasePrice 的本地化字符串。
        /// </summary>
        public static string AveragePurchasePrice {
            get {
                return ResourceManager.GetString("AveragePurchasePrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AveragePurchasePriceTip1 的本地化字符串。
        /// </summary>
        public static string AveragePurchasePriceTip1 {
            get {
                return ResourceManager.GetString("AveragePurchasePriceTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AveragePurchasePriceTip2 的本地化字符串。
        /// </summary>
        public static string AveragePurchasePriceTip2 {
            get {
                return ResourceManager.GetString("AveragePurchasePriceTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Back 的本地化字符串。
        /// </summary>
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BackToTop 的本地化字符串。
        /// </summary>
        public static string BackToTop {
            get {
                return ResourceManager.GetString("BackToTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Balance 的本地化字符串。
        /// </summary>
        public static string Balance {
            get {
                return ResourceManager.GetString("Balance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BanPayFormat 的本地化字符串。
        /// </summary>
        public static string BanPayFormat {
            get {
                return ResourceManager.GetString("BanPayFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Barcode 的本地化字符串。
        /// </summary>
        public static string Barcode {
            get {
                return ResourceManager.GetString("Barcode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Barcode_Scale 的本地化字符串。
        /// </summary>
        public static string Barcode_Scale {
            get {
                return ResourceManager.GetString("Barcode_Scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Barcode_Scale_Settings 的本地化字符串。
        /// </summary>
        public static string Barcode_Scale_Settings {
            get {
                return ResourceManager.GetString("Barcode_Scale_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Barcode1 的本地化字符串。
        /// </summary>
        public static string Barcode1 {
            get {
                return ResourceManager.GetString("Barcode1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalance1 的本地化字符串。
        /// </summary>
        public static string BarCodeBalance1 {
            get {
                return ResourceManager.GetString("BarCodeBalance1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalance2 的本地化字符串。
        /// </summary>
        public static string BarCodeBalance2 {
            get {
                return ResourceManager.GetString("BarCodeBalance2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalance3 的本地化字符串。
        /// </summary>
        public static string BarCodeBalance3 {
            get {
                return ResourceManager.GetString("BarCodeBalance3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceSentence1 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceSentence1 {
            get {
                return ResourceManager.GetString("BarCodeBalanceSentence1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip1 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip1 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip10 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip10 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip11 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip11 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip12 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip12 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip13 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip13 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip14 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip14 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip15 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip15 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip16 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip16 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip17 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip17 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip18 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip18 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip2 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip2 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip3 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip3 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip4 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip4 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip5 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip5 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip6 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip6 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip7 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip7 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip8 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip8 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeBalanceTip9 的本地化字符串。
        /// </summary>
        public static string BarCodeBalanceTip9 {
            get {
                return ResourceManager.GetString("BarCodeBalanceTip9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeIssuedView1 的本地化字符串。
        /// </summary>
        public static string BarCodeIssuedView1 {
            get {
                return ResourceManager.GetString("BarCodeIssuedView1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarCodeIssuedView3 的本地化字符串。
        /// </summary>
        public static string BarCodeIssuedView3 {
            get {
                return ResourceManager.GetString("BarCodeIssuedView3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   barcodeisuseTiptext 的本地化字符串。
        /// </summary>
        public static string barcodeisuseTiptext {
            get {
                return ResourceManager.GetString("barcodeisuseTiptext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarcodeScale_List 的本地化字符串。
        /// </summary>
        public static string BarcodeScale_List {
            get {
                return ResourceManager.GetString("BarcodeScale_List", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarcodeScale_Name 的本地化字符串。
        /// </summary>
        public static string BarcodeScale_Name {
            get {
                return ResourceManager.GetString("BarcodeScale_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarcodeScaleBarcode 的本地化字符串。
        /// </summary>
        public static string BarcodeScaleBarcode {
            get {
                return ResourceManager.GetString("BarcodeScaleBarcode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarcodeScaleTip1 的本地化字符串。
        /// </summary>
        public static string BarcodeScaleTip1 {
            get {
                return ResourceManager.GetString("BarcodeScaleTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BarcodeScaleView1 的本地化字符串。
        /// </summary>
        public static string BarcodeScaleView1 {
            get {
                return ResourceManager.GetString("BarcodeScaleView1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Basic_Settings 的本地化字符串。
        /// </summary>
        public static string Basic_Settings {
            get {
                return ResourceManager.GetString("Basic_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Batch 的本地化字符串。
        /// </summary>
        public static string Batch {
            get {
                return ResourceManager.GetString("Batch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAdd 的本地化字符串。
        /// </summary>
        public static string BatchAdd {
            get {
                return ResourceManager.GetString("BatchAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddBtn 的本地化字符串。
        /// </summary>
        public static string BatchAddBtn {
            get {
                return ResourceManager.GetString("BatchAddBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddNum 的本地化字符串。
        /// </summary>
        public static string BatchAddNum {
            get {
                return ResourceManager.GetString("BatchAddNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProFormat1 的本地化字符串。
        /// </summary>
        public static string BatchAddProFormat1 {
            get {
                return ResourceManager.GetString("BatchAddProFormat1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProFormat2 的本地化字符串。
        /// </summary>
        public static string BatchAddProFormat2 {
            get {
                return ResourceManager.GetString("BatchAddProFormat2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProFormat3 的本地化字符串。
        /// </summary>
        public static string BatchAddProFormat3 {
            get {
                return ResourceManager.GetString("BatchAddProFormat3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProTip1 的本地化字符串。
        /// </summary>
        public static string BatchAddProTip1 {
            get {
                return ResourceManager.GetString("BatchAddProTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProTip10 的本地化字符串。
        /// </summary>
        public static string BatchAddProTip10 {
            get {
                return ResourceManager.GetString("BatchAddProTip10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProTip11 的本地化字符串。
        /// </summary>
        public static string BatchAddProTip11 {
            get {
                return ResourceManager.GetString("BatchAddProTip11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProTip2 的本地化字符串。
        /// </summary>
        public static string BatchAddProTip2 {
            get {
                return ResourceManager.GetString("BatchAddProTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProTip3 的本地化字符串。
        /// </summary>
        public static string BatchAddProTip3 {
            get {
                return ResourceManager.GetString("BatchAddProTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProTip4 的本地化字符串。
        /// </summary>
        public static string BatchAddProTip4 {
            get {
                return ResourceManager.GetString("BatchAddProTip4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProTip5 的本地化字符串。
        /// </summary>
        public static string BatchAddProTip5 {
            get {
                return ResourceManager.GetString("BatchAddProTip5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProTip6 的本地化字符串。
        /// </summary>
        public static string BatchAddProTip6 {
            get {
                return ResourceManager.GetString("BatchAddProTip6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProTip7 的本地化字符串。
        /// </summary>
        public static string BatchAddProTip7 {
            get {
                return ResourceManager.GetString("BatchAddProTip7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProTip8 的本地化字符串。
        /// </summary>
        public static string BatchAddProTip8 {
            get {
                return ResourceManager.GetString("BatchAddProTip8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchAddProTip9 的本地化字符串。
        /// </summary>
        public static string BatchAddProTip9 {
            get {
                return ResourceManager.GetString("BatchAddProTip9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchCancel1 的本地化字符串。
        /// </summary>
        public static string BatchCancel1 {
            get {
                return ResourceManager.GetString("BatchCancel1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchCancelTip1 的本地化字符串。
        /// </summary>
        public static string BatchCancelTip1 {
            get {
                return ResourceManager.GetString("BatchCancelTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchCancelTip2 的本地化字符串。
        /// </summary>
        public static string BatchCancelTip2 {
            get {
                return ResourceManager.GetString("BatchCancelTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchCancelTip3 的本地化字符串。
        /// </summary>
        public static string BatchCancelTip3 {
            get {
                return ResourceManager.GetString("BatchCancelTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchDelete 的本地化字符串。
        /// </summary>
        public static string BatchDelete {
            get {
                return ResourceManager.GetString("BatchDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchInBoundTip1 的本地化字符串。
        /// </summary>
        public static string BatchInBoundTip1 {
            get {
                return ResourceManager.GetString("BatchInBoundTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchInfo1 的本地化字符串。
        /// </summary>
        public static string BatchInfo1 {
            get {
                return ResourceManager.GetString("BatchInfo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchInfo2 的本地化字符串。
        /// </summary>
        public static string BatchInfo2 {
            get {
                return ResourceManager.GetString("BatchInfo2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchInfo3 的本地化字符串。
        /// </summary>
        public static string BatchInfo3 {
            get {
                return ResourceManager.GetString("BatchInfo3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchInStockT1 的本地化字符串。
        /// </summary>
        public static string BatchInStockT1 {
            get {
                return ResourceManager.GetString("BatchInStockT1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchInStockT2 的本地化字符串。
        /// </summary>
        public static string BatchInStockT2 {
            get {
                return ResourceManager.GetString("BatchInStockT2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchInStockTip1 的本地化字符串。
        /// </summary>
        public static string BatchInStockTip1 {
            get {
                return ResourceManager.GetString("BatchInStockTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchInStockTip2 的本地化字符串。
        /// </summary>
        public static string BatchInStockTip2 {
            get {
                return ResourceManager.GetString("BatchInStockTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchInStockTip3 的本地化字符串。
        /// </summary>
        public static string BatchInStockTip3 {
            get {
                return ResourceManager.GetString("BatchInStockTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchNo 的本地化字符串。
        /// </summary>
        public static string BatchNo {
            get {
                return ResourceManager.GetString("BatchNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchNoExpireTip1 的本地化字符串。
        /// </summary>
        public static string BatchNoExpireTip1 {
            get {
                return ResourceManager.GetString("BatchNoExpireTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchNoExpireTip2 的本地化字符串。
        /// </summary>
        public static string BatchNoExpireTip2 {
            get {
                return ResourceManager.GetString("BatchNoExpireTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchNoExpireTip3 的本地化字符串。
        /// </summary>
        public static string BatchNoExpireTip3 {
            get {
                return ResourceManager.GetString("BatchNoExpireTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchNoExpireWarn2 的本地化字符串。
        /// </summary>
        public static string BatchNoExpireWarn2 {
            get {
                return ResourceManager.GetString("BatchNoExpireWarn2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchNoExpireWarn3 的本地化字符串。
        /// </summary>
        public static string BatchNoExpireWarn3 {
            get {
                return ResourceManager.GetString("BatchNoExpireWarn3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchNoExpireWarn4 的本地化字符串。
        /// </summary>
        public static string BatchNoExpireWarn4 {
            get {
                return ResourceManager.GetString("BatchNoExpireWarn4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchNoExpireWarn5 的本地化字符串。
        /// </summary>
        public static string BatchNoExpireWarn5 {
            get {
                return ResourceManager.GetString("BatchNoExpireWarn5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchNoExpireWarn6 的本地化字符串。
        /// </summary>
        public static string BatchNoExpireWarn6 {
            get {
                return ResourceManager.GetString("BatchNoExpireWarn6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchOutStockTip1 的本地化字符串。
        /// </summary>
        public static string BatchOutStockTip1 {
            get {
                return ResourceManager.GetString("BatchOutStockTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchOutStockTip2 的本地化字符串。
        /// </summary>
        public static string BatchOutStockTip2 {
            get {
                return ResourceManager.GetString("BatchOutStockTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchOutStockTip3 的本地化字符串。
        /// </summary>
        public static string BatchOutStockTip3 {
            get {
                return ResourceManager.GetString("BatchOutStockTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchOutStockTip4 的本地化字符串。
        /// </summary>
        public static string BatchOutStockTip4 {
            get {
                return ResourceManager.GetString("BatchOutStockTip4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchSelected1 的本地化字符串。
        /// </summary>
        public static string BatchSelected1 {
            get {
                return ResourceManager.GetString("BatchSelected1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchSelected2 的本地化字符串。
        /// </summary>
        public static string BatchSelected2 {
            get {
                return ResourceManager.GetString("BatchSelected2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BatchSelectedToast1 的本地化字符串。
        /// </summary>
        public static string BatchSelectedToast1 {
            get {
                return ResourceManager.GetString("BatchSelectedToast1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BaudRate 的本地化字符串。
        /// </summary>
        public static string BaudRate {
            get {
                return ResourceManager.GetString("BaudRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   bg 的本地化字符串。
        /// </summary>
        public static string bg {
            get {
                return ResourceManager.GetString("bg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Bind 的本地化字符串。
        /// </summary>
        public static string Bind {
            get {
                return ResourceManager.GetString("Bind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BluetoothConnectPrinter 的本地化字符串。
        /// </summary>
        public static string BluetoothConnectPrinter {
            get {
                return ResourceManager.GetString("BluetoothConnectPrinter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BottomAlign 的本地化字符串。
        /// </summary>
        public static string BottomAlign {
            get {
                return ResourceManager.GetString("BottomAlign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BottomWithoutWeigh 的本地化字符串。
        /// </summary>
        public static string BottomWithoutWeigh {
            get {
                return ResourceManager.GetString("BottomWithoutWeigh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Brand 的本地化字符串。
        /// </summary>
        public static string Brand {
            get {
                return ResourceManager.GetString("Brand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Brand_and_Model 的本地化字符串。
        /// </summary>
        public static string Brand_and_Model {
            get {
                return ResourceManager.GetString("Brand_and_Model", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BrandName 的本地化字符串。
        /// </summary>
        public static string BrandName {
            get {
                return ResourceManager.GetString("BrandName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BrandName1 的本地化字符串。
        /// </summary>
        public static string BrandName1 {
            get {
                return ResourceManager.GetString("BrandName1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   bsspstiptext 的本地化字符串。
        /// </summary>
        public static string bsspstiptext {
            get {
                return ResourceManager.GetString("bsspstiptext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BtnBuy 的本地化字符串。
        /// </summary>
        public static string BtnBuy {
            get {
                return ResourceManager.GetString("BtnBuy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BtnNoComfirm 的本地化字符串。
        /// </summary>
        public static string BtnNoComfirm {
            get {
                return ResourceManager.GetString("BtnNoComfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BtnQueryOrderDetail 的本地化字符串。
        /// </summary>
        public static string BtnQueryOrderDetail {
            get {
                return ResourceManager.GetString("BtnQueryOrderDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BtPrinterAdaptModels 的本地化字符串。
        /// </summary>
        public static string BtPrinterAdaptModels {
            get {
                return ResourceManager.GetString("BtPrinterAdaptModels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BuiltInPrinter 的本地化字符串。
        /// </summary>
        public static string BuiltInPrinter {
            get {
                return ResourceManager.GetString("BuiltInPrinter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Business_Summary 的本地化字符串。
        /// </summary>
        public static string Business_Summary {
            get {
                return ResourceManager.GetString("Business_Summary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BuyNow 的本地化字符串。
        /// </summary>
        public static string BuyNow {
            get {
                return ResourceManager.GetString("BuyNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BuyOnline 的本地化字符串。
        /// </summary>
        public static string BuyOnline {
            get {
                return ResourceManager.GetString("BuyOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CanAdjustLabelSortText 的本地化字符串。
        /// </summary>
        public static string CanAdjustLabelSortText {
            get {
                return ResourceManager.GetString("CanAdjustLabelSortText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cancel_Download 的本地化字符串。
        /// </summary>
        public static string Cancel_Download {
            get {
                return ResourceManager.GetString("Cancel_Download", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CancelBtn 的本地化字符串。
        /// </summary>
        public static string CancelBtn {
            get {
                return ResourceManager.GetString("CancelBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CancelCollection 的本地化字符串。
        /// </summary>
        public static string CancelCollection {
            get {
                return ResourceManager.GetString("CancelCollection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CancelOrder 的本地化字符串。
        /// </summary>
        public static string CancelOrder {
            get {
                return ResourceManager.GetString("CancelOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CanMultiSelect 的本地化字符串。
        /// </summary>
        public static string CanMultiSelect {
            get {
                return ResourceManager.GetString("CanMultiSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CannotOfflinePayTip1 的本地化字符串。
        /// </summary>
        public static string CannotOfflinePayTip1 {
            get {
                return ResourceManager.GetString("CannotOfflinePayTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Card_Balance 的本地化字符串。
        /// </summary>
        public static string Card_Balance {
            get {
                return ResourceManager.GetString("Card_Balance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CardReader 的本地化字符串。
        /// </summary>
        public static string CardReader {
            get {
                return ResourceManager.GetString("CardReader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CardReaderType 的本地化字符串。
        /// </summary>
        public static string CardReaderType {
            get {
                return ResourceManager.GetString("CardReaderType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Case 的本地化字符串。
        /// </summary>
        public static string Case {
            get {
                return ResourceManager.GetString("Case", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CaseProduct 的本地化字符串。
        /// </summary>
        public static string CaseProduct {
            get {
                return ResourceManager.GetString("CaseProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cash 的本地化字符串。
        /// </summary>
        public static string Cash {
            get {
                return ResourceManager.GetString("Cash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cash_Drawer_Amount 的本地化字符串。
        /// </summary>
        public static string Cash_Drawer_Amount {
            get {
                return ResourceManager.GetString("Cash_Drawer_Amount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cash_Others 的本地化字符串。
        /// </summary>
        public static string Cash_Others {
            get {
                return ResourceManager.GetString("Cash_Others", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cash2thConfirm 的本地化字符串。
        /// </summary>
        public static string Cash2thConfirm {
            get {
                return ResourceManager.GetString("Cash2thConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashBox 的本地化字符串。
        /// </summary>
        public static string CashBox {
            get {
                return ResourceManager.GetString("CashBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashBox1 的本地化字符串。
        /// </summary>
        public static string CashBox1 {
            get {
                return ResourceManager.GetString("CashBox1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashBox2 的本地化字符串。
        /// </summary>
        public static string CashBox2 {
            get {
                return ResourceManager.GetString("CashBox2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashBoxOriAmount 的本地化字符串。
        /// </summary>
        public static string CashBoxOriAmount {
            get {
                return ResourceManager.GetString("CashBoxOriAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashBoxOV 的本地化字符串。
        /// </summary>
        public static string CashBoxOV {
            get {
                return ResourceManager.GetString("CashBoxOV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashBoxRV 的本地化字符串。
        /// </summary>
        public static string CashBoxRV {
            get {
                return ResourceManager.GetString("CashBoxRV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashBoxSentence 的本地化字符串。
        /// </summary>
        public static string CashBoxSentence {
            get {
                return ResourceManager.GetString("CashBoxSentence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashBoxTip 的本地化字符串。
        /// </summary>
        public static string CashBoxTip {
            get {
                return ResourceManager.GetString("CashBoxTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashCredit 的本地化字符串。
        /// </summary>
        public static string CashCredit {
            get {
                return ResourceManager.GetString("CashCredit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashDrawerNotConfigured 的本地化字符串。
        /// </summary>
        public static string CashDrawerNotConfigured {
            get {
                return ResourceManager.GetString("CashDrawerNotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashFlashPaymentDesc1 的本地化字符串。
        /// </summary>
        public static string CashFlashPaymentDesc1 {
            get {
                return ResourceManager.GetString("CashFlashPaymentDesc1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cashier 的本地化字符串。
        /// </summary>
        public static string Cashier {
            get {
                return ResourceManager.GetString("Cashier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   cashierCannotGetCloseTime 的本地化字符串。
        /// </summary>
        public static string cashierCannotGetCloseTime {
            get {
                return ResourceManager.GetString("cashierCannotGetCloseTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierDefaultPrintReceipt 的本地化字符串。
        /// </summary>
        public static string CashierDefaultPrintReceipt {
            get {
                return ResourceManager.GetString("CashierDefaultPrintReceipt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierDefaultPrintReceiptTip 的本地化字符串。
        /// </summary>
        public static string CashierDefaultPrintReceiptTip {
            get {
                return ResourceManager.GetString("CashierDefaultPrintReceiptTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierDefaultPrintReturn 的本地化字符串。
        /// </summary>
        public static string CashierDefaultPrintReturn {
            get {
                return ResourceManager.GetString("CashierDefaultPrintReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierDefaultPrintReturnTip 的本地化字符串。
        /// </summary>
        public static string CashierDefaultPrintReturnTip {
            get {
                return ResourceManager.GetString("CashierDefaultPrintReturnTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierQuickPaymentMethod 的本地化字符串。
        /// </summary>
        public static string CashierQuickPaymentMethod {
            get {
                return ResourceManager.GetString("CashierQuickPaymentMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSalesRanking 的本地化字符串。
        /// </summary>
        public static string CashierSalesRanking {
            get {
                return ResourceManager.GetString("CashierSalesRanking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet1 的本地化字符串。
        /// </summary>
        public static string CashierSet1 {
            get {
                return ResourceManager.GetString("CashierSet1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet11 的本地化字符串。
        /// </summary>
        public static string CashierSet11 {
            get {
                return ResourceManager.GetString("CashierSet11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet12 的本地化字符串。
        /// </summary>
        public static string CashierSet12 {
            get {
                return ResourceManager.GetString("CashierSet12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet14 的本地化字符串。
        /// </summary>
        public static string CashierSet14 {
            get {
                return ResourceManager.GetString("CashierSet14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet15 的本地化字符串。
        /// </summary>
        public static string CashierSet15 {
            get {
                return ResourceManager.GetString("CashierSet15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet16 的本地化字符串。
        /// </summary>
        public static string CashierSet16 {
            get {
                return ResourceManager.GetString("CashierSet16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet2 的本地化字符串。
        /// </summary>
        public static string CashierSet2 {
            get {
                return ResourceManager.GetString("CashierSet2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet3 的本地化字符串。
        /// </summary>
        public static string CashierSet3 {
            get {
                return ResourceManager.GetString("CashierSet3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet4 的本地化字符串。
        /// </summary>
        public static string CashierSet4 {
            get {
                return ResourceManager.GetString("CashierSet4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet5 的本地化字符串。
        /// </summary>
        public static string CashierSet5 {
            get {
                return ResourceManager.GetString("CashierSet5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet6 的本地化字符串。
        /// </summary>
        public static string CashierSet6 {
            get {
                return ResourceManager.GetString("CashierSet6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet7 的本地化字符串。
        /// </summary>
        public static string CashierSet7 {
            get {
                return ResourceManager.GetString("CashierSet7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet8 的本地化字符串。
        /// </summary>
        public static string CashierSet8 {
            get {
                return ResourceManager.GetString("CashierSet8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSet9 的本地化字符串。
        /// </summary>
        public static string CashierSet9 {
            get {
                return ResourceManager.GetString("CashierSet9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCom4 的本地化字符串。
        /// </summary>
        public static string CashierSetCom4 {
            get {
                return ResourceManager.GetString("CashierSetCom4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCom5 的本地化字符串。
        /// </summary>
        public static string CashierSetCom5 {
            get {
                return ResourceManager.GetString("CashierSetCom5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont1 的本地化字符串。
        /// </summary>
        public static string CashierSetCont1 {
            get {
                return ResourceManager.GetString("CashierSetCont1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont10 的本地化字符串。
        /// </summary>
        public static string CashierSetCont10 {
            get {
                return ResourceManager.GetString("CashierSetCont10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont11 的本地化字符串。
        /// </summary>
        public static string CashierSetCont11 {
            get {
                return ResourceManager.GetString("CashierSetCont11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont12 的本地化字符串。
        /// </summary>
        public static string CashierSetCont12 {
            get {
                return ResourceManager.GetString("CashierSetCont12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont13 的本地化字符串。
        /// </summary>
        public static string CashierSetCont13 {
            get {
                return ResourceManager.GetString("CashierSetCont13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont14 的本地化字符串。
        /// </summary>
        public static string CashierSetCont14 {
            get {
                return ResourceManager.GetString("CashierSetCont14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont15 的本地化字符串。
        /// </summary>
        public static string CashierSetCont15 {
            get {
                return ResourceManager.GetString("CashierSetCont15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont16 的本地化字符串。
        /// </summary>
        public static string CashierSetCont16 {
            get {
                return ResourceManager.GetString("CashierSetCont16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont17 的本地化字符串。
        /// </summary>
        public static string CashierSetCont17 {
            get {
                return ResourceManager.GetString("CashierSetCont17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont18 的本地化字符串。
        /// </summary>
        public static string CashierSetCont18 {
            get {
                return ResourceManager.GetString("CashierSetCont18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont19 的本地化字符串。
        /// </summary>
        public static string CashierSetCont19 {
            get {
                return ResourceManager.GetString("CashierSetCont19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont2 的本地化字符串。
        /// </summary>
        public static string CashierSetCont2 {
            get {
                return ResourceManager.GetString("CashierSetCont2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont3 的本地化字符串。
        /// </summary>
        public static string CashierSetCont3 {
            get {
                return ResourceManager.GetString("CashierSetCont3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont4 的本地化字符串。
        /// </summary>
        public static string CashierSetCont4 {
            get {
                return ResourceManager.GetString("CashierSetCont4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont5 的本地化字符串。
        /// </summary>
        public static string CashierSetCont5 {
            get {
                return ResourceManager.GetString("CashierSetCont5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont6 的本地化字符串。
        /// </summary>
        public static string CashierSetCont6 {
            get {
                return ResourceManager.GetString("CashierSetCont6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont7 的本地化字符串。
        /// </summary>
        public static string CashierSetCont7 {
            get {
                return ResourceManager.GetString("CashierSetCont7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont8 的本地化字符串。
        /// </summary>
        public static string CashierSetCont8 {
            get {
                return ResourceManager.GetString("CashierSetCont8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetCont9 的本地化字符串。
        /// </summary>
        public static string CashierSetCont9 {
            get {
                return ResourceManager.GetString("CashierSetCont9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetT1 的本地化字符串。
        /// </summary>
        public static string CashierSetT1 {
            get {
                return ResourceManager.GetString("CashierSetT1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetT2 的本地化字符串。
        /// </summary>
        public static string CashierSetT2 {
            get {
                return ResourceManager.GetString("CashierSetT2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetT3 的本地化字符串。
        /// </summary>
        public static string CashierSetT3 {
            get {
                return ResourceManager.GetString("CashierSetT3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetT4 的本地化字符串。
        /// </summary>
        public static string CashierSetT4 {
            get {
                return ResourceManager.GetString("CashierSetT4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetT5 的本地化字符串。
        /// </summary>
        public static string CashierSetT5 {
            get {
                return ResourceManager.GetString("CashierSetT5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetToast1 的本地化字符串。
        /// </summary>
        public static string CashierSetToast1 {
            get {
                return ResourceManager.GetString("CashierSetToast1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetToast2 的本地化字符串。
        /// </summary>
        public static string CashierSetToast2 {
            get {
                return ResourceManager.GetString("CashierSetToast2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetToast3 的本地化字符串。
        /// </summary>
        public static string CashierSetToast3 {
            get {
                return ResourceManager.GetString("CashierSetToast3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetToast4 的本地化字符串。
        /// </summary>
        public static string CashierSetToast4 {
            get {
                return ResourceManager.GetString("CashierSetToast4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetToast5 的本地化字符串。
        /// </summary>
        public static string CashierSetToast5 {
            get {
                return ResourceManager.GetString("CashierSetToast5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierSetToast6 的本地化字符串。
        /// </summary>
        public static string CashierSetToast6 {
            get {
                return ResourceManager.GetString("CashierSetToast6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashierStatistics 的本地化字符串。
        /// </summary>
        public static string CashierStatistics {
            get {
                return ResourceManager.GetString("CashierStatistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashPay_Sentence 的本地化字符串。
        /// </summary>
        public static string CashPay_Sentence {
            get {
                return ResourceManager.GetString("CashPay_Sentence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashPayFast 的本地化字符串。
        /// </summary>
        public static string CashPayFast {
            get {
                return ResourceManager.GetString("CashPayFast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashPayment1 的本地化字符串。
        /// </summary>
        public static string CashPayment1 {
            get {
                return ResourceManager.GetString("CashPayment1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashRegister 的本地化字符串。
        /// </summary>
        public static string CashRegister {
            get {
                return ResourceManager.GetString("CashRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashRegisterReceiptTemplate 的本地化字符串。
        /// </summary>
        public static string CashRegisterReceiptTemplate {
            get {
                return ResourceManager.GetString("CashRegisterReceiptTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashViewToast 的本地化字符串。
        /// </summary>
        public static string CashViewToast {
            get {
                return ResourceManager.GetString("CashViewToast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashViewToast1 的本地化字符串。
        /// </summary>
        public static string CashViewToast1 {
            get {
                return ResourceManager.GetString("CashViewToast1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CashViewToast2 的本地化字符串。
        /// </summary>
        public static string CashViewToast2 {
            get {
                return ResourceManager.GetString("CashViewToast2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Category 的本地化字符串。
        /// </summary>
        public static string Category {
            get {
                return ResourceManager.GetString("Category", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CategoryManagement 的本地化字符串。
        /// </summary>
        public static string CategoryManagement {
            get {
                return ResourceManager.GetString("CategoryManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CategoryName 的本地化字符串。
        /// </summary>
        public static string CategoryName {
            get {
                return ResourceManager.GetString("CategoryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CateMenu1 的本地化字符串。
        /// </summary>
        public static string CateMenu1 {
            get {
                return ResourceManager.GetString("CateMenu1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CateMenu2 的本地化字符串。
        /// </summary>
        public static string CateMenu2 {
            get {
                return ResourceManager.GetString("CateMenu2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Change 的本地化字符串。
        /// </summary>
        public static string Change {
            get {
                return ResourceManager.GetString("Change", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Change1 的本地化字符串。
        /// </summary>
        public static string Change1 {
            get {
                return ResourceManager.GetString("Change1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeGoodsPrice 的本地化字符串。
        /// </summary>
        public static string ChangeGoodsPrice {
            get {
                return ResourceManager.GetString("ChangeGoodsPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeLang 的本地化字符串。
        /// </summary>
        public static string ChangeLang {
            get {
                return ResourceManager.GetString("ChangeLang", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePayMode 的本地化字符串。
        /// </summary>
        public static string ChangePayMode {
            get {
                return ResourceManager.GetString("ChangePayMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePrice 的本地化字符串。
        /// </summary>
        public static string ChangePrice {
            get {
                return ResourceManager.GetString("ChangePrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePrice4 的本地化字符串。
        /// </summary>
        public static string ChangePrice4 {
            get {
                return ResourceManager.GetString("ChangePrice4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePriceMsgTip3 的本地化字符串。
        /// </summary>
        public static string ChangePriceMsgTip3 {
            get {
                return ResourceManager.GetString("ChangePriceMsgTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePriceMsgTip4 的本地化字符串。
        /// </summary>
        public static string ChangePriceMsgTip4 {
            get {
                return ResourceManager.GetString("ChangePriceMsgTip4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePriceMsgTip5 的本地化字符串。
        /// </summary>
        public static string ChangePriceMsgTip5 {
            get {
                return ResourceManager.GetString("ChangePriceMsgTip5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePriceMsgTip6 的本地化字符串。
        /// </summary>
        public static string ChangePriceMsgTip6 {
            get {
                return ResourceManager.GetString("ChangePriceMsgTip6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePriceSentence1 的本地化字符串。
        /// </summary>
        public static string ChangePriceSentence1 {
            get {
                return ResourceManager.GetString("ChangePriceSentence1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePriceSentence2 的本地化字符串。
        /// </summary>
        public static string ChangePriceSentence2 {
            get {
                return ResourceManager.GetString("ChangePriceSentence2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePriceSentence3 的本地化字符串。
        /// </summary>
        public static string ChangePriceSentence3 {
            get {
                return ResourceManager.GetString("ChangePriceSentence3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePriceTip 的本地化字符串。
        /// </summary>
        public static string ChangePriceTip {
            get {
                return ResourceManager.GetString("ChangePriceTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePriceTip1 的本地化字符串。
        /// </summary>
        public static string ChangePriceTip1 {
            get {
                return ResourceManager.GetString("ChangePriceTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangePriceTip2 的本地化字符串。
        /// </summary>
        public static string ChangePriceTip2 {
            get {
                return ResourceManager.GetString("ChangePriceTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift1 的本地化字符串。
        /// </summary>
        public static string ChangeShift1 {
            get {
                return ResourceManager.GetString("ChangeShift1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift10 的本地化字符串。
        /// </summary>
        public static string ChangeShift10 {
            get {
                return ResourceManager.GetString("ChangeShift10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift11 的本地化字符串。
        /// </summary>
        public static string ChangeShift11 {
            get {
                return ResourceManager.GetString("ChangeShift11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift12 的本地化字符串。
        /// </summary>
        public static string ChangeShift12 {
            get {
                return ResourceManager.GetString("ChangeShift12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift13 的本地化字符串。
        /// </summary>
        public static string ChangeShift13 {
            get {
                return ResourceManager.GetString("ChangeShift13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift2 的本地化字符串。
        /// </summary>
        public static string ChangeShift2 {
            get {
                return ResourceManager.GetString("ChangeShift2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift3 的本地化字符串。
        /// </summary>
        public static string ChangeShift3 {
            get {
                return ResourceManager.GetString("ChangeShift3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift4 的本地化字符串。
        /// </summary>
        public static string ChangeShift4 {
            get {
                return ResourceManager.GetString("ChangeShift4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift5 的本地化字符串。
        /// </summary>
        public static string ChangeShift5 {
            get {
                return ResourceManager.GetString("ChangeShift5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift6 的本地化字符串。
        /// </summary>
        public static string ChangeShift6 {
            get {
                return ResourceManager.GetString("ChangeShift6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift7 的本地化字符串。
        /// </summary>
        public static string ChangeShift7 {
            get {
                return ResourceManager.GetString("ChangeShift7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift8 的本地化字符串。
        /// </summary>
        public static string ChangeShift8 {
            get {
                return ResourceManager.GetString("ChangeShift8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShift9 的本地化字符串。
        /// </summary>
        public static string ChangeShift9 {
            get {
                return ResourceManager.GetString("ChangeShift9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ChangeShiftAndPrint 的本地化字符串。
        /// </summary>
        public static string ChangeShiftAndPrint {
            get {
                return ResourceManager.GetString("ChangeShiftAndPrint", resourceCulture);
            }
        }
    }
}
