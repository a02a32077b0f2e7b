using System.Collections.Generic;
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Options;

namespace  SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Holds the connection, the documentation options and the server-level collections shared by
    /// one instance.
    /// </summary>
    public class BaseInstance
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="commonOptions">document options</param>
        public BaseInstance(DocOptions commonOptions)
        {
            CommonDatabase = new MsSQLConnection();
            // Keyed by ObjectType, so there is at most one collection per type, iterated in enum
            // order.
            ServerObjectCollections = new SortedList<ObjectType, IBaseCollection>();

            CommonOptions = commonOptions;
        }

        #region Public properties
        /// <summary>
        /// Database associated with current instance
        /// </summary>
        public MsSQLConnection CommonDatabase { get; }

        /// <summary>
        /// Documentation options
        /// </summary>
        internal DocOptions CommonOptions { get; }

        /// <summary>
        /// Server-level collection of objects
        /// </summary>
        public SortedList<ObjectType, IBaseCollection> ServerObjectCollections { get; }

        /// <summary>
        /// Selected objects
        /// </summary>
        public ObjectSelection Objects { get; protected set; }

        /// <summary>
        /// MSSQL connection
        /// </summary>
        public MsSQLConnectionInfo ServerInfo { get { return CommonDatabase.DatabaseInfo; } }
        #endregion
    }
}
