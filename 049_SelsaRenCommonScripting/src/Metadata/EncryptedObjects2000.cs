using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'EncryptedObjects2000' metadata which can be used to build 'EncryptedObjects2000' SQL statement
	/// </summary>
	public class EncryptedObjects2000
	{
		/// <summary>
		/// This class defines no column array and no CreateDataTable, only the query.
		/// </summary>
		internal const string TABLE_NAME = "EncryptedObjects2000";
		internal const string FILE_NAME = "encrypted_objects2000.sql";

		//COLUMNS
		internal const int OBJECT_ID = 0;

		/// <summary>
		/// Returns 'EncryptedObjects2000' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.encrypted_objects2000.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Returns 'EncryptedObjects2000' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery(string id)
		{
			// Adds a WHERE clause on t1.id, so the embedded query must not have one. The id text
			// is parsed as an integer.
			return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.id={1}", EncryptedObjects2000.GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
	}
}
