/*
 * Kinds of AI operation carried as the payload of ExcuteAiEvent.
 */
namespace Cashier.Core.Enums
{
    public enum AiOperationType
    {
        Defalut,
        Pay,
        Auto,
        Start
    }
}
