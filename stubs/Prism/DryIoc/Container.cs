// Stand-in for DryIoc (the container behind Prism.DryIoc): only the members this program calls.
using System.Reflection;
using DryIoc.ImTools;

namespace DryIoc
{
    /// <summary>
    /// The dependency-injection container: registrations by service type and optional name (the
    /// last one wins), transient or singleton, instances and factories. An unregistered concrete
    /// class is built on each request. Constructor injection picks the constructor with the most
    /// parameters that can all be supplied (a registration, a concrete class, or the parameter's
    /// default value).
    /// </summary>
    public sealed class Container
    {
        private readonly object _sync = new object();
        private Registration[] _registrations = Array.Empty<Registration>();

        [ThreadStatic]
        private static HashSet<Type> _resolving;

        internal void Register(Type serviceType, Registration registration)
        {
            if (serviceType == null) throw new ArgumentNullException(nameof(serviceType));
            registration.ServiceType = serviceType;
            lock (_sync)
            {
                Registration[] kept = _registrations
                    .Where(r => !(r.ServiceType == serviceType && string.Equals(r.Name, registration.Name, StringComparison.Ordinal)))
                    .ToArray();
                _registrations = ArrayTools.Append(kept, registration);
            }
        }

        /// <summary>With no name: any registration of the type, named or not (as DryIoc answers).</summary>
        internal bool IsRegistered(Type serviceType, string name)
        {
            return _registrations.Any(r => r.ServiceType == serviceType
                && (name == null || string.Equals(r.Name, name, StringComparison.Ordinal)));
        }

        /// <summary>The implementation registered under the name, else a registration whose class has that name.</summary>
        internal Type GetRegistrationType(string key)
        {
            Registration[] registrations = _registrations;
            Registration match = registrations.FirstOrDefault(r => string.Equals(r.Name, key, StringComparison.Ordinal))
                ?? registrations.FirstOrDefault(r => r.ImplementationType != null && string.Equals(r.ImplementationType.Name, key, StringComparison.Ordinal));
            return match?.ImplementationType ?? match?.Instance?.GetType();
        }

        /// <summary>
        /// Failures here throw a plain InvalidOperationException, while DryIoc throws its
        /// ContainerException, which derives from InvalidOperationException, so only handlers that
        /// catch the base type behave alike.
        /// </summary>
        internal object Resolve(Type serviceType, string name)
        {
            if (serviceType == null) throw new ArgumentNullException(nameof(serviceType));
            Registration registration = Find(serviceType, name);
            if (registration != null) return registration.GetInstance(this);
            if (name != null)
                throw new InvalidOperationException($"Unable to resolve {serviceType.FullName} with the name '{name}': it is not registered.");
            if (IsConstructible(serviceType)) return Construct(serviceType);
            throw new InvalidOperationException($"Unable to resolve {serviceType.FullName}: it is not registered and is not a concrete class.");
        }

        private Registration Find(Type serviceType, string name)
        {
            Registration[] registrations = _registrations;
            for (int i = registrations.Length - 1; i >= 0; i--)
            {
                if (registrations[i].ServiceType == serviceType && string.Equals(registrations[i].Name, name, StringComparison.Ordinal))
                    return registrations[i];
            }
            return null;
        }

        /// <summary>
        /// Arrays and delegate types such as Func&lt;T&gt; are never built here, so resolving one
        /// that was not registered throws, whereas DryIoc supplies them as wrappers over existing
        /// registrations (an array, for example, holds an instance of each registration of its
        /// element type).
        /// </summary>
        private static bool IsConstructible(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.IsArray && type != typeof(string) && type != typeof(object)
                && !typeof(Delegate).IsAssignableFrom(type) && !type.ContainsGenericParameters
                && type.GetConstructors(BindingFlags.Public | BindingFlags.Instance).Length > 0;
        }

        internal object Construct(Type implementationType)
        {
            HashSet<Type> resolving = _resolving ??= new HashSet<Type>();
            if (!resolving.Add(implementationType))
                throw new InvalidOperationException($"Recursive dependency detected while resolving {implementationType.FullName}.");
            try
            {
                ConstructorInfo constructor = implementationType.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                    .OrderByDescending(c => c.GetParameters().Length)
                    .FirstOrDefault(c => c.GetParameters().All(CanSupply));
                if (constructor == null)
                    throw new InvalidOperationException($"Unable to resolve {implementationType.FullName}: no public constructor has only resolvable parameters.");
                object[] values = constructor.GetParameters().Select(Supply).ToArray();
                try
                {
                    return constructor.Invoke(values);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }
            finally
            {
                resolving.Remove(implementationType);
            }
        }

        private bool CanSupply(ParameterInfo parameter)
        {
            Type type = parameter.ParameterType;
            if (Find(type, null) != null) return true;
            if (IsConstructible(type)) return true;
            return parameter.HasDefaultValue;
        }

        private object Supply(ParameterInfo parameter)
        {
            Type type = parameter.ParameterType;
            if (Find(type, null) != null || IsConstructible(type)) return Resolve(type, null);
            return parameter.DefaultValue;
        }
    }

    /// <summary>One registration: an implementation class, an instance or a factory, transient or singleton.</summary>
    internal sealed class Registration
    {
        private readonly object _sync = new object();
        private bool _created;
        private object _singleton;

        internal Type ServiceType { get; set; }

        internal string Name { get; init; }

        internal Type ImplementationType { get; init; }

        internal Func<Container, object> Factory { get; init; }

        internal object Instance { get; init; }

        internal bool IsSingleton { get; init; }

        internal object GetInstance(Container container)
        {
            if (Instance != null) return Instance;
            if (!IsSingleton) return Create(container);
            lock (_sync)
            {
                if (!_created)
                {
                    _singleton = Create(container);
                    _created = true;
                }
                return _singleton;
            }
        }

        private object Create(Container container)
        {
            return Factory != null ? Factory(container) : container.Construct(ImplementationType);
        }
    }
}
