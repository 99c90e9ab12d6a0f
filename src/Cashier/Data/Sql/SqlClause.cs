using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cashier.Data.Sql
{
    public class SqlClause
    {
        private const string AllColumnSign = " * ";
        private const string Space = " ";

        private readonly List<string> _items= new List<string>();

        private string _orderBy;
        private string _limit;
        private string[] _columns;
        public static SqlClause New()
        {
            return new SqlClause();
        }

        /// <summary>
        /// conditionFunc runs only when shouldAdd is true, so a condition built from an absent
        /// filter value is never evaluated.
        /// </summary>
        public SqlClause And(bool shouldAdd,Func<string> conditionFunc)
        {
            if (shouldAdd)
            {
                _items.Add(conditionFunc());
            }
            return this;
        }
         
        public SqlClause And(string condition)
        {
            return And(true, () =>
            {
                return condition;
            });
        }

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

        public SqlClause Limit(int pageSize, int pageIndex)
        {
            // For example, Limit(20, 3) stores "LIMIT 20 OFFSET 40"; pageIndex counts from 1.
            _limit = SqlHelper.BuildLimit(pageSize, pageIndex);
            return this;
        }

        /// <summary>
        /// Replaces any earlier column list; it is used only by BuildFromTemplate.
        /// </summary>
        public SqlClause Columns(params string[] columns)
        {
            _columns = columns;
            return this;
        }

        public string Build()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();

            if (_items.Count > 0)
            {
                // The conditions are joined with " and " without extra parentheses, so a condition
                // containing OR must bring its own parentheses to keep its meaning.
                sb.Append(" where ");
            }

            sb.Append(string.Join(" and ", _items));

            if (_orderBy.IsNotNullAndEmpty())
            {
                // Lets callers pass either "id desc", which becomes "order by id desc", or a value
                // that already starts with "order " in any case, which is kept as it is.
                string orderBySql = SqlHelper.TrimToLower(_orderBy).StartsWith("order ") ? _orderBy : "order by " + _orderBy;
                sb.AppendLine().Append(orderBySql);
            }

            if (_limit.IsNotNullAndEmpty())
            {
                sb.AppendLine().Append(_limit);
            }

            return sb.ToString();
        }

        public string BuildFromTemplate(string template)
        {
            return TemplatedSqlBuilder.Build(_columns.IsNotNullAndEmpty() ? template.Replace(AllColumnSign, " " + _columns.ToCommaSeparatedString() + " ") : template, this);
        }
    }
}
