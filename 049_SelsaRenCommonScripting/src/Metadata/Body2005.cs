using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Provides metadata information about the procedural objects in the specific database
    /// </summary>
    public class Body2005
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about all procedural objects in the specified database
        /// </summary>
        internal const string TABLE_NAME = "Body2005";

        /// <summary>
        /// Name of file providing information about all procedural objects in the specified database
        /// </summary>
        internal const string FILE_NAME = "body2005.sql";

        /// <summary>
        /// Provides information about a column that contains an object identifier
        /// </summary>
        internal const int ID_OF_OBJECT = 0;

        /// <summary>
        /// Provides information about a column that stores state of encryption specific for a procedural objects
        /// </summary>
        internal const int IS_ENCRYPTED = 1;

        /// <summary>
        /// Provides information about a column that contains definition of a procedural objects
        /// </summary>
        internal const int DEFINITION = 2;

        #endregion

        #region Methods

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // The three ordinals above must follow the column order returned by body2005.sql. A
            // missing resource makes the StreamReader constructor throw.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.body2005.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        #endregion
    }
}
