namespace Cashier.Common.Dictionary
{
    /// <summary>
    /// 菜品模块全局字典key
    /// </summary>
    public static class ProductDictionary
    {
        /// <summary>
        /// The values serve as lookup keys, so no two constants may share a value.
        /// </summary>
        public const string AiSetting = "AiSetting";
        /// <summary>
        /// 摄像头设置key
        /// </summary>
        public const string CameraSetting = "CameraSetting";

        /// <summary>
        /// 选中的菜品
        /// </summary>
        public const string SelectImg = "SelectImg";

        /// <summary>
        /// 第一次指导Ai开启
        /// </summary>
        public const string IsFirstGuideAi = "IsFirstGuideAi";
    }

}
