namespace OEM.Themes.Resources.Strings {
    public partial class Strings {

        public static string Mem_MemTab_ScanToRegist {
            get {
                return ResourceManager.GetString("Mem_MemTab_ScanToRegist", resourceCulture);
            }
        }
        
        public static string Mem_Register_Address {
            get {
                return ResourceManager.GetString("Mem_Register_Address", resourceCulture);
            }
        }
        
        public static string Mem_Register_Age {
            get {
                return ResourceManager.GetString("Mem_Register_Age", resourceCulture);
            }
        }
        
        public static string Mem_Register_CardNum {
            get {
                return ResourceManager.GetString("Mem_Register_CardNum", resourceCulture);
            }
        }
        
        public static string Mem_Register_ConfirmExitNoSave {
            get {
                return ResourceManager.GetString("Mem_Register_ConfirmExitNoSave", resourceCulture);
            }
        }
        
        public static string Mem_Register_DeleteInfo {
            get {
                return ResourceManager.GetString("Mem_Register_DeleteInfo", resourceCulture);
            }
        }
        
        public static string Mem_Register_EmailAddress {
            get {
                return ResourceManager.GetString("Mem_Register_EmailAddress", resourceCulture);
            }
        }
        
        public static string Mem_Register_EndDate {
            get {
                return ResourceManager.GetString("Mem_Register_EndDate", resourceCulture);
            }
        }
        
        public static string Mem_Register_Enter11PhoneNum {
            get {
                return ResourceManager.GetString("Mem_Register_Enter11PhoneNum", resourceCulture);
            }
        }
        
        public static string Mem_Register_MemCardNo {
            get {
                return ResourceManager.GetString("Mem_Register_MemCardNo", resourceCulture);
            }
        }
        
        public static string Mem_Register_MemClass {
            get {
                return ResourceManager.GetString("Mem_Register_MemClass", resourceCulture);
            }
        }
        
        public static string Mem_Register_MemNo {
            get {
                return ResourceManager.GetString("Mem_Register_MemNo", resourceCulture);
            }
        }
        
        public static string Mem_Register_MemStatus {
            get {
                return ResourceManager.GetString("Mem_Register_MemStatus", resourceCulture);
            }
        }
        
        public static string Mem_Register_MoreInfo {
            get {
                return ResourceManager.GetString("Mem_Register_MoreInfo", resourceCulture);
            }
        }
        
        public static string Mem_Register_Must {
            get {
                return ResourceManager.GetString("Mem_Register_Must", resourceCulture);
            }
        }
        
        public static string Mem_Register_NewShippingInfo {
            get {
                return ResourceManager.GetString("Mem_Register_NewShippingInfo", resourceCulture);
            }
        }
        
        public static string Mem_Register_Notes {
            get {
                return ResourceManager.GetString("Mem_Register_Notes", resourceCulture);
            }
        }
        
        public static string Mem_Register_PhoneNum {
            get {
                return ResourceManager.GetString("Mem_Register_PhoneNum", resourceCulture);
            }
        }
        
        public static string Mem_Register_PleaseEnterNullGenerate {
            get {
                return ResourceManager.GetString("Mem_Register_PleaseEnterNullGenerate", resourceCulture);
            }
        }
        
        public static string Mem_Register_RegisterDate {
            get {
                return ResourceManager.GetString("Mem_Register_RegisterDate", resourceCulture);
            }
        }
        
        public static string Mem_Register_RegisterMem {
            get {
                return ResourceManager.GetString("Mem_Register_RegisterMem", resourceCulture);
            }
        }
        
        public static string Mem_Register_ScanToVerify {
            get {
                return ResourceManager.GetString("Mem_Register_ScanToVerify", resourceCulture);
            }
        }
        
        public static string Mem_Register_SelectMemClass {
            get {
                return ResourceManager.GetString("Mem_Register_SelectMemClass", resourceCulture);
            }
        }
        
        public static string Mem_Register_ShippingInfo {
            get {
                return ResourceManager.GetString("Mem_Register_ShippingInfo", resourceCulture);
            }
        }
        
        public static string Mem_Register_Source {
            get {
                return ResourceManager.GetString("Mem_Register_Source", resourceCulture);
            }
        }
        
        public static string Mem_Register_SourceStore {
            get {
                return ResourceManager.GetString("Mem_Register_SourceStore", resourceCulture);
            }
        }
        
        public static string Mem_Register_VerifyCardType {
            get {
                return ResourceManager.GetString("Mem_Register_VerifyCardType", resourceCulture);
            }
        }
        
