using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'EncryptedObjects2005' metadata which can be used to build 'EncryptedObjects2005' SQL statement for SQL Server 2005 and later
	/// </summary>
	public class EncryptedObjects2005
	{
		/// <summary>
		/// Layout for encrypted objects; it has a single object_id column.
		/// </summary>
		internal const string TABLE_NAME = "EncryptedObjects2005";
		internal const string FILE_NAME = "encrypted_objects2005.sql";

		//COLUMNS
		internal const int OBJECT_ID = 0;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'EncryptedObjects2005' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:EncryptedObjects2005"/> class.
		/// </summary>
		public EncryptedObjects2005()
		{
			// Exactly one slot, for OBJECT_ID at index 0.
			this.columns = new MetadataColumn[1];
			this.columns[EncryptedObjects2005.OBJECT_ID] = new MetadataColumn(EncryptedObjects2005.OBJECT_ID, "object_id", typeof(int));
		}

		/// <summary>
		/// Returns 'EncryptedObjects2005' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			// Loaded from the Queries2005 resource folder.
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.encrypted_objects2005.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Returns 'EncryptedObjects2005' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery(string id)
		{
			// Adds AND, so the embedded query must already end with a WHERE clause; the 2000
			// variant uses WHERE instead.
			return String.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.object_id={1}", EncryptedObjects2005.GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
	}
}
