// Stand-in for Microsoft.Xaml.Behaviors.Wpf: only the members this program uses.
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// The behaviors of one element. Behaviors added while the collection is attached are
    /// attached to the element at once; removed ones are detached.
    /// </summary>
    public sealed class BehaviorCollection : FreezableCollection<Behavior>, IAttachedObject
    {
        private readonly List<Behavior> _snapshot = new List<Behavior>();
        private DependencyObject _associatedObject;

        internal BehaviorCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        DependencyObject IAttachedObject.AssociatedObject => AssociatedObject;

        private DependencyObject AssociatedObject
        {
            get
            {
                ReadPreamble();
                return _associatedObject;
            }
        }

        public void Attach(DependencyObject dependencyObject)
        {
            if (ReferenceEquals(dependencyObject, AssociatedObject))
            {
                return;
            }
            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("This collection is already attached to another object.");
            }

            WritePreamble();
            _associatedObject = dependencyObject;
            WritePostscript();

            foreach (Behavior behavior in this)
            {
                behavior.Attach(dependencyObject);
            }
        }

        public void Detach()
        {
            foreach (Behavior behavior in this)
            {
                behavior.Detach();
            }

            WritePreamble();
            _associatedObject = null;
            WritePostscript();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (Behavior item in e.NewItems)
                    {
                        Added(item);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (Behavior item in e.OldItems)
                    {
                        Removed(item);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    foreach (Behavior item in e.OldItems)
                    {
                        Removed(item);
                    }
                    foreach (Behavior item in e.NewItems)
                    {
                        Added(item);
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    foreach (Behavior item in _snapshot.ToList())
                    {
                        Removed(item);
                    }
                    foreach (Behavior item in this)
                    {
                        Added(item);
                    }
                    break;
            }
        }

        private void Added(Behavior item)
        {
            if (_snapshot.Contains(item))
            {
                throw new InvalidOperationException("The same behavior cannot be added twice.");
            }
            _snapshot.Add(item);
            if (AssociatedObject != null)
            {
                item.Attach(AssociatedObject);
            }
        }

        private void Removed(Behavior item)
        {
            if (((IAttachedObject)item).AssociatedObject != null)
            {
                item.Detach();
            }
            _snapshot.Remove(item);
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection();
        }
    }
}
