/*
 * Pairs a MessageOpType with a variable-length argument array.
 */
using Cashier.Common.Enums;

namespace Cashier.Common.Model
{
    public class MessageBase
    {
        public MessageOpType OpType { get; set; }

        public object[] Params { get; set; }

        public MessageBase(MessageOpType opType, params object[] parameters)
        {
            OpType = opType;
            Params = parameters;
        }

        /// <summary>
        /// Private, so code outside the class must supply an operation type to construct one.
        /// </summary>
        private MessageBase() {}
    }
}
