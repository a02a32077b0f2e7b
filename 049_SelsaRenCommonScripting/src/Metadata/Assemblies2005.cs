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
	/// Assemblies2005 class
	/// </summary>
	public class Assemblies2005
	{
		/// <summary>
		/// Name given to the DataTable built by CreateDataTable.
		/// </summary>
		internal const string TABLE_NAME = "Assemblies2005";
		internal const string FILE_NAME = "assemblies2005.sql";

		/// <summary>
		/// Ordinals must follow the select list of assemblies2005.sql and the order in
		/// CreateDataTable.
		/// </summary>
		internal const int ASSEMBLY_ID = 0;
		internal const int ASSEMBLY_NAME = 1;
		internal const int PRINCIPAL_ID = 2;
		internal const int PERMISSION_SET = 3;
		internal const int IS_VISIBLE = 4;
		internal const int CLR_NAME = 5;
		internal const int CREATE_DATE = 6;
		internal const int ASSEMBLY_FILE_NAME = 7;
		internal const int PRINCIPAL_NAME = 8;

		private readonly MetadataColumn[] columns;

		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(this.columns); } }

		public Assemblies2005()
		{
			// Nine columns, one more than PRINCIPAL_NAME = 8.
			columns = new MetadataColumn[9];

			columns[ASSEMBLY_ID] = new MetadataColumn(ASSEMBLY_ID, "assembly_id", typeof(int));
			columns[ASSEMBLY_NAME] = new MetadataColumn(ASSEMBLY_NAME, "assembly_name", typeof(string));
			columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
			columns[PERMISSION_SET] = new MetadataColumn(PERMISSION_SET, "permission_set", typeof(byte));
			columns[IS_VISIBLE] = new MetadataColumn(IS_VISIBLE, "is_visible", typeof(bool));
			columns[CLR_NAME] = new MetadataColumn(CLR_NAME, "clr_name", typeof(string));
			columns[CREATE_DATE] = new MetadataColumn(CREATE_DATE, "create_date", typeof(DateTime));
			columns[ASSEMBLY_FILE_NAME] = new MetadataColumn(ASSEMBLY_FILE_NAME, "assembly_file_name", typeof(string));
			columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
		}

		/// <summary>
		/// Create a new data table and seta their columns and types
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			var dt = new DataTable(TABLE_NAME)
			{
				Columns =
				{
					{ "assembly_id", Type.GetType("System.Int32") },
					{ "assembly_name", Type.GetType("System.String") },
					{ "principal_id", Type.GetType("System.Int32") },
					{ "permission_set", Type.GetType("System.Byte") },
					{ "is_visible", Type.GetType("System.Boolean") },
					{ "clr_name", Type.GetType("System.String") },
					{ "create_date", Type.GetType("System.DateTime") },
					{ "assembly_file_name", Type.GetType("System.String") },
					{ "principal_name", typeof(string) }
				}
			};

			return dt;
		}

		/// <summary>
		/// Pulls assemblies2005.sql from manifest
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			var assembly = Assembly.GetAssembly(typeof(Scripting));

			// A missing or renamed resource yields a null stream and the reader constructor
			// throws.
			var resourceStream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.assemblies2005.sql");
			var reader = new StreamReader(resourceStream);
			var data = reader.ReadToEnd();
			reader.Close();

			return data;
		}

		/// <summary>
		/// Pulls assemblies2005.sql from manifest
		/// </summary>
		/// <returns></returns>
		public static string GetQuery(string id)
		{
			// Appends a WHERE clause after the script text, so the script must end with a query
			// that has no WHERE, GROUP BY or ORDER BY of its own and exposes alias t1. The id is
			// parsed as an integer, not passed as a parameter, so it must be a numeric literal; for id "5"
			// the tail is "WHERE t1.assembly_id=5".
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.assembly_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
	}
}
