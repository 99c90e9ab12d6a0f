// Stand-in for HandyControl.Collections.ManualObservableCollection<T>: an ObservableCollection built from a list.
using System.Collections.ObjectModel;

namespace HandyControl.Collections;

public class ManualObservableCollection<T> : ObservableCollection<T>
{
    public ManualObservableCollection(IEnumerable<T> collection) : base(collection)
    {
    }
}
