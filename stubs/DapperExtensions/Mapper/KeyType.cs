// Stand-in for DapperExtensions (DapperExtensions.Mapper): only the members this program calls.

namespace DapperExtensions.Mapper
{
    /// <summary>How a mapped property takes part in the key.</summary>
    public enum KeyType
    {
        /// <summary>Not part of the key.</summary>
        NotAKey,

        /// <summary>Filled by the database (SQLite rowid): left out of INSERT and read back after it.</summary>
        Identity,

        /// <summary>Written as given; a Guid property still at Guid.Empty gets a new Guid on insert.</summary>
        Guid,

        /// <summary>Written as given by the caller.</summary>
        Assigned
    }
}
