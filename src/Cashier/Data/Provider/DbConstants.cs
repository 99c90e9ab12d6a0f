/*
 * Holds the database file location, given as a relative path.
 */
namespace Cashier.Data.Provider;

public static class DbConstants
{
    /// <summary>
    /// 数据库文件路径
    /// </summary>
    public const string DbFilePath = "data/db/pos.db";
}
