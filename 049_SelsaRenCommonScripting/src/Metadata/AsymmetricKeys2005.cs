/*
 * Describes the result set of a SQL Server 2005 asymmetric-keys query and provides its embedded
 * SQL plus an empty DataTable with the same 13 columns. Ordinal constants place each column both
 * in the MetadataColumn array built by the constructor and in CreateDataTable. GetQuery returns
 * the full script. The string overload appends a filter on asymmetric_key_id, parsing the id as an
 * integer before it enters the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// AsymmetricKeys2005 class
	/// </summary>
	public class AsymmetricKeys2005
	{
		internal const string TABLE_NAME = "AsymmetricKeys2005";
		internal const string FILE_NAME = "asymmetric_keys2005.sql";

		/// <summary>
		/// The key's name is ordinal 0 and its numeric id is ordinal 2, so code indexing by
		/// position must use these constants rather than assume the id comes first.
		/// </summary>
		internal const int NAME = 0;
		internal const int PRINCIPAL_ID = 1;
		internal const int ASYMMETRIC_KEY_ID = 2;
		internal const int PVT_KEY_ENCRYPTION_TYPE = 3;
		internal const int PVT_KEY_ENCRYPTION_TYPE_DESC = 4;
		internal const int THUMBPRINT = 5;
		internal const int ALGORITHM = 6;
		internal const int ALGORITHM_DESC = 7;
		internal const int KEY_LENGTH = 8;
		internal const int SID = 9;
		internal const int STRING_SID = 10;
		internal const int PUBLIC_KEY = 11;
		internal const int PRINCIPAL_NAME = 12;

		private readonly MetadataColumn[] columns;

		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(this.columns); } }

		public AsymmetricKeys2005()
		{
			// Thirteen slots, matching the last ordinal 12 plus one.
			columns = new MetadataColumn[13];

			columns[NAME] = new MetadataColumn(NAME, "name", typeof(string));
			columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
			columns[ASYMMETRIC_KEY_ID] = new MetadataColumn(ASYMMETRIC_KEY_ID, "asymmetric_key_id", typeof(int));
			// The encryption type is held as a string, alongside its description at the next
			// ordinal.
			columns[PVT_KEY_ENCRYPTION_TYPE] = new MetadataColumn(PVT_KEY_ENCRYPTION_TYPE, "pvt_key_encryption_type", typeof(string));
			columns[PVT_KEY_ENCRYPTION_TYPE_DESC] = new MetadataColumn(PVT_KEY_ENCRYPTION_TYPE_DESC, "pvt_key_encryption_type_desc", typeof(string));
			// Thumbprint, sid and public_key are binary columns kept as byte arrays, matching
			// System.Byte[] in CreateDataTable.
			columns[THUMBPRINT] = new MetadataColumn(THUMBPRINT, "thumbprint", typeof(byte[]));
			columns[ALGORITHM] = new MetadataColumn(ALGORITHM, "algorithm", typeof(string));
			columns[ALGORITHM_DESC] = new MetadataColumn(ALGORITHM_DESC, "algorithm_desc", typeof(string));
			columns[KEY_LENGTH] = new MetadataColumn(KEY_LENGTH, "key_length", typeof(int));
			columns[SID] = new MetadataColumn(SID, "sid", typeof(byte[]));
			columns[STRING_SID] = new MetadataColumn(STRING_SID, "string_sid", typeof(string));
			columns[PUBLIC_KEY] = new MetadataColumn(PUBLIC_KEY, "public_key", typeof(byte[]));
			// principal_name is the last column, at ordinal 12.
			columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
		}

		/// <summary>
		/// Create a new data table and seta their columns and types
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Builds a new empty table on each call. The last column uses typeof(string) while the
			// others use Type.GetType, which gives the same String type.
			var dt = new DataTable(TABLE_NAME)
			{
				Columns =
				{
					{ "name", Type.GetType("System.String") },
					{ "principal_id", Type.GetType("System.Int32") },
					{ "asymmetric_key_id", Type.GetType("System.Int32") },
					{ "pvt_key_encryption_type", Type.GetType("System.String") },
					{ "pvt_key_encryption_type_desc", Type.GetType("System.String") },
					{ "thumbprint", Type.GetType("System.Byte[]") },
					{ "algorithm", Type.GetType("System.String") },
					{ "algorithm_desc", Type.GetType("System.String") },
					{ "key_length", Type.GetType("System.Int32") },
					{ "sid", Type.GetType("System.Byte[]") },
					{ "string_sid", Type.GetType("System.String") },
					{ "public_key", Type.GetType("System.Byte[]") },
					{ "principal_name", typeof(string) }
				}
			};

			return dt;
		}

		/// <summary>
		/// Pulls asymmetric_keys2005.sql from manifest
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			var assembly = Assembly.GetAssembly(typeof(Scripting));

			// The resource name must match the embedded file exactly, or the returned stream is
			// null and reading fails.
			var resourceStream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.asymmetric_keys2005.sql");
			var reader = new StreamReader(resourceStream);
			var data = reader.ReadToEnd();
			// The whole script is read before the reader is closed, so the returned text is
			// complete.
			reader.Close();

			return data;
		}

		/// <summary>
		/// Pulls asymmetric_keys2005.sql from manifest based on id (asymmetric_key_id)
		/// </summary>
		/// <returns></returns>
		public static string GetQuery(string id)
		{
			// Filters on asymmetric_key_id by pasting the parsed id into the SQL; it must be
			// numeric text. The script must end without a WHERE and use alias t1.
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.asymmetric_key_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
	}
}
