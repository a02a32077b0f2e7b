using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Data;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Provides metadata information about the procedural objects in the specific database
    /// </summary>
    public class BodiesEncrypted2000
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about all procedural objects in the specified database
        /// </summary>
        internal const string TABLE_NAME = "BodiesEncrypted2000";

        /// <summary>
        /// Name of file providing information about all procedural objects in the specified database
        /// </summary>
        internal const string FILE_NAME = "bodies_encrypted2000.sql";

        /// <summary>
        /// Provides information about column containing OBJECT_ID of encrypted procedural object
        /// </summary>
        internal const int OBJECT_ID = 0;

        /// <summary>
        /// Provides information about column containing NUMBER of encrypted procedural object
        /// </summary>
        internal const int NUMBER = 1;

        /// <summary>
        /// Provides information about column containing COLID of encrypted procedural object
        /// </summary>
        internal const int COLID = 2;

        /// <summary>
        /// Provides information about column containing ENCRYPTED state of encrypted procedural object
        /// </summary>
        internal const int ENCRYPTED = 3;

        /// <summary>
        /// Provides information about column containing encrypted definition of procedural object
        /// </summary>
        internal const int CTEXT = 4;

        #endregion

        #region Fields

        /// <summary>
        /// Each element's index equals its ordinal constant, so the array length must equal the
        /// number of constants.
        /// </summary>
        private readonly MetadataColumn[] columns;

        #endregion

        #region Properties

        /// <summary>
        /// Gets all columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            // Wraps the array without copying it; every call returns a new wrapper over the same
            // elements.
            get { return Array.AsReadOnly(columns); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BodiesEncrypted2000" /> class
        /// </summary>
        public BodiesEncrypted2000()
        {
            // Positions 0 to 4 must keep the order of the constants and of the columns in
            // CreateDataTable.
            columns = new MetadataColumn[5];
            columns[0] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
            columns[1] = new MetadataColumn(NUMBER, "number", typeof(Int16));
            columns[2] = new MetadataColumn(COLID, "colid", typeof(Int16));
            columns[3] = new MetadataColumn(ENCRYPTED, "encrypted", typeof(bool));
            // ctext holds the stored body as raw bytes, so it is typed byte[] rather than string.
            columns[4] = new MetadataColumn(CTEXT, "ctext", typeof(byte[]));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="DataTable" /> object to hold metadata data for 2000 version of databases
        /// </summary>
        /// <returns>New <see cref="DataTable" /> object that will hold metadata information</returns>
        public static DataTable CreateDataTable()
        {
            DataTable table = new System.Data.DataTable(BodiesEncrypted2000.TABLE_NAME);
            table.Columns.Add("object_id", Type.GetType("System.Int32"));
            table.Columns.Add("number", Type.GetType("System.Int16"));
            table.Columns.Add("colid", Type.GetType("System.Int16"));
            table.Columns.Add("encrypted", Type.GetType("System.Boolean"));
            // Type.GetType resolves "System.Byte[]" because the array type lives in the core
            // library.
            table.Columns.Add("ctext", Type.GetType("System.Byte[]"));

            return table;
        }

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // This resource lives under the Queries folder, while the 2005 and 2008 queries use
            // their own folders. A name mismatch yields a null stream and the StreamReader
            // constructor throws.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.bodies_encrypted2000.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        #endregion
    }
}
