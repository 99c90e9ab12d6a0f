/*
 * Generic reply with a success flag, two message fields, a code and an untyped data object.
 */
namespace Cashier.Model.ResponseParam
{
    public class PaySortResponse
    {
        public bool success { get; set; }

        public string message { get; set; }

        public string msg { get; set; }

        public string code { get; set; }
        
        public object data { get; set; }

    }
}
