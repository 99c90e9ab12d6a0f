/*
 * A type with one settable string id and no behavior.
 */
namespace Cashier.Model
{
    public class ReqResult
    {
        public string id { get; set; }
    }
}
