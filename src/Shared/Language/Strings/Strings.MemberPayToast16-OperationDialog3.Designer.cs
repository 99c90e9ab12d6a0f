namespace Shared.Language.Strings {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    public partial class Strings {
        
        public static string MemberPayToast16 {
            get {
                return ResourceManager.GetString("MemberPayToast16", resourceCulture);
            }
        }
        
        public static string MemberPayToast17 {
            get {
                return ResourceManager.GetString("MemberPayToast17", resourceCulture);
            }
        }
        
        public static string MemberPayToast18 {
            get {
                return ResourceManager.GetString("MemberPayToast18", resourceCulture);
            }
        }
        
        public static string MemberPayToast19 {
            get {
                return ResourceManager.GetString("MemberPayToast19", resourceCulture);
            }
        }
        
        public static string MemberPayToast2 {
            get {
                return ResourceManager.GetString("MemberPayToast2", resourceCulture);
            }
        }
        
        public static string MemberPayToast20 {
            get {
                return ResourceManager.GetString("MemberPayToast20", resourceCulture);
            }
        }
        
        public static string MemberPayToast21 {
            get {
                return ResourceManager.GetString("MemberPayToast21", resourceCulture);
            }
        }
        
        public static string MemberPayToast22 {
            get {
                return ResourceManager.GetString("MemberPayToast22", resourceCulture);
            }
        }
        
        public static string MemberPayToast3 {
            get {
                return ResourceManager.GetString("MemberPayToast3", resourceCulture);
            }
        }
        
        public static string MemberPayToast4 {
            get {
                return ResourceManager.GetString("MemberPayToast4", resourceCulture);
            }
        }
        
        public static string MemberPayToast5 {
            get {
                return ResourceManager.GetString("MemberPayToast5", resourceCulture);
            }
        }
        
        public static string MemberPayToast6 {
            get {
                return ResourceManager.GetString("MemberPayToast6", resourceCulture);
            }
        }
        
        public static string MemberPayToast7 {
            get {
                return ResourceManager.GetString("MemberPayToast7", resourceCulture);
            }
        }
        
        public static string MemberPayToast8 {
            get {
                return ResourceManager.GetString("MemberPayToast8", resourceCulture);
            }
        }
        
        public static string MemberPayToast9 {
            get {
                return ResourceManager.GetString("MemberPayToast9", resourceCulture);
            }
        }
        
        public static string MemberPointsBenefits {
            get {
                return ResourceManager.GetString("MemberPointsBenefits", resourceCulture);
            }
        }
        
        public static string MemberPointsDeductionView_Msg {
            get {
                return ResourceManager.GetString("MemberPointsDeductionView_Msg", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip1 {
            get {
                return ResourceManager.GetString("MemberRechargeTip1", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip10 {
            get {
                return ResourceManager.GetString("MemberRechargeTip10", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip11 {
            get {
                return ResourceManager.GetString("MemberRechargeTip11", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip12 {
            get {
                return ResourceManager.GetString("MemberRechargeTip12", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip13 {
            get {
                return ResourceManager.GetString("MemberRechargeTip13", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip14 {
            get {
                return ResourceManager.GetString("MemberRechargeTip14", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip2 {
            get {
                return ResourceManager.GetString("MemberRechargeTip2", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip3 {
            get {
                return ResourceManager.GetString("MemberRechargeTip3", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip4 {
            get {
                return ResourceManager.GetString("MemberRechargeTip4", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip5 {
            get {
                return ResourceManager.GetString("MemberRechargeTip5", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip6 {
            get {
                return ResourceManager.GetString("MemberRechargeTip6", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip7 {
            get {
                return ResourceManager.GetString("MemberRechargeTip7", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip8 {
            get {
                return ResourceManager.GetString("MemberRechargeTip8", resourceCulture);
            }
        }
        
        public static string MemberRechargeTip9 {
            get {
                return ResourceManager.GetString("MemberRechargeTip9", resourceCulture);
            }
        }
        
        public static string MemberRechargeToast1 {
            get {
                return ResourceManager.GetString("MemberRechargeToast1", resourceCulture);
            }
        }
        
        public static string MemberRegracheAmt {
            get {
                return ResourceManager.GetString("MemberRegracheAmt", resourceCulture);
            }
        }
        
        public static string MemberRightMainView_Msg3 {
            get {
                return ResourceManager.GetString("MemberRightMainView_Msg3", resourceCulture);
            }
        }
        
        public static string MembersCanLogInByScanningTheMembershipCode {
            get {
                return ResourceManager.GetString("MembersCanLogInByScanningTheMembershipCode", resourceCulture);
            }
        }
        
        public static string Membership_Price {
            get {
                return ResourceManager.GetString("Membership_Price", resourceCulture);
            }
        }
        
        public static string MembershipRechargeAbnormal {
            get {
                return ResourceManager.GetString("MembershipRechargeAbnormal", resourceCulture);
            }
        }
        
        public static string MembersTotalNumber {
            get {
                return ResourceManager.GetString("MembersTotalNumber", resourceCulture);
            }
        }
        
        public static string memberTipsText {
            get {
                return ResourceManager.GetString("memberTipsText", resourceCulture);
            }
        }
        
        public static string MemberTopUpComp {
            get {
                return ResourceManager.GetString("MemberTopUpComp", resourceCulture);
            }
        }
        
        public static string MemberTopUpDiscount {
            get {
                return ResourceManager.GetString("MemberTopUpDiscount", resourceCulture);
            }
        }
        
        public static string MemberView_AddMember {
            get {
                return ResourceManager.GetString("MemberView_AddMember", resourceCulture);
            }
        }
        
        public static string MemberView_Placeholder {
            get {
                return ResourceManager.GetString("MemberView_Placeholder", resourceCulture);
            }
        }
        
        public static string Memeber_Recharge_Campaign {
            get {
                return ResourceManager.GetString("Memeber_Recharge_Campaign", resourceCulture);
            }
        }
        
        public static string MemverLoginTip1 {
            get {
                return ResourceManager.GetString("MemverLoginTip1", resourceCulture);
            }
        }
        
        public static string Menu {
            get {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }
        
        public static string MerchantAccess_Sentence1 {
            get {
                return ResourceManager.GetString("MerchantAccess_Sentence1", resourceCulture);
            }
        }
        
        public static string MerchantAccess_Sentence2 {
            get {
                return ResourceManager.GetString("MerchantAccess_Sentence2", resourceCulture);
            }
        }
        
        public static string MerchantAccess_Sentence3 {
            get {
                return ResourceManager.GetString("MerchantAccess_Sentence3", resourceCulture);
            }
        }
        
        public static string MerchantAccess_Sentence4 {
            get {
                return ResourceManager.GetString("MerchantAccess_Sentence4", resourceCulture);
            }
        }
        
        public static string MerchantAccessToast {
            get {
                return ResourceManager.GetString("MerchantAccessToast", resourceCulture);
            }
        }
        
        public static string MerchantAccessToast1 {
            get {
                return ResourceManager.GetString("MerchantAccessToast1", resourceCulture);
            }
        }
        
        public static string MerchantDisc {
            get {
                return ResourceManager.GetString("MerchantDisc", resourceCulture);
            }
        }
        
        public static string MerchantDiscTotal {
            get {
                return ResourceManager.GetString("MerchantDiscTotal", resourceCulture);
            }
        }
        
        public static string MergePay1 {
            get {
                return ResourceManager.GetString("MergePay1", resourceCulture);
            }
        }
        
        public static string MessageDialog1 {
            get {
                return ResourceManager.GetString("MessageDialog1", resourceCulture);
            }
        }
        
        public static string MessageDialogFormat1 {
            get {
                return ResourceManager.GetString("MessageDialogFormat1", resourceCulture);
            }
        }
        
        public static string minQuantity {
            get {
                return ResourceManager.GetString("minQuantity", resourceCulture);
            }
        }
        
        public static string mll_tiptext {
            get {
                return ResourceManager.GetString("mll_tiptext", resourceCulture);
            }
        }
        
        public static string MnemonicCode {
            get {
                return ResourceManager.GetString("MnemonicCode", resourceCulture);
            }
        }
        
        public static string Mobile_Number_Registration {
            get {
                return ResourceManager.GetString("Mobile_Number_Registration", resourceCulture);
            }
        }
        
        public static string Mobile_Payment {
            get {
                return ResourceManager.GetString("Mobile_Payment", resourceCulture);
            }
        }
        
        public static string Mobile_payment_amount {
            get {
                return ResourceManager.GetString("Mobile_payment_amount", resourceCulture);
            }
        }
        
        public static string Mobile_Sentence {
            get {
                return ResourceManager.GetString("Mobile_Sentence", resourceCulture);
            }
        }
        
        public static string Modify {
            get {
                return ResourceManager.GetString("Modify", resourceCulture);
            }
        }
        
        public static string ModifyLoading {
            get {
                return ResourceManager.GetString("ModifyLoading", resourceCulture);
            }
        }
        
        public static string ModifyProduct {
            get {
                return ResourceManager.GetString("ModifyProduct", resourceCulture);
            }
        }
        
        public static string ModifyPwd1 {
            get {
                return ResourceManager.GetString("ModifyPwd1", resourceCulture);
            }
        }
        
        public static string ModifyPwd2 {
            get {
                return ResourceManager.GetString("ModifyPwd2", resourceCulture);
            }
        }
        
        public static string ModifyPwd3 {
            get {
                return ResourceManager.GetString("ModifyPwd3", resourceCulture);
            }
        }
        
        public static string ModifyPwd4 {
            get {
                return ResourceManager.GetString("ModifyPwd4", resourceCulture);
            }
        }
        
        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }
        
        public static string MonthlyBirthdays {
            get {
                return ResourceManager.GetString("MonthlyBirthdays", resourceCulture);
            }
        }
        
        public static string More {
            get {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }
        
        public static string More_Payment_Options {
            get {
                return ResourceManager.GetString("More_Payment_Options", resourceCulture);
            }
        }
        
        public static string MoreTopUp_MoreBonus {
            get {
                return ResourceManager.GetString("MoreTopUp_MoreBonus", resourceCulture);
            }
        }
        
        public static string MR_LoginShowSwitchViewModel_Msg1 {
            get {
                return ResourceManager.GetString("MR_LoginShowSwitchViewModel_Msg1", resourceCulture);
            }
        }
        
        public static string MR_LoginShowSwitchViewModel_Msg2 {
            get {
                return ResourceManager.GetString("MR_LoginShowSwitchViewModel_Msg2", resourceCulture);
            }
        }
        
        public static string MultiSpecList1 {
            get {
                return ResourceManager.GetString("MultiSpecList1", resourceCulture);
            }
        }
        
        public static string MultiSpecList2 {
            get {
                return ResourceManager.GetString("MultiSpecList2", resourceCulture);
            }
        }
        
        public static string MultiSpecList3 {
            get {
                return ResourceManager.GetString("MultiSpecList3", resourceCulture);
            }
        }
        
        public static string MultiSpecProList1 {
            get {
                return ResourceManager.GetString("MultiSpecProList1", resourceCulture);
            }
        }
        
        public static string MultiSpecProList2 {
            get {
                return ResourceManager.GetString("MultiSpecProList2", resourceCulture);
            }
        }
        
        public static string MultiSpecRelation {
            get {
                return ResourceManager.GetString("MultiSpecRelation", resourceCulture);
            }
        }
        
        public static string MultiSpecRelationTip {
            get {
                return ResourceManager.GetString("MultiSpecRelationTip", resourceCulture);
            }
        }
        
        public static string MuteImpactTip {
            get {
                return ResourceManager.GetString("MuteImpactTip", resourceCulture);
            }
        }
        
        public static string N7Binding {
            get {
                return ResourceManager.GetString("N7Binding", resourceCulture);
            }
        }
        
        public static string N7BindingToast1 {
            get {
                return ResourceManager.GetString("N7BindingToast1", resourceCulture);
            }
        }
        
        public static string NameTooLong {
            get {
                return ResourceManager.GetString("NameTooLong", resourceCulture);
            }
        }
        
        public static string NaviTitle1 {
            get {
                return ResourceManager.GetString("NaviTitle1", resourceCulture);
            }
        }
        
        public static string NaviTitle2 {
            get {
                return ResourceManager.GetString("NaviTitle2", resourceCulture);
            }
        }
        
        public static string NaviTitle3 {
            get {
                return ResourceManager.GetString("NaviTitle3", resourceCulture);
            }
        }
        
        public static string NegativeStock {
            get {
                return ResourceManager.GetString("NegativeStock", resourceCulture);
            }
        }
        
        public static string Net_Weight {
            get {
                return ResourceManager.GetString("Net_Weight", resourceCulture);
            }
        }
        
        public static string NetPrinterAdaptModels {
            get {
                return ResourceManager.GetString("NetPrinterAdaptModels", resourceCulture);
            }
        }
        
        public static string NetSales {
            get {
                return ResourceManager.GetString("NetSales", resourceCulture);
            }
        }
        
        public static string Network_Connect {
            get {
                return ResourceManager.GetString("Network_Connect", resourceCulture);
            }
        }
        
        public static string Network_Desc {
            get {
                return ResourceManager.GetString("Network_Desc", resourceCulture);
            }
        }
        
        public static string NetWorkCheck1 {
            get {
                return ResourceManager.GetString("NetWorkCheck1", resourceCulture);
            }
        }
        
        public static string NetWorkCheck2 {
            get {
                return ResourceManager.GetString("NetWorkCheck2", resourceCulture);
            }
        }
        
        public static string NetWorkCheck3 {
            get {
                return ResourceManager.GetString("NetWorkCheck3", resourceCulture);
            }
        }
        
        public static string NetWorkCheck4 {
            get {
                return ResourceManager.GetString("NetWorkCheck4", resourceCulture);
            }
        }
        
        public static string NetworkConnectPrinter {
            get {
                return ResourceManager.GetString("NetworkConnectPrinter", resourceCulture);
            }
        }
        
        public static string NetworkDetection {
            get {
                return ResourceManager.GetString("NetworkDetection", resourceCulture);
            }
        }
        
        public static string networkScanImg {
            get {
                return ResourceManager.GetString("networkScanImg", resourceCulture);
            }
        }
        
        public static string NewFeatures {
            get {
                return ResourceManager.GetString("NewFeatures", resourceCulture);
            }
        }
        
        public static string NewLoginFormat1 {
            get {
                return ResourceManager.GetString("NewLoginFormat1", resourceCulture);
            }
        }
        
        public static string NewLoginFormat2 {
            get {
                return ResourceManager.GetString("NewLoginFormat2", resourceCulture);
            }
        }
        
        public static string NewMembersAddedToday {
            get {
                return ResourceManager.GetString("NewMembersAddedToday", resourceCulture);
            }
        }
        
        public static string NewUpgrade {
            get {
                return ResourceManager.GetString("NewUpgrade", resourceCulture);
            }
        }
        
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        public static string Next_Step {
            get {
                return ResourceManager.GetString("Next_Step", resourceCulture);
            }
        }
        
        public static string NextPage {
            get {
                return ResourceManager.GetString("NextPage", resourceCulture);
            }
        }
        
        public static string NFCDesc1 {
            get {
                return ResourceManager.GetString("NFCDesc1", resourceCulture);
            }
        }
        
        public static string NFCDesc2 {
            get {
                return ResourceManager.GetString("NFCDesc2", resourceCulture);
            }
        }
        
        public static string NFCMode {
            get {
                return ResourceManager.GetString("NFCMode", resourceCulture);
            }
        }
        
        public static string NFCPay {
            get {
                return ResourceManager.GetString("NFCPay", resourceCulture);
            }
        }
        
        public static string NFCPayDesc {
            get {
                return ResourceManager.GetString("NFCPayDesc", resourceCulture);
            }
        }
        
        public static string NFCPayDesc1 {
            get {
                return ResourceManager.GetString("NFCPayDesc1", resourceCulture);
            }
        }
        
        public static string NFCPayDesc2 {
            get {
                return ResourceManager.GetString("NFCPayDesc2", resourceCulture);
            }
        }
        
        public static string NFC初始化 {
            get {
                return ResourceManager.GetString("NFC初始化", resourceCulture);
            }
        }
        
        public static string No_Goods_Available {
            get {
                return ResourceManager.GetString("No_Goods_Available", resourceCulture);
            }
        }
        
        public static string NoAccessPermission {
            get {
                return ResourceManager.GetString("NoAccessPermission", resourceCulture);
            }
        }
        
        public static string NoAvailableUsbPrinter {
            get {
                return ResourceManager.GetString("NoAvailableUsbPrinter", resourceCulture);
            }
        }
        
        public static string NoCouponYet {
            get {
                return ResourceManager.GetString("NoCouponYet", resourceCulture);
            }
        }
        
        public static string NoCutterFunctionNotice {
            get {
                return ResourceManager.GetString("NoCutterFunctionNotice", resourceCulture);
            }
        }
        
        public static string NoDeviceConnected {
            get {
                return ResourceManager.GetString("NoDeviceConnected", resourceCulture);
            }
        }
        
        public static string NoMatchingResults {
            get {
                return ResourceManager.GetString("NoMatchingResults", resourceCulture);
            }
        }
        
        public static string NoMembersAvailable {
            get {
                return ResourceManager.GetString("NoMembersAvailable", resourceCulture);
            }
        }
        
        public static string NoNet1 {
            get {
                return ResourceManager.GetString("NoNet1", resourceCulture);
            }
        }
        
        public static string NoNet2 {
            get {
                return ResourceManager.GetString("NoNet2", resourceCulture);
            }
        }
        
        public static string NoNet3 {
            get {
                return ResourceManager.GetString("NoNet3", resourceCulture);
            }
        }
        
        public static string NoNet4 {
            get {
                return ResourceManager.GetString("NoNet4", resourceCulture);
            }
        }
        
        public static string NoOrders {
            get {
                return ResourceManager.GetString("NoOrders", resourceCulture);
            }
        }
        
        public static string NoPendingReplenishment {
            get {
                return ResourceManager.GetString("NoPendingReplenishment", resourceCulture);
            }
        }
        
        public static string NoPermissionToModifyItemPrice {
            get {
                return ResourceManager.GetString("NoPermissionToModifyItemPrice", resourceCulture);
            }
        }
        
        public static string NoPrinterConfigured {
            get {
                return ResourceManager.GetString("NoPrinterConfigured", resourceCulture);
            }
        }
        
        public static string NoPrinterDriverFound {
            get {
                return ResourceManager.GetString("NoPrinterDriverFound", resourceCulture);
            }
        }
        
        public static string NoRechargeRecordsAvailable {
            get {
                return ResourceManager.GetString("NoRechargeRecordsAvailable", resourceCulture);
            }
        }
        
        public static string NoRecordsFound {
            get {
                return ResourceManager.GetString("NoRecordsFound", resourceCulture);
            }
        }
        
        public static string NoResult1 {
            get {
                return ResourceManager.GetString("NoResult1", resourceCulture);
            }
        }
        
        public static string NoSearchResult {
            get {
                return ResourceManager.GetString("NoSearchResult", resourceCulture);
            }
        }
        
        public static string NoSelectedSentence {
            get {
                return ResourceManager.GetString("NoSelectedSentence", resourceCulture);
            }
        }
        
        public static string NoTagsyet {
            get {
                return ResourceManager.GetString("NoTagsyet", resourceCulture);
            }
        }
        
        public static string notFullySelected {
            get {
                return ResourceManager.GetString("notFullySelected", resourceCulture);
            }
        }
        
        public static string NotNowBtnText {
            get {
                return ResourceManager.GetString("NotNowBtnText", resourceCulture);
            }
        }
        
        public static string NoTransactionRecordsAvailable {
            get {
                return ResourceManager.GetString("NoTransactionRecordsAvailable", resourceCulture);
            }
        }
        
        public static string NoUpdateYet {
            get {
                return ResourceManager.GetString("NoUpdateYet", resourceCulture);
            }
        }
        
        public static string NoUsbPrinterConnected {
            get {
                return ResourceManager.GetString("NoUsbPrinterConnected", resourceCulture);
            }
        }
        
        public static string ObsoleteQuantity {
            get {
                return ResourceManager.GetString("ObsoleteQuantity", resourceCulture);
            }
        }
        
        public static string ObsoleteReason {
            get {
                return ResourceManager.GetString("ObsoleteReason", resourceCulture);
            }
        }
        
        public static string ObsoleteRecords {
            get {
                return ResourceManager.GetString("ObsoleteRecords", resourceCulture);
            }
        }
        
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        public static string Offline_Login {
            get {
                return ResourceManager.GetString("Offline_Login", resourceCulture);
            }
        }
        
        public static string Offline_Toast_Sentence {
            get {
                return ResourceManager.GetString("Offline_Toast_Sentence", resourceCulture);
            }
        }
        
        public static string Offline1 {
            get {
                return ResourceManager.GetString("Offline1", resourceCulture);
            }
        }
        
        public static string OfflineCashMode {
            get {
                return ResourceManager.GetString("OfflineCashMode", resourceCulture);
            }
        }
        
        public static string OfflineDesc1 {
            get {
                return ResourceManager.GetString("OfflineDesc1", resourceCulture);
            }
        }
        
        public static string OfflineDesc2 {
            get {
                return ResourceManager.GetString("OfflineDesc2", resourceCulture);
            }
        }
        
        public static string OfflineDesc3 {
            get {
                return ResourceManager.GetString("OfflineDesc3", resourceCulture);
            }
        }
        
        public static string OfflineDesc4 {
            get {
                return ResourceManager.GetString("OfflineDesc4", resourceCulture);
            }
        }
        
        public static string OfflineDesc5 {
            get {
                return ResourceManager.GetString("OfflineDesc5", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence1 {
            get {
                return ResourceManager.GetString("OfflineDescSentence1", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence10 {
            get {
                return ResourceManager.GetString("OfflineDescSentence10", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence11 {
            get {
                return ResourceManager.GetString("OfflineDescSentence11", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence12 {
            get {
                return ResourceManager.GetString("OfflineDescSentence12", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence13 {
            get {
                return ResourceManager.GetString("OfflineDescSentence13", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence2 {
            get {
                return ResourceManager.GetString("OfflineDescSentence2", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence3 {
            get {
                return ResourceManager.GetString("OfflineDescSentence3", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence4 {
            get {
                return ResourceManager.GetString("OfflineDescSentence4", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence5 {
            get {
                return ResourceManager.GetString("OfflineDescSentence5", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence6 {
            get {
                return ResourceManager.GetString("OfflineDescSentence6", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence7 {
            get {
                return ResourceManager.GetString("OfflineDescSentence7", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence8 {
            get {
                return ResourceManager.GetString("OfflineDescSentence8", resourceCulture);
            }
        }
        
        public static string OfflineDescSentence9 {
            get {
                return ResourceManager.GetString("OfflineDescSentence9", resourceCulture);
            }
        }
        
        public static string OfflineLogin_Sentence {
            get {
                return ResourceManager.GetString("OfflineLogin_Sentence", resourceCulture);
            }
        }
        
        public static string OfflineMode {
            get {
                return ResourceManager.GetString("OfflineMode", resourceCulture);
            }
        }
        
        public static string OfflineModeScanNotAvailable {
            get {
                return ResourceManager.GetString("OfflineModeScanNotAvailable", resourceCulture);
            }
        }
        
        public static string OfflineNoRefresh {
            get {
                return ResourceManager.GetString("OfflineNoRefresh", resourceCulture);
            }
        }
        
        public static string OfflineOrder {
            get {
                return ResourceManager.GetString("OfflineOrder", resourceCulture);
            }
        }
        
        public static string OKCancelDialog1 {
            get {
                return ResourceManager.GetString("OKCancelDialog1", resourceCulture);
            }
        }
        
        public static string OKCancelDialog10 {
            get {
                return ResourceManager.GetString("OKCancelDialog10", resourceCulture);
            }
        }
        
        public static string OKCancelDialog11 {
            get {
                return ResourceManager.GetString("OKCancelDialog11", resourceCulture);
            }
        }
        
        public static string OKCancelDialog12 {
            get {
                return ResourceManager.GetString("OKCancelDialog12", resourceCulture);
            }
        }
        
        public static string OKCancelDialog13 {
            get {
                return ResourceManager.GetString("OKCancelDialog13", resourceCulture);
            }
        }
        
        public static string OKCancelDialog14 {
            get {
                return ResourceManager.GetString("OKCancelDialog14", resourceCulture);
            }
        }
        
        public static string OKCancelDialog15 {
            get {
                return ResourceManager.GetString("OKCancelDialog15", resourceCulture);
            }
        }
        
        public static string OKCancelDialog16 {
            get {
                return ResourceManager.GetString("OKCancelDialog16", resourceCulture);
            }
        }
        
        public static string OKCancelDialog17 {
            get {
                return ResourceManager.GetString("OKCancelDialog17", resourceCulture);
            }
        }
        
        public static string OKCancelDialog18 {
            get {
                return ResourceManager.GetString("OKCancelDialog18", resourceCulture);
            }
        }
        
        public static string OKCancelDialog19 {
            get {
                return ResourceManager.GetString("OKCancelDialog19", resourceCulture);
            }
        }
        
        public static string OKCancelDialog2 {
            get {
                return ResourceManager.GetString("OKCancelDialog2", resourceCulture);
            }
        }
        
        public static string OKCancelDialog20 {
            get {
                return ResourceManager.GetString("OKCancelDialog20", resourceCulture);
            }
        }
        
        public static string OKCancelDialog21 {
            get {
                return ResourceManager.GetString("OKCancelDialog21", resourceCulture);
            }
        }
        
        public static string OKCancelDialog22 {
            get {
                return ResourceManager.GetString("OKCancelDialog22", resourceCulture);
            }
        }
        
        public static string OKCancelDialog23 {
            get {
                return ResourceManager.GetString("OKCancelDialog23", resourceCulture);
            }
        }
        
        public static string OKCancelDialog24 {
            get {
                return ResourceManager.GetString("OKCancelDialog24", resourceCulture);
            }
        }
        
        public static string OKCancelDialog25 {
            get {
                return ResourceManager.GetString("OKCancelDialog25", resourceCulture);
            }
        }
        
        public static string OKCancelDialog26 {
            get {
                return ResourceManager.GetString("OKCancelDialog26", resourceCulture);
            }
        }
        
        public static string OKCancelDialog27 {
            get {
                return ResourceManager.GetString("OKCancelDialog27", resourceCulture);
            }
        }
        
        public static string OKCancelDialog28 {
            get {
                return ResourceManager.GetString("OKCancelDialog28", resourceCulture);
            }
        }
        
        public static string OKCancelDialog29 {
            get {
                return ResourceManager.GetString("OKCancelDialog29", resourceCulture);
            }
        }
        
        public static string OKCancelDialog3 {
            get {
                return ResourceManager.GetString("OKCancelDialog3", resourceCulture);
            }
        }
        
        public static string OKCancelDialog4 {
            get {
                return ResourceManager.GetString("OKCancelDialog4", resourceCulture);
            }
        }
        
        public static string OKCancelDialog5 {
            get {
                return ResourceManager.GetString("OKCancelDialog5", resourceCulture);
            }
        }
        
        public static string OKCancelDialog6 {
            get {
                return ResourceManager.GetString("OKCancelDialog6", resourceCulture);
            }
        }
        
        public static string OKCancelDialog7 {
            get {
                return ResourceManager.GetString("OKCancelDialog7", resourceCulture);
            }
        }
        
        public static string OKCancelDialog8 {
            get {
                return ResourceManager.GetString("OKCancelDialog8", resourceCulture);
            }
        }
        
        public static string OKCancelDialog9 {
            get {
                return ResourceManager.GetString("OKCancelDialog9", resourceCulture);
            }
        }
        
        public static string OKCancelDialogFormat {
            get {
                return ResourceManager.GetString("OKCancelDialogFormat", resourceCulture);
            }
        }
        
        public static string OKCancelDialogFormat1 {
            get {
                return ResourceManager.GetString("OKCancelDialogFormat1", resourceCulture);
            }
        }
        
        public static string OKCancelDialogFormat2 {
            get {
                return ResourceManager.GetString("OKCancelDialogFormat2", resourceCulture);
            }
        }
        
        public static string OKCancelDialogFormat3 {
            get {
                return ResourceManager.GetString("OKCancelDialogFormat3", resourceCulture);
            }
        }
        
        public static string OKCancelDialogFormat4 {
            get {
                return ResourceManager.GetString("OKCancelDialogFormat4", resourceCulture);
            }
        }
        
        public static string OKCancelDialogFormat5 {
            get {
                return ResourceManager.GetString("OKCancelDialogFormat5", resourceCulture);
            }
        }
        
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        public static string OneClickButton {
            get {
                return ResourceManager.GetString("OneClickButton", resourceCulture);
            }
        }
        
        public static string OneLine {
            get {
                return ResourceManager.GetString("OneLine", resourceCulture);
            }
        }
        
        public static string OnlinePayment {
            get {
                return ResourceManager.GetString("OnlinePayment", resourceCulture);
            }
        }
        
        public static string OnlyChangeShift {
            get {
                return ResourceManager.GetString("OnlyChangeShift", resourceCulture);
            }
        }
        
        public static string OnlySupportAddedCloudPrinters {
            get {
                return ResourceManager.GetString("OnlySupportAddedCloudPrinters", resourceCulture);
            }
        }
        
        public static string OnScale {
            get {
                return ResourceManager.GetString("OnScale", resourceCulture);
            }
        }
        
        public static string OnScale1 {
            get {
                return ResourceManager.GetString("OnScale1", resourceCulture);
            }
        }
        
        public static string OpenCashDrawer {
            get {
                return ResourceManager.GetString("OpenCashDrawer", resourceCulture);
            }
        }
        
        public static string OpenFastAdd {
            get {
                return ResourceManager.GetString("OpenFastAdd", resourceCulture);
            }
        }
        
        public static string OperateLoad {
            get {
                return ResourceManager.GetString("OperateLoad", resourceCulture);
            }
        }
        
        public static string OperateLoading {
            get {
                return ResourceManager.GetString("OperateLoading", resourceCulture);
            }
        }
        
        public static string OperateMain1 {
            get {
                return ResourceManager.GetString("OperateMain1", resourceCulture);
            }
        }
        
        public static string OperateMain2 {
            get {
                return ResourceManager.GetString("OperateMain2", resourceCulture);
            }
        }
        
        public static string OperateMain3 {
            get {
                return ResourceManager.GetString("OperateMain3", resourceCulture);
            }
        }
        
        public static string Operating_Revenue {
            get {
                return ResourceManager.GetString("Operating_Revenue", resourceCulture);
            }
        }
        
        public static string Operation {
            get {
                return ResourceManager.GetString("Operation", resourceCulture);
            }
        }
        
        public static string OperationDialog1 {
            get {
                return ResourceManager.GetString("OperationDialog1", resourceCulture);
            }
        }
        
        public static string OperationDialog2 {
            get {
                return ResourceManager.GetString("OperationDialog2", resourceCulture);
            }
        }
        
        public static string OperationDialog3 {
            get {
                return ResourceManager.GetString("OperationDialog3", resourceCulture);
            }
        }
    }
}
