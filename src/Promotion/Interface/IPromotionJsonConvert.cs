namespace Promotion.Interface;
/// <summary>
/// SerializeObject builds the engine input, while SerializeObjectToIgnoreJson is used only for log
/// text.
/// </summary>
public interface IPromotionJsonConvert
{
    /// <summary>
    /// 序列化对象
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    string SerializeObject(object obj);

    /// <summary>
    /// 序列化对象，忽略循环依赖引用
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    string SerializeObjectToIgnoreJson(object obj);

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="value"></param>
    /// <returns></returns>
    T DeserializeObject<T>(string value);
}
