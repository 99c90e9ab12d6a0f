#pragma warning disable 1591

namespace OEM.Themes.Resources.Strings {
    public partial class Strings {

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

        public static string NetworkDetection {
            get {
                return ResourceManager.GetString("NetworkDetection", resourceCulture);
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

        public static string NoCouponYet {
            get {
                return ResourceManager.GetString("NoCouponYet", resourceCulture);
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

        public static string OnlyChangeShift {
            get {
                return ResourceManager.GetString("OnlyChangeShift", resourceCulture);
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

        public static string Operator {
            get {
                return ResourceManager.GetString("Operator", resourceCulture);
            }
        }

        public static string OptFail {
            get {
                return ResourceManager.GetString("OptFail", resourceCulture);
            }
        }

        public static string OR {
            get {
                return ResourceManager.GetString("OR", resourceCulture);
            }
        }

        public static string Order_Amount {
            get {
                return ResourceManager.GetString("Order_Amount", resourceCulture);
            }
        }

        public static string Order_OrderFlow_ItemsPerPage {
            get {
                return ResourceManager.GetString("Order_OrderFlow_ItemsPerPage", resourceCulture);
            }
        }

        public static string OrderCorrection {
            get {
                return ResourceManager.GetString("OrderCorrection", resourceCulture);
            }
        }

        public static string OrderFilter1 {
            get {
                return ResourceManager.GetString("OrderFilter1", resourceCulture);
            }
        }

        public static string OrderMeno {
            get {
                return ResourceManager.GetString("OrderMeno", resourceCulture);
            }
        }

        public static string OrderMenoSentence1 {
            get {
                return ResourceManager.GetString("OrderMenoSentence1", resourceCulture);
            }
        }

        public static string OrderNo {
            get {
                return ResourceManager.GetString("OrderNo", resourceCulture);
            }
        }

        public static string OrderPayMsg1 {
            get {
                return ResourceManager.GetString("OrderPayMsg1", resourceCulture);
            }
        }

        public static string OrderPayMsg2 {
            get {
                return ResourceManager.GetString("OrderPayMsg2", resourceCulture);
            }
        }

        public static string OrderPayMsg3 {
            get {
                return ResourceManager.GetString("OrderPayMsg3", resourceCulture);
            }
        }

        public static string OrderPayMsg4 {
            get {
                return ResourceManager.GetString("OrderPayMsg4", resourceCulture);
            }
        }

        public static string OrderPayMsg5 {
            get {
                return ResourceManager.GetString("OrderPayMsg5", resourceCulture);
            }
        }

        public static string OrderPayMsg6 {
            get {
                return ResourceManager.GetString("OrderPayMsg6", resourceCulture);
            }
        }

        public static string OrderPayProTip1 {
            get {
                return ResourceManager.GetString("OrderPayProTip1", resourceCulture);
            }
        }

        public static string OrderPayProTip2 {
            get {
                return ResourceManager.GetString("OrderPayProTip2", resourceCulture);
            }
        }

        public static string OrderPayProTip3 {
            get {
                return ResourceManager.GetString("OrderPayProTip3", resourceCulture);
            }
        }

        public static string OrderPayProTip4 {
            get {
                return ResourceManager.GetString("OrderPayProTip4", resourceCulture);
            }
        }

        public static string OrderPayProTip5 {
            get {
                return ResourceManager.GetString("OrderPayProTip5", resourceCulture);
            }
        }

        public static string OrderSource {
            get {
                return ResourceManager.GetString("OrderSource", resourceCulture);
            }
        }

        public static string OrderSource_Simp {
            get {
                return ResourceManager.GetString("OrderSource_Simp", resourceCulture);
            }
        }

        public static string OrderStatus {
            get {
                return ResourceManager.GetString("OrderStatus", resourceCulture);
            }
        }

        public static string OrderSuffix {
            get {
                return ResourceManager.GetString("OrderSuffix", resourceCulture);
            }
        }

        public static string OrderTime {
            get {
                return ResourceManager.GetString("OrderTime", resourceCulture);
            }
        }

        public static string OrderType {
            get {
                return ResourceManager.GetString("OrderType", resourceCulture);
            }
        }

        public static string OrderType_Simp {
            get {
                return ResourceManager.GetString("OrderType_Simp", resourceCulture);
            }
        }

        public static string OrderViewToast1 {
            get {
                return ResourceManager.GetString("OrderViewToast1", resourceCulture);
            }
        }

        public static string OrderViewToast2 {
            get {
                return ResourceManager.GetString("OrderViewToast2", resourceCulture);
            }
        }

        public static string OrderViewToast3 {
            get {
                return ResourceManager.GetString("OrderViewToast3", resourceCulture);
            }
        }

        public static string OrderViewToast4 {
            get {
                return ResourceManager.GetString("OrderViewToast4", resourceCulture);
            }
        }

        public static string OrderViewToast5 {
            get {
                return ResourceManager.GetString("OrderViewToast5", resourceCulture);
            }
        }

        public static string OrderViewToastFormat5 {
            get {
                return ResourceManager.GetString("OrderViewToastFormat5", resourceCulture);
            }
        }

        public static string OrderViewToastFormat6 {
            get {
                return ResourceManager.GetString("OrderViewToastFormat6", resourceCulture);
            }
        }

        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }

        public static string OtherInfo {
            get {
                return ResourceManager.GetString("OtherInfo", resourceCulture);
            }
        }

        public static string OtherSetT1 {
            get {
                return ResourceManager.GetString("OtherSetT1", resourceCulture);
            }
        }

        public static string OtherSetT2 {
            get {
                return ResourceManager.GetString("OtherSetT2", resourceCulture);
            }
        }

        public static string OtherSetT3 {
            get {
                return ResourceManager.GetString("OtherSetT3", resourceCulture);
            }
        }

        public static string OtherSetT4 {
            get {
                return ResourceManager.GetString("OtherSetT4", resourceCulture);
            }
        }

        public static string OtherSetT5 {
            get {
                return ResourceManager.GetString("OtherSetT5", resourceCulture);
            }
        }

        public static string OtherSetT6 {
            get {
                return ResourceManager.GetString("OtherSetT6", resourceCulture);
            }
        }

        public static string OtherSetTip1 {
            get {
                return ResourceManager.GetString("OtherSetTip1", resourceCulture);
            }
        }

        public static string OtherSetTip2 {
            get {
                return ResourceManager.GetString("OtherSetTip2", resourceCulture);
            }
        }

        public static string OtherSetTip3 {
            get {
                return ResourceManager.GetString("OtherSetTip3", resourceCulture);
            }
        }

        public static string OtherTip1 {
            get {
                return ResourceManager.GetString("OtherTip1", resourceCulture);
            }
        }

        public static string OtherTip2 {
            get {
                return ResourceManager.GetString("OtherTip2", resourceCulture);
            }
        }

        public static string OtherTip3 {
            get {
                return ResourceManager.GetString("OtherTip3", resourceCulture);
            }
        }

        public static string Outbound {
            get {
                return ResourceManager.GetString("Outbound", resourceCulture);
            }
        }

        public static string Outbound1 {
            get {
                return ResourceManager.GetString("Outbound1", resourceCulture);
            }
        }

        public static string OutboundCategory {
            get {
                return ResourceManager.GetString("OutboundCategory", resourceCulture);
            }
        }

        public static string OutboundQuantity {
            get {
                return ResourceManager.GetString("OutboundQuantity", resourceCulture);
            }
        }

        public static string OutboundRecords {
            get {
                return ResourceManager.GetString("OutboundRecords", resourceCulture);
            }
        }

        public static string OutboundType {
            get {
                return ResourceManager.GetString("OutboundType", resourceCulture);
            }
        }

        public static string OverTime {
            get {
                return ResourceManager.GetString("OverTime", resourceCulture);
            }
        }

        public static string PackDialogT1 {
            get {
                return ResourceManager.GetString("PackDialogT1", resourceCulture);
            }
        }

        public static string PageFormat {
            get {
                return ResourceManager.GetString("PageFormat", resourceCulture);
            }
        }

        public static string PaidToOfflineOrder {
            get {
                return ResourceManager.GetString("PaidToOfflineOrder", resourceCulture);
            }
        }

        public static string ParityBit {
            get {
                return ResourceManager.GetString("ParityBit", resourceCulture);
            }
        }

        public static string Pay {
            get {
                return ResourceManager.GetString("Pay", resourceCulture);
            }
        }

        public static string Pay_AcceptOfflineOrder {
            get {
                return ResourceManager.GetString("Pay_AcceptOfflineOrder", resourceCulture);
            }
        }

        public static string PayableAmt {
            get {
                return ResourceManager.GetString("PayableAmt", resourceCulture);
            }
        }

        public static string PayCancel {
            get {
                return ResourceManager.GetString("PayCancel", resourceCulture);
            }
        }

        public static string PayCancel1 {
            get {
                return ResourceManager.GetString("PayCancel1", resourceCulture);
            }
        }

        public static string PayFail {
            get {
                return ResourceManager.GetString("PayFail", resourceCulture);
            }
        }

        public static string PayFailBtn {
            get {
                return ResourceManager.GetString("PayFailBtn", resourceCulture);
            }
        }

        public static string PayFailMsg1 {
            get {
                return ResourceManager.GetString("PayFailMsg1", resourceCulture);
            }
        }

        public static string PayFailMsg2 {
            get {
                return ResourceManager.GetString("PayFailMsg2", resourceCulture);
            }
        }

        public static string PayFailMsg3 {
            get {
                return ResourceManager.GetString("PayFailMsg3", resourceCulture);
            }
        }

        public static string PayFailSentence1 {
            get {
                return ResourceManager.GetString("PayFailSentence1", resourceCulture);
            }
        }

        public static string PayFailSentence2 {
            get {
                return ResourceManager.GetString("PayFailSentence2", resourceCulture);
            }
        }

        public static string PayFailSentence3 {
            get {
                return ResourceManager.GetString("PayFailSentence3", resourceCulture);
            }
        }

        public static string Payment_Amount {
            get {
                return ResourceManager.GetString("Payment_Amount", resourceCulture);
            }
        }

        public static string Payment_Amount1 {
            get {
                return ResourceManager.GetString("Payment_Amount1", resourceCulture);
            }
        }

        public static string Payment_Method {
            get {
                return ResourceManager.GetString("Payment_Method", resourceCulture);
            }
        }

        public static string Payment_Reports {
            get {
                return ResourceManager.GetString("Payment_Reports", resourceCulture);
            }
        }

        public static string Payment_Type {
            get {
                return ResourceManager.GetString("Payment_Type", resourceCulture);
            }
        }

        public static string PaymentMethod {
            get {
                return ResourceManager.GetString("PaymentMethod", resourceCulture);
            }
        }

        public static string PaymentSuccessful {
            get {
                return ResourceManager.GetString("PaymentSuccessful", resourceCulture);
            }
        }

        public static string PaymentTime {
            get {
                return ResourceManager.GetString("PaymentTime", resourceCulture);
            }
        }

        public static string PaymentToast1 {
            get {
                return ResourceManager.GetString("PaymentToast1", resourceCulture);
            }
        }

        public static string PaymentToast2 {
            get {
                return ResourceManager.GetString("PaymentToast2", resourceCulture);
            }
        }

        public static string PaymentToast3 {
            get {
                return ResourceManager.GetString("PaymentToast3", resourceCulture);
            }
        }

        public static string PaymentToastFormat {
            get {
                return ResourceManager.GetString("PaymentToastFormat", resourceCulture);
            }
        }

        public static string PayOverTime {
            get {
                return ResourceManager.GetString("PayOverTime", resourceCulture);
            }
        }

        public static string PayPrompt {
            get {
                return ResourceManager.GetString("PayPrompt", resourceCulture);
            }
        }

        public static string PayTicket {
            get {
                return ResourceManager.GetString("PayTicket", resourceCulture);
            }
        }

        public static string PayTicket1 {
            get {
                return ResourceManager.GetString("PayTicket1", resourceCulture);
            }
        }

        public static string PayTicket2 {
            get {
                return ResourceManager.GetString("PayTicket2", resourceCulture);
            }
        }

        public static string PayTicket3 {
            get {
                return ResourceManager.GetString("PayTicket3", resourceCulture);
            }
        }

        public static string PayTicket4 {
            get {
                return ResourceManager.GetString("PayTicket4", resourceCulture);
            }
        }

        public static string PayTicket5 {
            get {
                return ResourceManager.GetString("PayTicket5", resourceCulture);
            }
        }

        public static string PayTicket6 {
            get {
                return ResourceManager.GetString("PayTicket6", resourceCulture);
            }
        }

        public static string PayTicket7 {
            get {
                return ResourceManager.GetString("PayTicket7", resourceCulture);
            }
        }

        public static string PayTicketBtn1 {
            get {
                return ResourceManager.GetString("PayTicketBtn1", resourceCulture);
            }
        }

        public static string PayTicketBtn2 {
            get {
                return ResourceManager.GetString("PayTicketBtn2", resourceCulture);
            }
        }

        public static string PayTicketSentence1 {
            get {
                return ResourceManager.GetString("PayTicketSentence1", resourceCulture);
            }
        }

        public static string PayTicketSentence2 {
            get {
                return ResourceManager.GetString("PayTicketSentence2", resourceCulture);
            }
        }

        public static string PayTicketSentence3 {
            get {
                return ResourceManager.GetString("PayTicketSentence3", resourceCulture);
            }
        }

        public static string PayTicketSentence4 {
            get {
                return ResourceManager.GetString("PayTicketSentence4", resourceCulture);
            }
        }

        public static string PayTicketSentence5 {
            get {
                return ResourceManager.GetString("PayTicketSentence5", resourceCulture);
            }
        }

        public static string PayTicketSentence6 {
            get {
                return ResourceManager.GetString("PayTicketSentence6", resourceCulture);
            }
        }

        public static string PayTicketTitle1 {
            get {
                return ResourceManager.GetString("PayTicketTitle1", resourceCulture);
            }
        }

        public static string PayTicketTitle2 {
            get {
                return ResourceManager.GetString("PayTicketTitle2", resourceCulture);
            }
        }

        public static string PayTicketTitle3 {
            get {
                return ResourceManager.GetString("PayTicketTitle3", resourceCulture);
            }
        }

        public static string PayTicketTitle4 {
            get {
                return ResourceManager.GetString("PayTicketTitle4", resourceCulture);
            }
        }

        public static string PayTicketTitle5 {
            get {
                return ResourceManager.GetString("PayTicketTitle5", resourceCulture);
            }
        }

        public static string PayTicketTitle6 {
            get {
                return ResourceManager.GetString("PayTicketTitle6", resourceCulture);
            }
        }

        public static string PayTicketTitle7 {
            get {
                return ResourceManager.GetString("PayTicketTitle7", resourceCulture);
            }
        }

        public static string PayTicketTitle8 {
            get {
                return ResourceManager.GetString("PayTicketTitle8", resourceCulture);
            }
        }

        public static string PayToast1 {
            get {
                return ResourceManager.GetString("PayToast1", resourceCulture);
            }
        }

        public static string PayToast2 {
            get {
                return ResourceManager.GetString("PayToast2", resourceCulture);
            }
        }

        public static string PayUnanswer {
            get {
                return ResourceManager.GetString("PayUnanswer", resourceCulture);
            }
        }

        public static string PayUnanswer3 {
            get {
                return ResourceManager.GetString("PayUnanswer3", resourceCulture);
            }
        }

        public static string PayUnanswerSentence1 {
            get {
                return ResourceManager.GetString("PayUnanswerSentence1", resourceCulture);
            }
        }

        public static string PendingPayment {
            get {
                return ResourceManager.GetString("PendingPayment", resourceCulture);
            }
        }

        public static string PendingPaySentence1 {
            get {
                return ResourceManager.GetString("PendingPaySentence1", resourceCulture);
            }
        }

        public static string PendingPayTip1 {
            get {
                return ResourceManager.GetString("PendingPayTip1", resourceCulture);
            }
        }

        public static string PickUpTip1 {
            get {
                return ResourceManager.GetString("PickUpTip1", resourceCulture);
            }
        }

        public static string Please {
            get {
                return ResourceManager.GetString("Please", resourceCulture);
            }
        }

        public static string Please_Collect_Payment {
            get {
                return ResourceManager.GetString("Please_Collect_Payment", resourceCulture);
            }
        }

        public static string Please_Enter_Activation_Code {
            get {
                return ResourceManager.GetString("Please_Enter_Activation_Code", resourceCulture);
            }
        }

        public static string Please1 {
            get {
                return ResourceManager.GetString("Please1", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
