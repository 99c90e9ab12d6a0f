// Stand-in for Prism (Prism.DryIoc): only the members this program calls.
using DryIoc;
using Prism.Ioc;

namespace Prism.DryIoc
{
    /// <summary>Prism's container interfaces over the DryIoc container; it registers itself as IContainerExtension and IContainerProvider.</summary>
    public class DryIocContainerExtension : IContainerExtension
    {
        public DryIocContainerExtension()
        {
            Instance = new Container();
            RegisterInstance(typeof(IContainerExtension), this);
            RegisterInstance(typeof(IContainerProvider), this);
        }

        public Container Instance { get; }

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            if (instance == null) throw new ArgumentNullException(nameof(instance));
            Instance.Register(type, new Registration { Instance = instance });
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            Instance.Register(from, new Registration { ImplementationType = Checked(from, to), IsSingleton = true });
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type type, Func<IContainerProvider, object> factoryMethod)
        {
            if (factoryMethod == null) throw new ArgumentNullException(nameof(factoryMethod));
            Instance.Register(type, new Registration { Factory = _ => factoryMethod(this), IsSingleton = true });
            return this;
        }

        public IContainerRegistry Register(Type from, Type to) => Register(from, to, null);

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            Instance.Register(from, new Registration { Name = name, ImplementationType = Checked(from, to) });
            return this;
        }

        public bool IsRegistered(Type type) => Instance.IsRegistered(type, null);

        public bool IsRegistered(Type type, string name) => Instance.IsRegistered(type, name);

        public object Resolve(Type type) => Instance.Resolve(type, null);

        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        private static Type Checked(Type from, Type to)
        {
            if (from == null) throw new ArgumentNullException(nameof(from));
            if (to == null) throw new ArgumentNullException(nameof(to));
            // An abstract class or a type that is not assignable to the service gives an
            // ArgumentException here, whereas DryIoc rejects such a registration with its
            // ContainerException.
            if (!to.IsClass || to.IsAbstract || !from.IsAssignableFrom(to))
                throw new ArgumentException($"{to.FullName} is not a concrete class assignable to {from.FullName}.", nameof(to));
            return to;
        }
    }
}
