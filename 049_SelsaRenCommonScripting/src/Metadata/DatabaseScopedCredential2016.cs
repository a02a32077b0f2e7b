using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Database scoped credentials read from sys.database_scoped_credentials; the list order of the
	/// columns equals the ordinals 0 to 2.
	/// </summary>
	public class DatabaseScopedCredential2016 : IMetadataObject
	{
		public const string TABLE_NAME = "DatabaseScopedCredential2016";
		public const string FILE_NAME = "database_scoped_credentials2016.sql";

		internal const int CREDENTIAL_ID = 0;
		internal const int NAME = 1;
		internal const int CREDENTIAL_IDENTITY = 2;

		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get
			{
				// Returns a new read-only wrapper over the live list on each access.
				return new ReadOnlyCollection<MetadataColumn>(columns);
			}
		}
		// all columns
		protected readonly List<MetadataColumn> columns = new List<MetadataColumn>();

		public DatabaseScopedCredential2016()
		{
			this.columns.Add(new MetadataColumn(CREDENTIAL_ID, "credential_id", typeof(Int32)));
			this.columns.Add(new MetadataColumn(NAME, "name", typeof(string)));
			this.columns.Add(new MetadataColumn(CREDENTIAL_IDENTITY, "credential_identity", typeof(string)));
		}

		public static string GetQuery()
		{
			var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.database_scoped_credentials2016.sql"));
			var result = reader.ReadToEnd();
			reader.Close();
			return result;
		}

		/// <summary>
		/// The system table the metadata should be read from. There maybe several objects using the same metadata reader and with different system tables (ex. tables and fulltext tables).
		/// </summary>
		public string SysTableName => "[sys].[database_scoped_credentials]";

		/// <summary>
		/// Write metadata info into the values array. This is usually used to update metadata object
		/// </summary>
		/// <param name="values">The array used to store the metadata object data</param>
		/// <param name="data">The metadata object data to write into the values array</param>
		/// <returns>The result of the save operation</returns>
		public bool SaveData(object[] values, object data)
		{
			var credential = data as Sql2016DatabaseScopedCredential;
			// Null or any other type leaves values unchanged and reports false.
			if (credential is null)
			{
				return false;
			}

			// values must have at least three slots, indexed by the same ordinals as the columns.
			values[CREDENTIAL_ID] = credential.Id;
			values[NAME] = credential.Name;
			values[CREDENTIAL_IDENTITY] = credential.CredentialIdentity;

			return true;
		}

		internal static string GetQuery(string id)
		{
			// Example: id "7" appends "\r\nWHERE t1.credential_id=7"; the query must expose alias
			// t1 and end without a WHERE.
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.credential_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
		internal static string GetQuery(Int32 id)
		{
			// The id is turned into text with the current culture before it is filtered.
			return GetQuery(id.ToString());
		}
	}
}
