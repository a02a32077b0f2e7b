/*
 * Describes the twelve columns of a database principal result set, builds an empty DataTable with
 * the same column names in the same order, and loads the principal query from an embedded
 * resource. The string overload of GetQuery wraps that query as a derived table to select one
 * principal by id. The position constants index both the Columns array and the DataTable columns,
 * because both are laid out in constant order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
    public class Users2016
    {
        internal const string TABLE_NAME = "Users2016";
        internal const string FILE_NAME = "users2016.sql";

        /// <summary>
        /// Positions run from 0 to 11 with no gaps. They match the twelve slots the constructor
        /// allocates and the order of columns added in CreateDataTable.
        /// </summary>
        internal const int PRINCIPAL_ID = 0;
        internal const int PRINCIPAL_NAME = 1;
        internal const int PRINCIPAL_TYPE = 2;
        internal const int SID = 3;
        internal const int LOGIN_NAME = 4;
        internal const int OWNING_PRINCIPAL_ID = 5;
        internal const int OWNING_PRINCIPAL_NAME = 6;
        internal const int DEFAULT_SCHEMA_NAME = 7;
        internal const int CREATE_DATE = 8;
        internal const int AUTHENTICATION_TYPE = 9;
        internal const int DEFAULT_LANGUAGE_NAME = 10;
        internal const int ALLOW_ENCRYPTED_VALUE_MODIFICATIONS = 11;

        /// <summary>
        /// Filled once in the constructor, where each slot holds the column whose index equals the
        /// slot number.
        /// </summary>
        private readonly MetadataColumn[] m_columns;

        /// <summary>
        /// Users2016 constructor.
        /// </summary>
        public Users2016()
        {
            this.m_columns = new MetadataColumn[12];

            this.m_columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(Int32));
            this.m_columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
            this.m_columns[PRINCIPAL_TYPE] = new MetadataColumn(PRINCIPAL_TYPE, "principal_type", typeof(string));
            // The sid column carries a byte array rather than a scalar value.
            this.m_columns[SID] = new MetadataColumn(SID, "sid", typeof(byte[]));
            this.m_columns[LOGIN_NAME] = new MetadataColumn(LOGIN_NAME, "login_name", typeof(string));
            this.m_columns[OWNING_PRINCIPAL_ID] = new MetadataColumn(OWNING_PRINCIPAL_ID, "owning_principal_id", typeof(Int32));
            this.m_columns[OWNING_PRINCIPAL_NAME] = new MetadataColumn(OWNING_PRINCIPAL_NAME, "owning_principal_name", typeof(string));
            this.m_columns[DEFAULT_SCHEMA_NAME] = new MetadataColumn(DEFAULT_SCHEMA_NAME, "default_schema_name", typeof(string));
            this.m_columns[CREATE_DATE] = new MetadataColumn(CREATE_DATE, "create_date", typeof(DateTime));
            this.m_columns[AUTHENTICATION_TYPE] = new MetadataColumn(AUTHENTICATION_TYPE, "authentication_type", typeof(Int32));
            this.m_columns[DEFAULT_LANGUAGE_NAME] = new MetadataColumn(DEFAULT_LANGUAGE_NAME, "default_language_name", typeof(string));
            this.m_columns[ALLOW_ENCRYPTED_VALUE_MODIFICATIONS] = new MetadataColumn(ALLOW_ENCRYPTED_VALUE_MODIFICATIONS, "allow_encrypted_value_modifications", typeof(bool));
        }

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                return Array.AsReadOnly(this.m_columns);
            }
        }

	    /// <summary>
	    /// Column names, order and types follow the constructor's list, so a value read by position
	    /// from a query row fits the column at the same index in a new row of this table.
	    /// </summary>
	    public static DataTable CreateDataTable()
        {
	        DataTable table = new DataTable("Users2012");
	        table.Columns.Add("principal_id",System.Type.GetType("System.Int32"));
		    table.Columns.Add("principal_name",System.Type.GetType("System.String"));
		    table.Columns.Add("principal_type",System.Type.GetType("System.String"));
		    // Type.GetType resolves the array type name "System.Byte[]" to byte[], the same type
		    // the constructor gives sid.
		    table.Columns.Add("sid",System.Type.GetType("System.Byte[]"));
		    table.Columns.Add("login_name",System.Type.GetType("System.String"));
		    table.Columns.Add("owning_principal_id",System.Type.GetType("System.Int32"));
		    table.Columns.Add("owning_principal_name",System.Type.GetType("System.String"));
		    table.Columns.Add("default_schema_name",System.Type.GetType("System.String"));
			table.Columns.Add("create_date",System.Type.GetType("System.DateTime"));
			table.Columns.Add("authentication_type",System.Type.GetType("System.Int32"));
			table.Columns.Add("default_language_name",System.Type.GetType("System.String"));
			table.Columns.Add("allow_encrypted_value_modifications",System.Type.GetType("System.Boolean"));

		    return table;
	    }
  
        /// <summary>
        /// Returns the SQL query which is used to retrieve
        /// metadata for principal.
        /// </summary>
        /// <param name="id">The database principal id.</param>
        public static string GetQuery(string id)
        {
            // The full query becomes a derived table named t1, so this works whatever the loaded
            // text ends with, as long as it is valid as a subquery. Int32.Parse throws
            // FormatException for non-numeric text and ArgumentNullException for null. For "7" the
            // result ends with "WHERE t1.principal_id=7".
            return String.Format(CultureInfo.InvariantCulture, "SELECT * FROM ({0}) t1\r\n WHERE t1.principal_id={1}", GetQuery(), Int32.Parse(id, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns the SQL query which is used to retrieve
        /// metadata for principal.
        /// </summary>
        public static string GetQuery()
        {
            // Unlike the string overload, this returns every principal the resource query selects,
            // with no filter added.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.users2016.sql"));
            string query = sr.ReadToEnd();
            sr.Close();

            return query;
        }
    }
}
