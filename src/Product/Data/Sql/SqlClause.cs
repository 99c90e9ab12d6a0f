using System;
using System.Collections.Generic;
using System.Text;
using Product.Data.Sql;

namespace Product.Data.Sql
{
    public class SqlClause
    {
        private const string AllColumnSign = " * ";
        private const string Space = " ";
        /// <summary>
        /// Conditions keep their insertion order, and duplicates are kept.
        /// </summary>
        private readonly List<string> _items = new List<string>();
        private string _orderBy;
        private string _limit;
        private string[] _columns;

        public static SqlClause New()
        {
            return new SqlClause();
        }

        /// <summary>
        /// conditionFunc runs only when shouldAdd is true, and it runs at this call, not later in
        /// Build. This lets a condition that needs a non-null value be skipped safely.
        /// </summary>
        public SqlClause And(bool shouldAdd, System.Func<string> conditionFunc)
        {
            if (shouldAdd)
            {
                _items.Add(conditionFunc());
            }
            return this;
        }

        public SqlClause And(string condition)
        {
            return And(true, () => condition);
        }

        /// <summary>
        /// A later call replaces the earlier value. Build adds "order by " unless the text already
        /// begins with "order ".
        /// </summary>
        public SqlClause OrderBy(string orderBy)
        {
            _orderBy = orderBy;
            return this;
        }

        public string GetOrderBy()
        {
            return _orderBy;
        }

        public SqlClause Limit(string limit)
        {
            _limit = limit;
            return this;
        }

        /// <summary>
        /// For example, pageSize 20 and pageIndex 3 give "LIMIT 20 OFFSET 40".
        /// </summary>
        public SqlClause Limit(int pageSize, int pageIndex)
        {
            _limit = SqlHelper.BuildLimit(pageSize, pageIndex);
            return this;
        }

        public SqlClause Columns(params string[] columns)
        {
            _columns = columns;
            return this;
        }

        /// <summary>
        /// And("x=1").And("y=2").OrderBy("id") produces a newline, then " where x=1 and y=2", then
        /// a newline and "order by id". With nothing set, the result is just a newline.
        /// </summary>
        public string Build()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine();
            if (_items.Count > 0)
            {
                stringBuilder.Append(" where ");
            }
            stringBuilder.Append(string.Join(" and ", _items));
            if (_orderBy.IsNotNullAndEmpty())
            {
                // The lowercased copy is used only for the check, so the original casing and
                // spacing of _orderBy are what get emitted.
                var orderByStr = SqlHelper.TrimToLower(_orderBy).StartsWith("order ") ? _orderBy : "order by " + _orderBy;
                stringBuilder.AppendLine().Append(orderByStr);
            }
            if (_limit.IsNotNullAndEmpty())
            {
                stringBuilder.AppendLine().Append(_limit);
            }
            return stringBuilder.ToString();
        }

