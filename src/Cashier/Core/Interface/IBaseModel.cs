namespace Cashier.Core.Interface
{
    /// <summary>
    /// Marks a model that can be sent between view models through SendMessageEvent.
    /// </summary>
    public interface IBaseModel
    {
    }
}
