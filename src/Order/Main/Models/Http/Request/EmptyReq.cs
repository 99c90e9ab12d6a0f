/*
 * Request model with no members, for calls that send no fields.
 */
namespace Order.Main.Models.Http.Request
{
    public class EmptyReq
    {
    }
}