        public string BuildFromTemplate(string template)
        {
            // Every " * " with a space on each side is replaced, so "select * from t" takes the
            // column list, but "select *" at the end of a line does not.
            return TemplatedSqlBuilder.Build(_columns.IsNotNullAndEmpty() ? template.Replace(AllColumnSign, Space + _columns.ToCommaSeparatedString() + Space) : template, this);
        }
    }
    public static class SqlHelper
    {
        private const string Space = " ";

        /// <summary>
        /// 构造limit和offset用于分页的SQL
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex">从1开始</param>
        /// <returns></returns>
        public static string BuildLimit(int pageSize, int pageIndex)
        {
            // pageIndex starts at 1, which gives OFFSET 0.
            return $"LIMIT {pageSize} OFFSET {(pageIndex - 1) * pageSize}";
        }

        private static char GetNextCharUnicode(char value)
        {
            return (char)(value + 1);
        }

        /// <summary>
        /// 针对SQLite的注意转义的LeftLike语法，并增加大于等于和小于语句
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public static string CovnertLeftLikeToComparision(string columnName, string keyword)
        {
            if (keyword.IsNullOrEmpty())
            {
                return null;
            }
            // Prefix matching becomes a range. The keyword "ab" becomes col>='ab' and col<'ac',
            // because incrementing the last character bounds every string that starts with "ab".
            // Both branches give the same text, and quotes are doubled in both bounds.
            var nextChar = GetNextCharUnicode(keyword[keyword.Length - 1]);
            var keywordNext = keyword.Length == 1 ? nextChar.ToString() : keyword.Substring(0, keyword.Length - 1) + nextChar.ToString();
            return $"{columnName}>='{keyword.Replace("'", "''")}' and {columnName}<'{keywordNext.Replace("'", "''")}'";
        }

        public static string Escape(this string keyWord)
        {
            // SqlLite注意符号，加注意符/，与注意符之前的一个符号，以及自己，可以作为符号输入 sqlite注意符就是/，比如写两个/就能在sqlite输入/
            // [ -> /[, ] -> /], % -> /%, & -> /&, ( -> /(, and ) -> /), and ' -> ''
            if (keyWord.IsNullOrEmpty())
            {
                return keyWord;
            }
            // The slash must be doubled first, or the slashes added by the replacements below
            // would be doubled again.
            keyWord = keyWord.Replace("/", "//");
            // A quote is escaped by doubling it, not with a slash.
            keyWord = keyWord.Replace("'", "''");
            keyWord = keyWord.Replace("[", "/[");
            keyWord = keyWord.Replace("]", "/]");
            keyWord = keyWord.Replace("%", "/%");
            keyWord = keyWord.Replace("&", "/&");
            keyWord = keyWord.Replace("(", "/(");
            keyWord = keyWord.Replace(")", "/)");
            return keyWord;
        }

        public static string TrimToLower(string whereOrCompleteSql)
        {
            // TrimStart runs before tabs are replaced, so leading tabs are removed, while inner
            // tabs and Environment.NewLine sequences become spaces. For example, "\tSELECT\r\nx"
            // on Windows reads as "select x".
            return whereOrCompleteSql.ToLower().TrimStart().Replace("\t", Space).Replace(System.Environment.NewLine, Space);
        }
        public static string BuildNotDelete(string tableAlias = "")
        {
            var prefix = tableAlias.IsNotNullAndEmpty() ? tableAlias + "." : "";
            // With "p", this gives " p.deleteFlag=0 ". The spaces around it let the result be
            // concatenated without extra separators.
            return Space + prefix + "deleteFlag=0 ";
        }
    }
    public class TemplatedSqlBuilder
    {
        public const string Holder = "/**where**/";

        public static string Build(string template, SqlClause sqlClause)
        {
            return Build(template, sqlClause.Build());
        }

        public static string Build(string template, string stringClause)
        {
            if (template == null)
            {
                throw new ArgumentNullException(nameof(template));
            }

            // When stringClause is null, string.Replace removes the placeholder, and every
            // placeholder occurrence is replaced.
            return template.Replace(Holder, stringClause);
        }

        public static string BuildSelectSql(string whereOrFullSql, string selectTemplate)
        {
            string fullSql;
            if (whereOrFullSql.IsNotNullAndEmpty())
            {
                var sqlTrimedLower = SqlHelper.TrimToLower(whereOrFullSql);
                // A match needs the trailing space, so "select\n..." matches after normalising but
                // "select*" does not.
                if (sqlTrimedLower.StartsWith("select ") || sqlTrimedLower.StartsWith("with "))
                {
                    fullSql = whereOrFullSql;
                }
                else
                {
                    // "id=5" becomes "where id=5". Text already starting with where, order or
                    // limit is inserted unchanged.
                    var whereOrOthers = sqlTrimedLower.StartsWith("order ") || sqlTrimedLower.StartsWith("limit ") || sqlTrimedLower.StartsWith("where ") ? whereOrFullSql : "where " + whereOrFullSql;
                    fullSql = Build(selectTemplate, whereOrOthers);
                }
            }
            else
            {
                // Empty or null input still goes through the template, so the placeholder is
                // removed and the template's unfiltered query is returned.
                fullSql = Build(selectTemplate, "");
            }
            return fullSql;
        }
    }
}
