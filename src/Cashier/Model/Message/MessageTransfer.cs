/*
 * Declares a public class with no fields, properties or behaviour.
 */
namespace Cashier.Model.Message;

public class MessageTransfer
{
}
