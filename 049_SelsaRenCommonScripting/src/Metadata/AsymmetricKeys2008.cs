/*
 * Describes the result set of a SQL Server 2008 asymmetric-keys query and provides its embedded
 * SQL plus an empty DataTable with the same 14 columns. The layout matches the 2005 version except
 * for provider_name at ordinal 12, which moves principal_name to 13. The constructor and
 * CreateDataTable both follow the ordinal constants. GetQuery loads the script from the
 * Queries2008 folder, and the string overload appends a filter on asymmetric_key_id.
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
	/// AsymmetricKeys2008 class
	/// </summary>
	public class AsymmetricKeys2008
	{
		internal const string TABLE_NAME = "AsymmetricKeys2008";
		internal const string FILE_NAME = "asymmetric_keys2008.sql";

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
		/// <summary>
		/// Added for this version; every ordinal after it is shifted by one compared with
		/// AsymmetricKeys2005.
		/// </summary>
		internal const int PROVIDER_NAME = 12;
		/// <summary>
		/// Because of the shift, code reused from the 2005 class that indexes principal_name by
		/// position would read provider_name instead.
		/// </summary>
		internal const int PRINCIPAL_NAME = 13;

		private readonly MetadataColumn[] columns;

		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(this.columns); } }

		public AsymmetricKeys2008()
		{
			// Fourteen slots, for ordinals 0 to 13.
			columns = new MetadataColumn[14];

			columns[NAME] = new MetadataColumn(NAME, "name", typeof(string));
			columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
			columns[ASYMMETRIC_KEY_ID] = new MetadataColumn(ASYMMETRIC_KEY_ID, "asymmetric_key_id", typeof(int));
			columns[PVT_KEY_ENCRYPTION_TYPE] = new MetadataColumn(PVT_KEY_ENCRYPTION_TYPE, "pvt_key_encryption_type", typeof(string));
			columns[PVT_KEY_ENCRYPTION_TYPE_DESC] = new MetadataColumn(PVT_KEY_ENCRYPTION_TYPE_DESC, "pvt_key_encryption_type_desc", typeof(string));
			columns[THUMBPRINT] = new MetadataColumn(THUMBPRINT, "thumbprint", typeof(byte[]));
			columns[ALGORITHM] = new MetadataColumn(ALGORITHM, "algorithm", typeof(string));
			columns[ALGORITHM_DESC] = new MetadataColumn(ALGORITHM_DESC, "algorithm_desc", typeof(string));
			columns[KEY_LENGTH] = new MetadataColumn(KEY_LENGTH, "key_length", typeof(int));
			columns[SID] = new MetadataColumn(SID, "sid", typeof(byte[]));
			columns[STRING_SID] = new MetadataColumn(STRING_SID, "string_sid", typeof(string));
			columns[PUBLIC_KEY] = new MetadataColumn(PUBLIC_KEY, "public_key", typeof(byte[]));
			// provider_name is a string, declared as System.String in CreateDataTable at the same
			// position.
			columns[PROVIDER_NAME] = new MetadataColumn(PROVIDER_NAME, "provider_name", typeof(string));
			columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
		}

		/// <summary>
		/// Create a new data table and seta their columns and types
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Column order here must follow the constants, with provider_name placed before
			// principal_name.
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
					{ "provider_name", Type.GetType("System.String") },
					{ "principal_name", typeof(string) }
				}
			};

			return dt;
		}

		/// <summary>
		/// Pulls asymmetric_keys2008.sql from manifest
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			var assembly = Assembly.GetAssembly(typeof(Scripting));

			// Read from the Queries2008 folder; a wrong name gives a null stream and an exception
			// in the StreamReader constructor.
			var resourceStream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.asymmetric_keys2008.sql");
			var reader = new StreamReader(resourceStream);
			var data = reader.ReadToEnd();
			// Closed after ReadToEnd, so the returned string holds the full script.
			reader.Close();

			return data;
		}

		/// <summary>
		/// Pulls asymmetric_keys2008.sql from manifest based on id (asymmetric_key_id)
		/// </summary>
		/// <returns></returns>
		public static string GetQuery(string id)
		{
			// The id string is parsed as an integer and inserted after "WHERE t1.asymmetric_key_id=",
			// so it must be numeric and the script must end without its own WHERE.
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.asymmetric_key_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
	}
}
