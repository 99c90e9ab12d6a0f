// Stand-in for WebApiClientCore: only the members this program calls.
namespace WebApiClientCore
{
    /// <summary>
    /// Turns a response into the method's data type. A result that is not an instance of that
    /// type (such as null or false) means "not handled", and the body is read as JSON.
    /// </summary>
    public interface IApiResponseConverter
    {
        Task<object> ConvertAsync(ApiResponseContext context);
    }
}
