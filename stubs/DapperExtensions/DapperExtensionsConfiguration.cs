// Stand-in for DapperExtensions (DapperExtensions): only the members this program calls.
using System.Collections.Concurrent;
using System.Reflection;
using DapperExtensions.Mapper;

namespace DapperExtensions
{
    /// <summary>
    /// Finds and keeps the class map of each entity type: a ClassMapper&lt;T&gt; subclass found in
    /// the entity's own assembly, else an AutoClassMapper&lt;T&gt;. SQL is written for SQLite.
    /// </summary>
    public class DapperExtensionsConfiguration
    {
        private static readonly ConcurrentDictionary<Assembly, IReadOnlyDictionary<Type, Type>> MapperTypesByAssembly = new();

        private readonly ConcurrentDictionary<Type, IClassMapper> _maps = new();

        public IClassMapper GetMap(Type entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }
            return _maps.GetOrAdd(entityType, CreateMap);
        }

        public IClassMapper GetMap<T>() where T : class
        {
            return GetMap(typeof(T));
        }

        private static IClassMapper CreateMap(Type entityType)
        {
            IReadOnlyDictionary<Type, Type> mappers = MapperTypesByAssembly.GetOrAdd(entityType.Assembly, FindMapperTypes);
            Type mapperType = mappers.TryGetValue(entityType, out Type found)
                ? found
                : typeof(AutoClassMapper<>).MakeGenericType(entityType);
            return (IClassMapper)Activator.CreateInstance(mapperType);
        }

        /// <summary>Every concrete ClassMapper&lt;X&gt; subclass in the assembly, keyed by X (the first one wins).</summary>
        private static IReadOnlyDictionary<Type, Type> FindMapperTypes(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }

            var result = new Dictionary<Type, Type>();
            foreach (Type type in types)
            {
                try
                {
                    if (!type.IsClass || type.IsAbstract || type.ContainsGenericParameters || type.GetConstructor(Type.EmptyTypes) == null)
                    {
                        continue;
                    }
                    for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
                    {
                        if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(ClassMapper<>))
                        {
                            result.TryAdd(baseType.GetGenericArguments()[0], type);
                            break;
                        }
                    }
                }
                catch (Exception e) when (e is TypeLoadException || e is System.IO.FileNotFoundException)
                {
                    // A type whose base or constructor's types cannot be loaded here is not a mapper.
                }
            }
            return result;
        }
    }
}
