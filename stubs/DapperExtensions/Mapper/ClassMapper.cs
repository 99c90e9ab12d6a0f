// Stand-in for DapperExtensions (DapperExtensions.Mapper): only the members this program calls.
using System.Linq.Expressions;
using System.Reflection;

namespace DapperExtensions.Mapper
{
    /// <summary>The table and the property maps of one entity class.</summary>
    public interface IClassMapper
    {
        string TableName { get; }
        List<IPropertyMap> Properties { get; }
    }

    /// <summary>
    /// Base of the program's mappers: the constructor names the table, maps the key and the
    /// ignored properties, then calls AutoMap for the rest.
    /// </summary>
    public class ClassMapper<T> : IClassMapper where T : class
    {
        public ClassMapper()
        {
            Properties = new List<IPropertyMap>();
            Table(typeof(T).Name);
        }

        public string TableName { get; protected set; }

        public List<IPropertyMap> Properties { get; }

        public virtual void Table(string tableName)
        {
            TableName = tableName;
        }

        /// <summary>
        /// Maps every public property that has no map. When no key was named, a property called Id
        /// (else the first whose name ends in "id") becomes the key: Identity for integer types,
        /// Guid for Guid, Assigned otherwise.
        /// </summary>
        protected virtual void AutoMap()
        {
            bool hasDefinedKey = Properties.Any(p => p.KeyType != KeyType.NotAKey);
            PropertyMap keyMap = null;
            foreach (PropertyInfo propertyInfo in typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (propertyInfo.GetIndexParameters().Length > 0 || propertyInfo.GetGetMethod() == null)
                {
                    continue;
                }
                if (Properties.Any(p => string.Equals(p.Name, propertyInfo.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                PropertyMap map = Map(propertyInfo);
                if (!hasDefinedKey)
                {
                    if (string.Equals(propertyInfo.Name, "id", StringComparison.OrdinalIgnoreCase))
                    {
                        keyMap = map;
                    }
                    else if (keyMap == null && propertyInfo.Name.EndsWith("id", StringComparison.OrdinalIgnoreCase))
                    {
                        keyMap = map;
                    }
                }
            }

            keyMap?.Key(KeyTypeFor(keyMap.PropertyInfo.PropertyType));
        }

        protected PropertyMap Map(Expression<Func<T, object>> expression)
        {
            Expression body = expression.Body;
            while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }
            if (body is not MemberExpression member || member.Member is not PropertyInfo property)
            {
                throw new ArgumentException("Map expects a property, e.g. x => x.Id.", nameof(expression));
            }
            return Map(property);
        }

        private PropertyMap Map(PropertyInfo propertyInfo)
        {
            IPropertyMap existing = Properties.FirstOrDefault(p => p.Name == propertyInfo.Name);
            if (existing is PropertyMap known)
            {
                return known;
            }
            var map = new PropertyMap(propertyInfo);
            Properties.Add(map);
            return map;
        }

        private static KeyType KeyTypeFor(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(Guid))
            {
                return KeyType.Guid;
            }
            if (type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort)
                || type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong))
            {
                return KeyType.Identity;
            }
            return KeyType.Assigned;
        }
    }

    /// <summary>The map of a class that has no ClassMapper of its own: table named as the class, every property mapped.</summary>
    public class AutoClassMapper<T> : ClassMapper<T> where T : class
    {
        public AutoClassMapper()
        {
            Table(typeof(T).Name);
            AutoMap();
        }
    }
}
