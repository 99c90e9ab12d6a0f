/*
 * Contract for views that receive a parameterless Deactivated callback.
 */
namespace Product.Core.Interfaces
{
    /// <summary>
    /// 非激活释放
    /// </summary>
    public interface IDeactivatedView
    {
        void Deactivated();
    }
}
