// Stand-in for DapperExtensions (DapperExtensions.Predicate): only the members this program calls.

namespace DapperExtensions.Predicate
{
    /// <summary>Comparison of a FieldPredicate. Eq with a list (not a string) becomes IN.</summary>
    public enum Operator
    {
        Eq
    }

    /// <summary>How a PredicateGroup joins its predicates.</summary>
    public enum GroupOperator
    {
        And
    }
}
