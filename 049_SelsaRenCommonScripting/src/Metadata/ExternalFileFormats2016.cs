/*
 * Describes the eleven-column row shape for external file formats and supplies the SQL that reads
 * them. The constants are ordinals shared by the constructor's array and the DataTable built by
 * CreateDataTable. That table repeats the same names and types in the same order by hand rather
 * than reading the array. GetQuery returns the embedded script as is, and the id overloads add a
 * WHERE on t1.file_format_id.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Data;
using System.Globalization;
using System.IO;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// List of external file formats.
    /// </summary>
	public class ExternalFileFormats2016
	{
		public const string TABLE_NAME = "ExternalFileFormats2016";
		public const string FILE_NAME = "external_file_formats2016.sql";

		internal const int FILE_FORMAT_ID = 0;
		internal const int NAME = 1;
		internal const int FORMAT_TYPE = 2;
		internal const int FIELD_TERMINATOR = 3;
		internal const int STRING_DELIMITER = 4;
		internal const int DATE_FORMAT = 5;
		internal const int USE_TYPE_DEFAULT = 6;
		internal const int SERDE_METHOD = 7;
		internal const int ROW_TERMINATOR = 8;
		internal const int ENCODING = 9;
		internal const int DATA_COMPRESSION = 10;

		private readonly MetadataColumn[] columns;
		public ReadOnlyCollection<MetadataColumn> Columns { get => Array.AsReadOnly(columns); }
        public ExternalFileFormats2016()
		{
			// Eleven slots cover ordinals 0 through 10. use_type_default is the only Boolean, and
			// every column after file_format_id except that one is a String.
			columns = new MetadataColumn[11];
			columns[FILE_FORMAT_ID] = new MetadataColumn(FILE_FORMAT_ID, "file_format_id", typeof(Int32));
			columns[NAME] = new MetadataColumn(NAME, "name", typeof(String));
			columns[FORMAT_TYPE] = new MetadataColumn(FORMAT_TYPE, "format_type", typeof(String));
			columns[FIELD_TERMINATOR] = new MetadataColumn(FIELD_TERMINATOR, "field_terminator", typeof(String));
			// string_delimiter is typed String here and in CreateDataTable; both must change
			// together.
			columns[STRING_DELIMITER] = new MetadataColumn(STRING_DELIMITER, "string_delimiter", typeof(String));
			columns[DATE_FORMAT] = new MetadataColumn(DATE_FORMAT, "date_format", typeof(String));
			columns[USE_TYPE_DEFAULT] = new MetadataColumn(USE_TYPE_DEFAULT, "use_type_default", typeof(Boolean));
			columns[SERDE_METHOD] = new MetadataColumn(SERDE_METHOD, "serde_method", typeof(String));
			columns[ROW_TERMINATOR] = new MetadataColumn(ROW_TERMINATOR, "row_terminator", typeof(String));
			columns[ENCODING] = new MetadataColumn(ENCODING, "encoding", typeof(String));
			columns[DATA_COMPRESSION] = new MetadataColumn(DATA_COMPRESSION, "data_compression", typeof(String));
		}

        /// <summary>
        /// Returns an empty table named TABLE_NAME whose column positions equal the constants, so a
        /// row can be filled by ordinal.
        /// </summary>
        public static DataTable CreateDataTable()
		{
			return new DataTable(TABLE_NAME)
			{
				Columns =
				{
					{ "file_format_id", typeof(Int32) },
					{ "name", typeof(String)},
					{ "format_type", typeof(String)},
					{ "field_terminator", typeof(String)},
					{ "string_delimiter", typeof(String)},
					{ "date_format", typeof(String)},
					{ "use_type_default", typeof(Boolean)},
					{ "serde_method", typeof(String)},
					{ "row_terminator", typeof(String)},
					{ "encoding", typeof(String)},
					{ "data_compression", typeof(String)}
				}
			};
		}
		public static string GetQuery()
		{
			var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.external_file_formats2016.sql"));
			var result = reader.ReadToEnd();
			reader.Close();
			return result;
		}
		internal static string GetQuery(string id)
		{
			// The id must parse as an invariant integer, or int.Parse throws. For example, "4"
			// yields the script followed by a CRLF and "WHERE t1.file_format_id=4", so the script
			// must end where a WHERE can follow.
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.file_format_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
		/// <summary>
		/// Converts the integer to text and reuses the parsing overload.
		/// </summary>
		internal static string GetQuery(Int32 id)
		{
			return GetQuery(id.ToString());
		}
	}
}