        public static string Mem_RegisterLogin_EnterCardNo {
            get {
                return ResourceManager.GetString("Mem_RegisterLogin_EnterCardNo", resourceCulture);
            }
        }
        
        public static string Mem_RegisterLogin_TempNoInfo {
            get {
                return ResourceManager.GetString("Mem_RegisterLogin_TempNoInfo", resourceCulture);
            }
        }
        
        public static string Mem_RightView_LastMonthAOV {
            get {
                return ResourceManager.GetString("Mem_RightView_LastMonthAOV", resourceCulture);
            }
        }
        
        public static string Mem_RightView_LastMonthCount {
            get {
                return ResourceManager.GetString("Mem_RightView_LastMonthCount", resourceCulture);
            }
        }
        
        public static string Mem_RightView_ThisMonthAOV {
            get {
                return ResourceManager.GetString("Mem_RightView_ThisMonthAOV", resourceCulture);
            }
        }
        
        public static string Mem_RightView_ThisMonthCount {
            get {
                return ResourceManager.GetString("Mem_RightView_ThisMonthCount", resourceCulture);
            }
        }
        
        public static string Mem_RightView_TradeInfo {
            get {
                return ResourceManager.GetString("Mem_RightView_TradeInfo", resourceCulture);
            }
        }
        
        public static string Member__TopUpBonus {
            get {
                return ResourceManager.GetString("Member_ TopUpBonus", resourceCulture);
            }
        }
        
        public static string Member_AccumulatedAcquiredPoints {
            get {
                return ResourceManager.GetString("Member_AccumulatedAcquiredPoints", resourceCulture);
            }
        }
        
        public static string Member_ActualTopUp {
            get {
                return ResourceManager.GetString("Member_ActualTopUp", resourceCulture);
            }
        }
        
        public static string Member_AdminPassword {
            get {
                return ResourceManager.GetString("Member_AdminPassword", resourceCulture);
            }
        }
        
        public static string Member_AllLevels {
            get {
                return ResourceManager.GetString("Member_AllLevels", resourceCulture);
            }
        }
        
        public static string Member_BackfillPoints {
            get {
                return ResourceManager.GetString("Member_BackfillPoints", resourceCulture);
            }
        }
        
        public static string Member_Balance_AllStatus {
            get {
                return ResourceManager.GetString("Member_Balance_AllStatus", resourceCulture);
            }
        }
        
        public static string Member_Balance_AllTypes {
            get {
                return ResourceManager.GetString("Member_Balance_AllTypes", resourceCulture);
            }
        }
        
        public static string Member_Balance_Payments {
            get {
                return ResourceManager.GetString("Member_Balance_Payments", resourceCulture);
            }
        }
        
        public static string Member_Balance_Status_Failed {
            get {
                return ResourceManager.GetString("Member_Balance_Status_Failed", resourceCulture);
            }
        }
        
        public static string Member_Balance_Status_Processing {
            get {
                return ResourceManager.GetString("Member_Balance_Status_Processing", resourceCulture);
            }
        }
        
        public static string Member_Balance_Status_Successful {
            get {
                return ResourceManager.GetString("Member_Balance_Status_Successful", resourceCulture);
            }
        }
        
        public static string Member_Balance_Type_Consume {
            get {
                return ResourceManager.GetString("Member_Balance_Type_Consume", resourceCulture);
            }
        }
        
        public static string Member_Balance_Type_ConsumptionRefund {
            get {
                return ResourceManager.GetString("Member_Balance_Type_ConsumptionRefund", resourceCulture);
            }
        }
        
        public static string Member_Balance_Type_ManualWriteOff {
            get {
                return ResourceManager.GetString("Member_Balance_Type_ManualWriteOff", resourceCulture);
            }
        }
        
        public static string Member_BalanceSupplementaryRecord {
            get {
                return ResourceManager.GetString("Member_BalanceSupplementaryRecord", resourceCulture);
            }
        }
        
        public static string Member_BaseInfo_Age {
            get {
                return ResourceManager.GetString("Member_BaseInfo_Age", resourceCulture);
            }
        }
        
        public static string Member_BaseInfo_Balance {
            get {
                return ResourceManager.GetString("Member_BaseInfo_Balance", resourceCulture);
            }
        }
        
        public static string Member_BaseInfo_ConsumptionTimes {
            get {
                return ResourceManager.GetString("Member_BaseInfo_ConsumptionTimes", resourceCulture);
            }
        }
        
        public static string Member_BaseInfo_EditBtn {
            get {
                return ResourceManager.GetString("Member_BaseInfo_EditBtn", resourceCulture);
            }
        }
        
