using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SelsaRen.Common.SC;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// Contain parameters that must be supplied on Source Control Connect wizard page opening
    /// </summary>
    public class SourceControlParams
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SourceControlParams"/> class.
        /// </summary>
        /// <param name="allDatabases">All databases.</param>
        /// <param name="dbInDevelopmentModel">The database in development model.</param>
        public SourceControlParams(List<string> allDatabases, KeyValuePair<string, DatabaseModel> dbInDevelopmentModel)
        {
            // The list is kept by reference, so later changes to it by the caller show through
            // AllDatabases. Null is accepted as given.
            AllDatabases = allDatabases;
            // A default KeyValuePair has a null Key; readers should treat that as no linked
            // database rather than assume a key is present.
            DbInDevelopmentModel = dbInDevelopmentModel;
        }

        /// <summary>
        /// Gets the list of all accessible databases from server.
        /// </summary>
        /// <value>
        /// All databases.
        /// </value>
        [Description("List of all accessible databases from this server")]
        public List<string> AllDatabases { get; }
        /// <summary>
        /// Gets the database in development model.
        /// </summary>
        /// <value>
        /// The database in development model.
        /// </value>
        [Description("Gives information does database is already linked, in which model and which database is used for FOs")]
        public KeyValuePair<string, DatabaseModel> DbInDevelopmentModel { get; }
    }
}
