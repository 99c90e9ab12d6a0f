/*
 * Pairs a list of rows with one summary row of the same type.
 */
namespace Cashier.Model;

public class SummarizedList<T> where T : class, new()
{
    public List<T> DataList { get; set; }

    public T Summary { get; set; }
}
