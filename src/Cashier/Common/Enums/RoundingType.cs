namespace Cashier.Common.Enums
{
    /// <summary>
    /// Values are explicit, so reordering members keeps their numbers.
    /// </summary>
    public enum RoundingType
    {
        RoundedMaLing = 0, //四舍五入 到分 
        DownwardMaLing = 1, //向下取整 到分 
        UpwardMaLing = 2, //向上取整 到分 
        DownwardMaLingToYuan = 3,//抹到元向下取整到元
        MaLingJiao = 4,// 抹到角
        MaLingFen = 5,// 抹到分
    }
}