        public static string Member_BaseInfo_MemberManagement {
            get {
                return ResourceManager.GetString("Member_BaseInfo_MemberManagement", resourceCulture);
            }
        }
        
        public static string Member_BaseInfo_MobileNo {
            get {
                return ResourceManager.GetString("Member_BaseInfo_MobileNo", resourceCulture);
            }
        }
        
        public static string Member_BaseInfo_Points {
            get {
                return ResourceManager.GetString("Member_BaseInfo_Points", resourceCulture);
            }
        }
        
        public static string Member_BasicInfo_Title {
            get {
                return ResourceManager.GetString("Member_BasicInfo_Title", resourceCulture);
            }
        }
        
        public static string Member_Card_No {
            get {
                return ResourceManager.GetString("Member_Card_No", resourceCulture);
            }
        }
        
        public static string Member_CardNumber {
            get {
                return ResourceManager.GetString("Member_CardNumber", resourceCulture);
            }
        }
        
        public static string Member_Day {
            get {
                return ResourceManager.GetString("Member_Day", resourceCulture);
            }
        }
        
        public static string Member_Deactivated {
            get {
                return ResourceManager.GetString("Member_Deactivated", resourceCulture);
            }
        }
        
        public static string Member_Enabling {
            get {
                return ResourceManager.GetString("Member_Enabling", resourceCulture);
            }
        }
        
        public static string Member_GrowthValue {
            get {
                return ResourceManager.GetString("Member_GrowthValue", resourceCulture);
            }
        }
        
        public static string Member_List_AllStatus {
            get {
                return ResourceManager.GetString("Member_List_AllStatus", resourceCulture);
            }
        }
        
        public static string Member_List_Status_Active {
            get {
                return ResourceManager.GetString("Member_List_Status_Active", resourceCulture);
            }
        }
        
        public static string Member_List_Status_Disabled {
            get {
                return ResourceManager.GetString("Member_List_Status_Disabled", resourceCulture);
            }
        }
        
        public static string Member_List_Status_PendingActivation {
            get {
                return ResourceManager.GetString("Member_List_Status_PendingActivation", resourceCulture);
            }
        }
        
        public static string Member_Login {
            get {
                return ResourceManager.GetString("Member_Login", resourceCulture);
            }
        }
        
        public static string Member_Login_ErrorMsg {
            get {
                return ResourceManager.GetString("Member_Login_ErrorMsg", resourceCulture);
            }
        }
        
        public static string Member_MaxLevelReached {
            get {
                return ResourceManager.GetString("Member_MaxLevelReached", resourceCulture);
            }
        }
        
        public static string Member_MemberList {
            get {
                return ResourceManager.GetString("Member_MemberList", resourceCulture);
            }
        }
        
        public static string Member_MemberLoginResultView_MemberBalance {
            get {
                return ResourceManager.GetString("Member_MemberLoginResultView_MemberBalance", resourceCulture);
            }
        }
        
        public static string Member_Month {
            get {
                return ResourceManager.GetString("Member_Month", resourceCulture);
            }
        }
        
        public static string Member_NeedToUpgrade {
            get {
                return ResourceManager.GetString("Member_NeedToUpgrade", resourceCulture);
            }
        }
        
        public static string Member_Nickname {
            get {
                return ResourceManager.GetString("Member_Nickname", resourceCulture);
            }
        }
        
        public static string Member_NoMoreData {
            get {
                return ResourceManager.GetString("Member_NoMoreData", resourceCulture);
            }
        }
        
        public static string Member_Permissions {
            get {
                return ResourceManager.GetString("Member_Permissions", resourceCulture);
            }
        }
        
        public static string Member_Point_Type {
            get {
                return ResourceManager.GetString("Member_Point_Type", resourceCulture);
            }
        }
        
        public static string Member_Points_Change {
            get {
                return ResourceManager.GetString("Member_Points_Change", resourceCulture);
            }
        }
        
        public static string Member_PointsDetails {
            get {
                return ResourceManager.GetString("Member_PointsDetails", resourceCulture);
            }
        }
        
        public static string Member_PointsInformation {
            get {
                return ResourceManager.GetString("Member_PointsInformation", resourceCulture);
            }
        }
        
        public static string Member_PointsRedemption {
            get {
                return ResourceManager.GetString("Member_PointsRedemption", resourceCulture);
            }
        }
        
        public static string Member_Recharge_AllStatus {
            get {
                return ResourceManager.GetString("Member_Recharge_AllStatus", resourceCulture);
            }
        }
        
        public static string Member_Recharge_AllTypes {
            get {
                return ResourceManager.GetString("Member_Recharge_AllTypes", resourceCulture);
            }
        }
        
