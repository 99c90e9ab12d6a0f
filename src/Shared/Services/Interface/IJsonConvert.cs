/*
 * Abstracts JSON serialization; deserializing may yield null, per the nullable return type.
 */
namespace Shared.Services.Interface
{
    public interface IJsonConvert
    {
        string SerializeObject(object obj);


        T? DeserializeObject<T>(string value);
    }
}
