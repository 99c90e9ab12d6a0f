// Stand-in for DapperExtensions (DapperExtensions): only the members this program calls.

namespace DapperExtensions
{
    /// <summary>A condition that writes itself as a SQL boolean expression, adding its values as parameters.</summary>
    public interface IPredicate
    {
        string GetSql(IDictionary<string, object> parameters);
    }

    /// <summary>Builders for predicates; the parts name this class in a `using static` and build no predicate.</summary>
    public static class Predicates
    {
    }
}
