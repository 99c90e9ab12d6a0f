// Stand-in for DapperExtensions (DapperExtensions.Mapper): only the members this program calls.
using System.Reflection;

namespace DapperExtensions.Mapper
{
    /// <summary>One property of a mapped class and the column it goes to.</summary>
    public interface IPropertyMap
    {
        string Name { get; }
        string ColumnName { get; }
        bool Ignored { get; }
        bool IsReadOnly { get; }
        KeyType KeyType { get; }
        PropertyInfo PropertyInfo { get; }
    }

    /// <summary>Returned by ClassMapper.Map so that Key and Ignore can be chained.</summary>
    public class PropertyMap : IPropertyMap
    {
        public PropertyMap(PropertyInfo propertyInfo)
        {
            PropertyInfo = propertyInfo;
            ColumnName = propertyInfo.Name;
        }

        public string Name => PropertyInfo.Name;

        public string ColumnName { get; private set; }

        public bool Ignored { get; private set; }

        /// <summary>A property with no setter is read from the table but never written.</summary>
        public bool IsReadOnly => !PropertyInfo.CanWrite || PropertyInfo.GetSetMethod() == null;

        public KeyType KeyType { get; private set; }

        public PropertyInfo PropertyInfo { get; }

        public PropertyMap Key(KeyType keyType)
        {
            if (Ignored)
            {
                throw new ArgumentException($"'{Name}' is ignored and cannot be made a key field.");
            }
            KeyType = keyType;
            return this;
        }

        public PropertyMap Ignore()
        {
            if (KeyType != KeyType.NotAKey)
            {
                throw new ArgumentException($"'{Name}' is a key field and cannot be ignored.");
            }
            Ignored = true;
            return this;
        }
    }
}
