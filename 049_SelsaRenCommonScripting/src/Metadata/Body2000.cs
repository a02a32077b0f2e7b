using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Provides metadata information about the procedural objects in the specific database
    /// </summary>
    public class Body2000
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about all procedural objects in the specified database
        /// </summary>
        internal const string TABLE_NAME = "Body2000";

        /// <summary>
        /// Name of file providing information about all procedural objects in the specified database
        /// </summary>
        internal const string FILE_NAME = "body2000.sql";

        /// <summary>
        /// Provides information about a column that contains an object identifier
        /// </summary>
        internal const int OBJECT_ID = 0;

        /// <summary>
        /// Provides information about a column that contains number of procedural objects
        /// </summary>
        internal const int NUMBER = 1;

        /// <summary>
        /// Provides information about a column that contains column identifier for a procedural objects
        /// </summary>
        internal const int COLID = 2;

        /// <summary>
        /// Provides information about a column that stores state of encryption specific for a procedural objects
        /// </summary>
        internal const int ENCRYPTED = 3;

        /// <summary>
        /// Provides information about a column that contains definition of a procedural objects
        /// </summary>
        internal const int TEXT = 4;

        /// <summary>
        /// Provides information about a column that contains CTEXT
        /// </summary>
        internal const int CTEXT = 5;

        #endregion

        #region Methods

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // Body2000 has ordinal constants but no column list or table factory. Callers read
            // result columns by these ordinals, so they must follow the column order of
            // body2000.sql.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.body2000.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        #endregion
    }
}
