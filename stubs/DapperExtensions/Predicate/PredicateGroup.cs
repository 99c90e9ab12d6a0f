// Stand-in for DapperExtensions (DapperExtensions.Predicate): only the members this program calls.

namespace DapperExtensions.Predicate
{
    /// <summary>Predicates joined with AND; an empty group is always true.</summary>
    public class PredicateGroup : IPredicate
    {
        public GroupOperator Operator { get; set; }

        public IList<IPredicate> Predicates { get; set; } = new List<IPredicate>();

        public string GetSql(IDictionary<string, object> parameters)
        {
            List<string> parts = (Predicates ?? new List<IPredicate>())
                .Where(p => p != null)
                .Select(p => p.GetSql(parameters))
                .ToList();
            if (parts.Count == 0)
            {
                return "(1=1)";
            }
            return "(" + string.Join(" AND ", parts) + ")";
        }
    }
}
