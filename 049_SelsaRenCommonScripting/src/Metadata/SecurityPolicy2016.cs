using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// sys.security_policies
    /// </summary>
    public class SecurityPolicy2016 : IMetadataObject
    {
        /// <summary>
        /// TABLE_NAME and FILE_NAME name this metadata set; the query actually loaded is the
        /// embedded resource named in GetQuery.
        /// </summary>
        public const string TABLE_NAME = "SecurityPolicy2016";
        public const string FILE_NAME = "security_policies2016.sql";

        /// <summary>
        /// Ordinals are slots in the values array filled by SaveData and must match the column
        /// order the query returns.
        /// </summary>
        internal const int NAME = 0;
        internal const int OBJECT_ID = 1;
        internal const int PRINCIPAL_ID = 2;
        internal const int SCHEMA_ID = 3;
        internal const int IS_ENABLED = 4;
        internal const int IS_NOT_FOR_REPLICATION = 5;
        internal const int IS_SCHEMABINDING_ENABLED = 6;

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                // Wraps the live list, so columns added later by a derived class show through this
                // view.
                return new ReadOnlyCollection<MetadataColumn>(this.columns);
            }
        }

        /// <summary>
        /// The columns used in VSDB.
        /// </summary>
        protected readonly List<MetadataColumn> columns = new List<MetadataColumn>();


        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityPolicy2016"/> class.
        /// </summary>
        public SecurityPolicy2016()
        {
            this.columns.Add(new MetadataColumn(NAME, "name", typeof(string)));
            this.columns.Add(new MetadataColumn(OBJECT_ID, "object_id", typeof(Int32)));
            this.columns.Add(new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(Int32)));
            this.columns.Add(new MetadataColumn(SCHEMA_ID, "schema_id", typeof(Int32)));
            this.columns.Add(new MetadataColumn(IS_ENABLED, "is_enabled", typeof(bool)));
            this.columns.Add(new MetadataColumn(IS_NOT_FOR_REPLICATION, "is_not_for_replication", typeof(bool)));
            this.columns.Add(new MetadataColumn(IS_SCHEMABINDING_ENABLED, "is_schemabinding_enabled", typeof(bool)));
        }

        /// <summary>
        /// Returns the query.
        /// </summary>
        public static string GetQuery()
        {
            // Resource names are case-sensitive; a missing resource gives a null stream and the
            // StreamReader constructor throws.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.security_policies2016.sql"));

            string query = sr.ReadToEnd();
            sr.Close();

            return query;
        }

        /// <summary>
        /// Returns the query.
        /// </summary>
        /// <param name="id">The view identifier.</param>
        internal static string GetQuery(string id)
        {
            // The id is parsed as an integer before it goes into the SQL text, so it must be a numeric object id; the
            // loaded query must end where a WHERE clause may follow and alias the source as t1.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns the query.
        /// </summary>
        /// <param name="id">The schema identifier.</param>
        internal static string GetQuery(int id)
        {
            // ToString here uses the current culture, though an int prints with no group
            // separators in any case.
            return GetQuery(id.ToString());
        }

        #region IMetadataObject Members


        public string SysTableName
        {
            get
            {
                // This returns the policies catalog, which the class describes.
                return "[sys].[security_policies]";
            }
        }

        /// <summary>
        /// Returns false, leaving values untouched, when data is not a Sql2016SecurityPolicy;
        /// values must have at least seven slots.
        /// </summary>
        public bool SaveData(object[] values, object data)
        {
            Sql2016SecurityPolicy sp = data as Sql2016SecurityPolicy;
            if (sp == null)
                return false;

            values[NAME] = sp.Name;
            values[OBJECT_ID] = sp.Id;
            // The principal id is always written as 0, whatever owner the policy object has.
            values[PRINCIPAL_ID] = 0;
            values[SCHEMA_ID] = sp.SchemaId;
            values[IS_ENABLED] = sp.IsEnabled;
            values[IS_NOT_FOR_REPLICATION] = sp.NotForReplication;
            values[IS_SCHEMABINDING_ENABLED] = sp.IsSchemabindingEnabled;
            return true;
        }
        #endregion
    }
}
