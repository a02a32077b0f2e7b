namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Represents the mapping of a login to a user in a database.
    /// </summary>
    public sealed class DatabaseMapping
    {
        /// <summary>
        /// This wrapper keeps no copy of the mapping fields. Every property reads through to this
        /// SMO object on each access.
        /// </summary>
        private readonly Microsoft.SqlServer.Management.Smo.DatabaseMapping smoMapping;

        internal DatabaseMapping(Microsoft.SqlServer.Management.Smo.DatabaseMapping mapping)
        {
            smoMapping = mapping;
        }

        /// <summary>
        /// Corresponds to T-SQL STRING Event Data element DBName.
        /// Represents the name of the database.
        /// </summary>
        public string DBName
        {
            get { return smoMapping.DBName; }
        }

        /// <summary>
        /// Corresponds to T-SQL STRING Event Data element LoginName.
        /// Represents the name of the login.
        /// </summary>
        public string LoginName
        {
            get { return smoMapping.LoginName; }
        }

        /// <summary>
        /// Corresponds to T-SQL STRING Event Data element UserName.
        /// Represents the name of the user.
        /// </summary>
        public string UserName
        {
            get { return smoMapping.UserName; }
        }

        /// <summary>Returns defined Smo Object.</summary>
        public override string ToString()
        {
            return smoMapping.ToString();
        }

        /// <summary>
        /// A null input gives an empty array rather than null, so callers can always enumerate the
        /// result. The output has one wrapper per input element, in the same order. For example,
        /// three SMO mappings give a length-3 array where index i wraps smoMappings[i]. A null
        /// element still gets a wrapper, and its properties then fail when read.
        /// </summary>
        internal static DatabaseMapping[] CreatesFromSmo(Microsoft.SqlServer.Management.Smo.DatabaseMapping[] smoMappings)
        {
            if (smoMappings == null) return new DatabaseMapping[0];
            var theList = new DatabaseMapping[smoMappings.Length];
            for (int i = 0; i < smoMappings.Length; i++)
            {
                theList[i] = new DatabaseMapping(smoMappings[i]);
            }

            return theList;
        }
    }
}
