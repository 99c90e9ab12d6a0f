// Stand-in for Microsoft.Xaml.Behaviors.Wpf: only the members this program uses.
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// Base of every behavior. It is a Freezable (Animatable) so that, held in the
    /// Interaction.Behaviors collection, its bindings see the element's DataContext.
    /// </summary>
    public abstract class Behavior : Animatable, IAttachedObject
    {
        private readonly Type _associatedType;
        private DependencyObject _associatedObject;

        internal Behavior(Type associatedType)
        {
            _associatedType = associatedType;
        }

        /// <summary>The element this behavior is attached to, or null.</summary>
        protected DependencyObject AssociatedObject
        {
            get
            {
                ReadPreamble();
                return _associatedObject;
            }
        }

        DependencyObject IAttachedObject.AssociatedObject => AssociatedObject;

        /// <summary>Called after the behavior is attached to AssociatedObject.</summary>
        protected virtual void OnAttached()
        {
        }

        /// <summary>Called just before the behavior is detached; AssociatedObject is still set.</summary>
        protected virtual void OnDetaching()
        {
        }

        public void Attach(DependencyObject dependencyObject)
        {
            if (ReferenceEquals(dependencyObject, AssociatedObject))
            {
                return;
            }
            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("This behavior is already attached to another object.");
            }
            if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException(
                    $"{GetType().Name} can only be attached to a {_associatedType.Name}, not to a {dependencyObject.GetType().Name}.");
            }

            WritePreamble();
            _associatedObject = dependencyObject;
            WritePostscript();

            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            OnDetaching();

            WritePreamble();
            _associatedObject = null;
            WritePostscript();
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    /// <summary>A behavior for elements of type T.</summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior()
            : base(typeof(T))
        {
        }

        /// <summary>The element this behavior is attached to, or null.</summary>
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