        public static string Member_Recharge_Print {
            get {
                return ResourceManager.GetString("Member_Recharge_Print", resourceCulture);
            }
        }
        
        public static string Member_Recharge_Status_Failed {
            get {
                return ResourceManager.GetString("Member_Recharge_Status_Failed", resourceCulture);
            }
        }
        
        public static string Member_Recharge_Status_Processing {
            get {
                return ResourceManager.GetString("Member_Recharge_Status_Processing", resourceCulture);
            }
        }
        
        public static string Member_Recharge_Status_Successful {
            get {
                return ResourceManager.GetString("Member_Recharge_Status_Successful", resourceCulture);
            }
        }
        
        public static string Member_Recharge_Type_ManualRecharge {
            get {
                return ResourceManager.GetString("Member_Recharge_Type_ManualRecharge", resourceCulture);
            }
        }
        
        public static string Member_Recharge_Type_Recharge {
            get {
                return ResourceManager.GetString("Member_Recharge_Type_Recharge", resourceCulture);
            }
        }
        
        public static string Member_Recharge_Type_RechargeBonus {
            get {
                return ResourceManager.GetString("Member_Recharge_Type_RechargeBonus", resourceCulture);
            }
        }
        
        public static string Member_Recharge_Type_RechargeRefund {
            get {
                return ResourceManager.GetString("Member_Recharge_Type_RechargeRefund", resourceCulture);
            }
        }
        
        public static string Member_RechargeDetails {
            get {
                return ResourceManager.GetString("Member_RechargeDetails", resourceCulture);
            }
        }
        
        public static string Member_RedeemedBalance {
            get {
                return ResourceManager.GetString("Member_RedeemedBalance", resourceCulture);
            }
        }
        
        public static string Member_Redemption {
            get {
                return ResourceManager.GetString("Member_Redemption", resourceCulture);
            }
        }
        
        public static string Member_Remarks {
            get {
                return ResourceManager.GetString("Member_Remarks", resourceCulture);
            }
        }
        
        public static string Member_Score_AllTypes {
            get {
                return ResourceManager.GetString("Member_Score_AllTypes", resourceCulture);
            }
        }
        
        public static string Member_Score_Type_Add {
            get {
                return ResourceManager.GetString("Member_Score_Type_Add", resourceCulture);
            }
        }
        
        public static string Member_Score_Type_Deduct {
            get {
                return ResourceManager.GetString("Member_Score_Type_Deduct", resourceCulture);
            }
        }
        
        public static string Member_ScoreTrade_Empty {
            get {
                return ResourceManager.GetString("Member_ScoreTrade_Empty", resourceCulture);
            }
        }
        
        public static string Member_Statue_Content {
            get {
                return ResourceManager.GetString("Member_Statue_Content", resourceCulture);
            }
        }
        
        public static string Member_Statue_Title {
            get {
                return ResourceManager.GetString("Member_Statue_Title", resourceCulture);
            }
        }
        
        public static string Member_StoredValueInfo {
            get {
                return ResourceManager.GetString("Member_StoredValueInfo", resourceCulture);
            }
        }
        
        public static string Member_Supplementary {
            get {
                return ResourceManager.GetString("Member_Supplementary", resourceCulture);
            }
        }
        
        public static string Member_TotalActualTopUp {
            get {
                return ResourceManager.GetString("Member_TotalActualTopUp", resourceCulture);
            }
        }
        
        public static string Member_TotalExpiredPoints {
            get {
                return ResourceManager.GetString("Member_TotalExpiredPoints", resourceCulture);
            }
        }
        
        public static string Member_TotalRedeemedPoints {
            get {
                return ResourceManager.GetString("Member_TotalRedeemedPoints", resourceCulture);
            }
        }
        
        public static string Member_TotalTopUpAmount {
            get {
                return ResourceManager.GetString("Member_TotalTopUpAmount", resourceCulture);
            }
        }
        
        public static string Member_TotalTopUpBonus {
            get {
                return ResourceManager.GetString("Member_TotalTopUpBonus", resourceCulture);
            }
        }
        
        public static string Member_TransactionDetails {
            get {
                return ResourceManager.GetString("Member_TransactionDetails", resourceCulture);
            }
        }
        
        public static string MemberActivate {
            get {
                return ResourceManager.GetString("MemberActivate", resourceCulture);
            }
        }
        
        public static string MemberInfoTip1 {
            get {
                return ResourceManager.GetString("MemberInfoTip1", resourceCulture);
            }
        }
        
