/*
 * Produces SQL text fragments as strings: LIMIT/OFFSET paging, a prefix match written as a range
 * comparison, escaping of quotes and of characters that LIKE treats as special, lowercased prefix
 * checks, and a deleteFlag filter. Values are written into the returned text rather than bound as
 * parameters.
 */
using System;

namespace Cashier.Data.Sql
{
    public static class SqlHelper
    {
        private const string Space = " ";

        public static string BuildLimit(int pageSize, int pageIndex)
        {
            // pageIndex counts from 1: pageSize 10 with pageIndex 1 gives OFFSET 0, and with
            // pageIndex 2 it gives OFFSET 10.
            return $"LIMIT {pageSize} OFFSET {(pageIndex - 1) * pageSize}";
        }

        private static char GetNextCharUnicode(char value)
        {
            return (char)(value + 1);
        }

        /// <summary>
        /// Returns null for a null or empty keyword. Otherwise, it raises the last character by one
        /// to form an exclusive upper bound. For column name and keyword "ab" the result is
        /// name&gt;='ab' and name&lt;'ac', which selects values that start with "ab". Single quotes
        /// in both bounds are doubled.
        /// </summary>
        public static string CovnertLeftLikeToComparision(string columnName, string keyword)
        {
            if (keyword.IsNullOrEmpty())
            {
                return null;
            }

            var nextChar = GetNextCharUnicode(keyword[keyword.Length - 1]);

            var toKeyword = keyword.Length == 1 ? nextChar.ToString() : keyword.Substring(0, keyword.Length - 1) + nextChar.ToString();

            return $"{columnName}>='{keyword.Replace("'", "''")}' and {columnName}<'{toKeyword.Replace("'", "''")}'";
        }

        public static string Escape(string keyWord)
        {
            if (keyWord.IsNullOrEmpty()) return keyWord;

            // Slashes are doubled first, so the slashes added before [, ], %, &, ( and ) are not
            // doubled again. A LIKE pattern built from this result needs '/' declared as its
            // escape character.
            keyWord = keyWord.Replace("/", @"//");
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
            // Only leading whitespace is trimmed. Tabs and newlines become spaces, so a check such
            // as StartsWith("order ") also matches "ORDER\tBY".
            return whereOrCompleteSql.ToLower().TrimStart().Replace("\t", Space).Replace(Environment.NewLine, Space);
        }

        public static string BuildNotDelete(string tableAlias = "")
        {
            // With "t", this gives " t.deleteFlag=0 "; with no alias, it gives " deleteFlag=0 ".
            // The spaces around the text let it be concatenated directly.
            string prefix = tableAlias.IsNotNullAndEmpty() ? tableAlias + "." : "";
            return $" {prefix}deleteFlag=0 ";
        }
    }
}
