/*
 * Describes the ten columns of a file metadata result set and loads the SQL that produces it. The
 * integer constants are column positions: the constructor stores each MetadataColumn at the array
 * slot equal to its own index, so one constant can index both Columns and a row of values.
 * GetQuery is static and needs no instance; it reads an embedded resource whose name is written
 * out in full rather than built from FILE_NAME.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Summary description for Files2000.
    /// </summary>
    public class Files2000
    {
        internal const string TABLE_NAME = "Files2000";
        internal const string FILE_NAME = "files2000.sql";

        /// <summary>
        /// Positions run from 0 to 9 with no gaps, which is why the constructor allocates exactly
        /// ten slots; a new column needs the next number and a larger array.
        /// </summary>
        internal const int FILE_ID = 0;
        internal const int GROUP_ID = 1;
        internal const int SIZE = 2;
        internal const int MAX_SIZE = 3;
        internal const int GROWTH = 4;
        internal const int NAME = 5;
        internal const int FILENAME = 6;
        internal const int IS_GROWTH_IN_PERCENTAGE = 7;
        internal const int TYPE = 8;
        internal const int TYPE_DESC = 9;

        private readonly MetadataColumn[] columns;

        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <value>The columns.</value>
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                // Array.AsReadOnly wraps the array instead of copying it, so callers see the same
                // ten MetadataColumn objects but cannot replace any slot.
                return Array.AsReadOnly(columns);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Files2000"/> class.
        /// </summary>
        public Files2000()
        {
            this.columns = new MetadataColumn[10];

            this.columns[FILE_ID] = new MetadataColumn(FILE_ID, "fileid", typeof(Int32));
            this.columns[GROUP_ID] = new MetadataColumn(GROUP_ID, "groupid", typeof(Int32));
            this.columns[SIZE] = new MetadataColumn(SIZE, "physicial_size", typeof(int));
            this.columns[MAX_SIZE] = new MetadataColumn(MAX_SIZE, "maxsize", typeof(int));
            this.columns[GROWTH] = new MetadataColumn(GROWTH, "growth", typeof(Int32));
            this.columns[NAME] = new MetadataColumn(NAME, "name", typeof(string));
            this.columns[FILENAME] = new MetadataColumn(FILENAME, "filename", typeof(string));
            this.columns[IS_GROWTH_IN_PERCENTAGE] = new MetadataColumn(IS_GROWTH_IN_PERCENTAGE, "is_growth_in_percentage", typeof(bool));
            this.columns[TYPE] = new MetadataColumn(TYPE, "type", typeof(int));
            this.columns[TYPE_DESC] = new MetadataColumn(TYPE_DESC, "type_desc", typeof(string));

        }
        /// <summary>
        /// Returns the SQL query which is used to retrieve
        /// metadata for the files.
        /// </summary>
        public static string GetQuery()
        {
            // If no manifest resource has this exact name, GetManifestResourceStream returns null
            // and the StreamReader constructor throws ArgumentNullException.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.files2000.sql"));

            string query = sr.ReadToEnd();
            sr.Close();

            return query;
        }
    }
}
