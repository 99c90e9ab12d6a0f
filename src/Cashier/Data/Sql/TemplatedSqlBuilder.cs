using System;

namespace Cashier.Data.Sql
{
    /// <summary>
    /// 首先定义模板， /**where**/是替换的占位符
    ///     var template = "SELECT * FROM table /**where**/";
    ///     var builder = SqlClause.New()
    ///                            .And(filter.Age > 0, () => $"Age={filter.Age}");
    ///
    ///     //替换模板的占位符,获取最终生成的sql语句
    ///     var sql=builder.BuildFromTemplate(template);
    ///     
    /// </summary>
    public class TemplatedSqlBuilder
    {
        public const string Holder = "/**where**/";

        public static string Build(string template, SqlClause sqlClause)
        {
            // Builds the SqlClause first and then substitutes its text.
            return Build(template, sqlClause.Build());
        }

        public static string Build(string template,string stringClause)
        {
            if (template == null)
            {
                throw new ArgumentNullException(nameof(template));
            }

            // Every occurrence of the placeholder is replaced; a template without the placeholder
            // comes back unchanged.
            return template.Replace(Holder, stringClause);
        }

        /// <summary>
        /// 以条件语句开头或完整sql开头的场景
        /// </summary>
        /// <param name="whereOrFullSql"></param>
        /// <param name="selectTemplate"></param>
        /// <returns></returns>
        public static string BuildSelectSql(string whereOrFullSql, string selectTemplate)
        {
            if (whereOrFullSql.IsNotNullAndEmpty())
            {
                string sqlTrimToLower = SqlHelper.TrimToLower(whereOrFullSql);

                // A statement starting with select or with, in any case and after leading
                // whitespace, is taken as complete and selectTemplate is ignored.
                if (sqlTrimToLower.StartsWith("select ") || sqlTrimToLower.StartsWith("with ") )
                {
                    return whereOrFullSql;
                }
                else
                {
                    // For example, "id=1" becomes "where id=1" in the template, while "order by
                    // id" or "limit 10" are inserted as given. The original text is used, not its
                    // lowercased copy.
                    return Build(selectTemplate, sqlTrimToLower.StartsWith("order ")|| sqlTrimToLower.StartsWith("limit ")||sqlTrimToLower.StartsWith("where ") ? whereOrFullSql : ("where " + whereOrFullSql));
                }
            }
            else
            {
                // A null or empty input removes the placeholder, giving the template with no
                // filter.
                return Build(selectTemplate,"");
            }
        }
    }
}
