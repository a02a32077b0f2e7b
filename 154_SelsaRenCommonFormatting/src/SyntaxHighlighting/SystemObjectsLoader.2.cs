using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Responsible for loading system objects based on a currently used SQL Server version
    /// </summary>
    internal class SystemObjectsLoader
    {
        #region Constants

        private const string EXTENDED_PROCEDURES2000 = "SelsaRen.Common.Formatting.SyntaxHighlighting.SystemObjects.ExtendedProcedures2000";
        private const string EXTENDED_PROCEDURES2005 = "SelsaRen.Common.Formatting.SyntaxHighlighting.SystemObjects.ExtendedProcedures2005";
        private const string EXTENDED_PROCEDURES2008 = "SelsaRen.Common.Formatting.SyntaxHighlighting.SystemObjects.ExtendedProcedures2008";
        private const string EXTENDED_PROCEDURES2012 = "SelsaRen.Common.Formatting.SyntaxHighlighting.SystemObjects.ExtendedProcedures2012";

        #endregion

        #region Fields

        /// <summary>
        /// Static caches filled lazily; the ?? assignment is not synchronised, so two threads may
        /// each load the same set and one result is kept.
        /// </summary>
        private static ScriptObjectMetadataHelper s_systemObjects2000;
        private static ScriptObjectMetadataHelper s_systemObjects2005;
        private static ScriptObjectMetadataHelper s_systemObjects2008;
        private static ScriptObjectMetadataHelper s_systemObjects2012;

        #endregion

        #region Properties

        /// <summary>
        /// Gets system objects for SQL Server 2000
        /// </summary>
        private static ScriptObjectMetadataHelper SystemObjects2000
        {
            get
            {
                return s_systemObjects2000 ?? (s_systemObjects2000 = LoadSystemObjects2000());
            }
        }

        /// <summary>
        /// Gets system objects for SQL Server 2005
        /// </summary>
        private static ScriptObjectMetadataHelper SystemObjects2005
        {
            get
            {
                return s_systemObjects2005 ?? (s_systemObjects2005 = LoadSystemObjects2005());
            }
        }

        /// <summary>
        /// Gets system objects for SQL Server 2008
        /// </summary>
        private static ScriptObjectMetadataHelper SystemObjects2008
        {
            get
            {
                return s_systemObjects2008 ?? (s_systemObjects2008 = LoadSystemObjects2008());
            }
        }

        /// <summary>
        /// Gets system objects for SQL Server 2012
        /// </summary>
        private static ScriptObjectMetadataHelper SystemObjects2012
        {
            get
            {
                return s_systemObjects2012 ?? (s_systemObjects2012 = LoadSystemObjects2012());
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets system objects based on scripting server version
        /// </summary>
        /// <returns>Collection of system objects</returns>
        internal static ScriptObjectMetadataHelper GetSystemObjectMetadata(int serverVersion)
        {
            // Version mapping: below 90 uses the 2000 set, 90 the 2005 set, 100 the 2008 set, and
            // anything else (including 105 or 110 and later) the 2012 set.
            if (serverVersion < 90)
                return SystemObjects2000;

            if (serverVersion == 90)
                return SystemObjects2005;

            if (serverVersion == 100)
                return SystemObjects2008;

            return SystemObjects2012;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Loads system object metadata for SQL Server 2000
        /// </summary>
        /// <returns>Collection of ScriptObjects</returns>
        private static ScriptObjectMetadataHelper LoadSystemObjects2000()
        {
            ScriptObjectMetadataHelper result = new ScriptObjectMetadataHelper();
            LoadSystemObject(EXTENDED_PROCEDURES2000, result);
            return result;
        }

        /// <summary>
        /// Loads system object metadata for SQL Server 2005
        /// </summary>
        /// <returns>Collection of ScriptObjects</returns>
        private static ScriptObjectMetadataHelper LoadSystemObjects2005()
        {
            ScriptObjectMetadataHelper result = new ScriptObjectMetadataHelper();
            LoadSystemObject(EXTENDED_PROCEDURES2005, result);
            return result; 
        }

        /// <summary>
        /// Loads system object metadata for SQL Server 2008
        /// </summary>
        /// <returns>Collection of ScriptObjects</returns>
        private static ScriptObjectMetadataHelper LoadSystemObjects2008()
        {
            ScriptObjectMetadataHelper result = new ScriptObjectMetadataHelper();
            LoadSystemObject(EXTENDED_PROCEDURES2008, result);
            return result;
        }

        /// <summary>
        /// Loads system object metadata for SQL Server 2012 and up
        /// </summary>
        /// <returns>Collection of ScriptObjects</returns>
        private static ScriptObjectMetadataHelper LoadSystemObjects2012()
        {
            ScriptObjectMetadataHelper result = new ScriptObjectMetadataHelper();
            LoadSystemObject(EXTENDED_PROCEDURES2012, result);
            return result;
        }

        /// <summary>
        /// Loads object metadata from specified resource file
        /// </summary>
        /// <param name="resource">Resource file name</param>
        /// <param name="metadataHelper">Object to load objects into</param>
        private static void LoadSystemObject(string resource, ScriptObjectMetadataHelper metadataHelper)
        {
            // A missing resource is logged and leaves the helper empty, so those procedures are
            // just not recognised rather than failing the load.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource);
            if (stream == null)
            {
                FormattingLogger.Instance.Error("Not loading system objects from {0}", resource);
                return;
            }

            StreamReader reader = new StreamReader(stream);
            var systemObjects = new List<ScriptObject>();

            // One procedure name per line; blank lines are skipped. Every entry becomes a
            // sys-schema procedure that never reloads columns.
            while (!reader.EndOfStream)
            {
                var line = reader.ReadLine();
                if (string.IsNullOrEmpty(line))
                    continue;

                ScriptObject systemObject = new ScriptObject(null, metadataHelper);
                systemObject.Name = line;
                systemObject.SchemaName = "sys";
                systemObject.NeedReloadColumns = false;
                systemObject.ObjectType = SqlTypes.Procedure;
                systemObject.IsDropped = false;

                systemObjects.Add(systemObject);
            }

            reader.Close();
            metadataHelper.AddObjects(systemObjects.ToArray());
        }

        #endregion
    }
}
