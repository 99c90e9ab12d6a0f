namespace Order.Main.Enums
{
    /// <summary>
    /// 售后申请角色（applyRole）：1 用户，2 门店员工，3 平台
    /// </summary>
    public enum AfterSaleTakeOrderApplyRoleType
    {
        USER = 1,
        STORE = 2,
        PLATFORM = 3,
    }
}