        public static string MemberInfoTip2 {
            get {
                return ResourceManager.GetString("MemberInfoTip2", resourceCulture);
            }
        }
        
        public static string MemberInfoTip3 {
            get {
                return ResourceManager.GetString("MemberInfoTip3", resourceCulture);
            }
        }
        
        public static string MemberInfoTip4 {
            get {
                return ResourceManager.GetString("MemberInfoTip4", resourceCulture);
            }
        }
        
        public static string MemberInfoTip5 {
            get {
                return ResourceManager.GetString("MemberInfoTip5", resourceCulture);
            }
        }
        
        public static string MemberListViewWatermark {
            get {
                return ResourceManager.GetString("MemberListViewWatermark", resourceCulture);
            }
        }
        
        public static string MemberListWatermark {
            get {
                return ResourceManager.GetString("MemberListWatermark", resourceCulture);
            }
        }
        
        public static string MemberMorePay1 {
            get {
                return ResourceManager.GetString("MemberMorePay1", resourceCulture);
            }
        }
        
        public static string MemberMorePayToast1 {
            get {
                return ResourceManager.GetString("MemberMorePayToast1", resourceCulture);
            }
        }
        
        public static string MemberMorePayToast2 {
            get {
                return ResourceManager.GetString("MemberMorePayToast2", resourceCulture);
            }
        }
        
        public static string MemberMorePayToast3 {
            get {
                return ResourceManager.GetString("MemberMorePayToast3", resourceCulture);
            }
        }
        
        public static string MemberMorePayToast4 {
            get {
                return ResourceManager.GetString("MemberMorePayToast4", resourceCulture);
            }
        }
        
        public static string MemberMorePayToast5 {
            get {
                return ResourceManager.GetString("MemberMorePayToast5", resourceCulture);
            }
        }
        
        public static string MemberMorePayToast6 {
            get {
                return ResourceManager.GetString("MemberMorePayToast6", resourceCulture);
            }
        }
        
        public static string MemberMorePayToast7 {
            get {
                return ResourceManager.GetString("MemberMorePayToast7", resourceCulture);
            }
        }
        
        public static string MemberMorePayToast8 {
            get {
                return ResourceManager.GetString("MemberMorePayToast8", resourceCulture);
            }
        }
        
        public static string MemberOnceCardFormat {
            get {
                return ResourceManager.GetString("MemberOnceCardFormat", resourceCulture);
            }
        }
        
        public static string MemberOnceCardTip1 {
            get {
                return ResourceManager.GetString("MemberOnceCardTip1", resourceCulture);
            }
        }
        
        public static string MemberOnceCardTip2 {
            get {
                return ResourceManager.GetString("MemberOnceCardTip2", resourceCulture);
            }
        }
        
        public static string MemberOnceCardTip3 {
            get {
                return ResourceManager.GetString("MemberOnceCardTip3", resourceCulture);
            }
        }
        
        public static string MemberOnceCardTip5 {
            get {
                return ResourceManager.GetString("MemberOnceCardTip5", resourceCulture);
            }
        }
        
        public static string MemberOnceCardTip6 {
            get {
                return ResourceManager.GetString("MemberOnceCardTip6", resourceCulture);
            }
        }
        
        public static string MemberOnceCardTip7 {
            get {
                return ResourceManager.GetString("MemberOnceCardTip7", resourceCulture);
            }
        }
        
        public static string MemberPayment {
            get {
                return ResourceManager.GetString("MemberPayment", resourceCulture);
            }
        }
        
        public static string MemberPayToast1 {
            get {
                return ResourceManager.GetString("MemberPayToast1", resourceCulture);
            }
        }
        
        public static string MemberPayToast10 {
            get {
                return ResourceManager.GetString("MemberPayToast10", resourceCulture);
            }
        }
        
        public static string MemberPayToast11 {
            get {
                return ResourceManager.GetString("MemberPayToast11", resourceCulture);
            }
        }
        
        public static string MemberPayToast12 {
            get {
                return ResourceManager.GetString("MemberPayToast12", resourceCulture);
            }
        }
        
        public static string MemberPayToast13 {
            get {
                return ResourceManager.GetString("MemberPayToast13", resourceCulture);
            }
        }
        
        public static string MemberPayToast14 {
            get {
                return ResourceManager.GetString("MemberPayToast14", resourceCulture);
            }
        }
        
        public static string MemberPayToast15 {
            get {
                return ResourceManager.GetString("MemberPayToast15", resourceCulture);
            }
        }
        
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
        
        public static string Net_Weight {
            get {
                return ResourceManager.GetString("Net_Weight", resourceCulture);
            }
        }
    }
}
