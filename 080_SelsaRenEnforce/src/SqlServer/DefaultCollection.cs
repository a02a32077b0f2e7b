using SelsaRen.Common.Scripting;
using Scripter = SelsaRen.Common.Scripting.Sql2005Default;

namespace SelsaRen.Enforce.SqlServer
{
    ///<summary>
    /// Represents the collection of Defaults for the current database.
    /// This is a copy of the regular Smo DefaultCollection, altered to handle Schema Ownership
    ///</summary>
    public sealed class DefaultCollection: SqlObjectsBase<Default>
    {
        /// <summary>
        /// Wraps every default the scripter reports for the database, in scripter order.
        /// </summary>
        internal DefaultCollection(Database aDatabase)
        {
            Parent = aDatabase;
            foreach (SelsaRen.Common.Scripting.Sql2005Default obj in aDatabase.Scripter.Defaults)
            {
                Add(new Default(obj, aDatabase));
            }
        }

        /// <summary> 
        /// Returns the default that is created last (== latest, active default) 
        /// </summary> 
        public Default ActiveDefault
        {
            // This is a plain settable property: the constructor never assigns it, and it stays
            // null until a caller sets it.
            get;
            set;
        }


        /// <summary>
        /// gets a parent database
        /// </summary>
        public Database Parent { get; }
    }
}
