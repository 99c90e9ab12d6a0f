// Stand-in for DapperExtensions (DapperExtensions): only the members this program calls.
using System.Linq.Expressions;
using System.Reflection;
using DapperExtensions.Predicate;

namespace DapperExtensions
{
    /// <summary>A condition that writes itself as a SQL boolean expression, adding its values as parameters.</summary>
    public interface IPredicate
    {
        string GetSql(IDictionary<string, object> parameters);
    }

    /// <summary>Builders for predicates (the parts also name this class in a `using static`).</summary>
    public static class Predicates
    {
        /// <summary>A condition on one property of T, e.g. Field&lt;PosOrder&gt;(o =&gt; o.Id, Operator.Eq, 5).</summary>
        public static IPredicate Field<T>(Expression<Func<T, object>> expression, Operator op, object value, bool not = false) where T : class
        {
            Expression body = expression.Body;
            while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }
            if (body is not MemberExpression member || member.Member is not PropertyInfo property)
            {
                throw new ArgumentException("Field expects a property, e.g. x => x.Id.", nameof(expression));
            }
            return new FieldPredicate<T> { PropertyName = property.Name, Operator = op, Value = value, Not = not };
        }

        /// <summary>Joins predicates with AND or OR.</summary>
        public static IPredicate Group(GroupOperator op, params IPredicate[] predicate)
        {
            return new PredicateGroup { Operator = op, Predicates = predicate.ToList() };
        }
    }
}
