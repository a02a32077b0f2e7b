using System;
using System.Collections.ObjectModel;

namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents database log file
    /// </summary>
    public interface IDataSource : IDisposable 
    {
        /// <summary>
        /// Integer value determining collation of the database
        /// </summary>
        int Collation { get; }

        /// <summary>
        /// Creation date and time
        /// </summary>
        DateTime DateCreated { get; }

        /// <summary>
        /// GUID of database family
        /// </summary>
        Guid FamilyGuid { get; }

        /// <summary>
        /// Database id
        /// </summary>
        short Id { get; }

        /// <summary>
        /// Database name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// System properties of the database
        /// </summary>
        ISystemProperties SystemProperties { get; }

        /// <summary>
        /// Collection of tables contained in the database
        /// </summary>
        ReadOnlyCollection<ITable> TablesCollection { get; }

        /// <summary>
        /// The version of the database
        /// </summary>
        SqlServerVersion Version { get; }
    }
}
