// Stand-in for DryIoc (DryIoc.ImTools): only the members this program calls.
namespace DryIoc.ImTools
{
    /// <summary>Copy-on-write array helpers: the container swaps whole arrays so readers need no lock.</summary>
    public static class ArrayTools
    {
        internal static T[] Append<T>(T[] source, T value)
        {
            var result = new T[source.Length + 1];
            Array.Copy(source, result, source.Length);
            result[source.Length] = value;
            return result;
        }
    }
}
