/*
 * Shared read-only event args that callers pass when raising PropertyChanged, so no new object is
 * allocated for each change. Each one's name comes from nameof on its own field, so a field's name
 * must match the property it announces; renaming one without the other breaks bindings.
 */
using System.ComponentModel;

namespace Cashier.Model.Shift;

/// <summary>
/// One PropertyChangedEventArgs per shift-row property, made once and reused on every raise.
/// </summary>
public static class CachedPropertyChangedArgs
{
    public static readonly PropertyChangedEventArgs Amount = new PropertyChangedEventArgs(nameof(Amount));
    public static readonly PropertyChangedEventArgs Code = new PropertyChangedEventArgs(nameof(Code));
    public static readonly PropertyChangedEventArgs IsExpand = new PropertyChangedEventArgs(nameof(IsExpand));
    public static readonly PropertyChangedEventArgs Items = new PropertyChangedEventArgs(nameof(Items));
    public static readonly PropertyChangedEventArgs OnExpandChanged = new PropertyChangedEventArgs(nameof(OnExpandChanged));
    public static readonly PropertyChangedEventArgs Quantity = new PropertyChangedEventArgs(nameof(Quantity));
    public static readonly PropertyChangedEventArgs TypeName = new PropertyChangedEventArgs(nameof(TypeName));
}
