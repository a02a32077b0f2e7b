/*
 * Describes the result set of a SQL Server 2005 assembly-files query and provides its embedded SQL
 * text plus an empty DataTable with matching columns. GetQueryById appends a filter on assembly_id
 * to the full script.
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
	/// AssemblyFiles2005 class
	/// </summary>
	public class AssemblyFiles2005
	{
		internal const string TABLE_NAME = "AssemblyFiles2005";
		internal const string FILE_NAME = "assembly_files2005.sql";

		/// <summary>
		/// The ordinals index both the columns array and the DataTable columns.
		/// </summary>
		internal const int ASSEMBLY_ID = 0;
		internal const int FILENAME = 1;
		internal const int FILE_ID = 2;
		internal const int FILE_CONTENT = 3;

		private readonly MetadataColumn[] columns;

		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(this.columns); } }

		public AssemblyFiles2005()
		{
			columns = new MetadataColumn[4];

			columns[ASSEMBLY_ID] = new MetadataColumn(ASSEMBLY_ID, "assembly_id", typeof(int));
			columns[FILENAME] = new MetadataColumn(FILENAME, "file_name", typeof(string));
			columns[FILE_ID] = new MetadataColumn(FILE_ID, "file_id", typeof(int));
			// File contents are held as raw byte arrays, matching System.Byte[] in
			// CreateDataTable.
			columns[FILE_CONTENT] = new MetadataColumn(FILE_CONTENT, "file_content", typeof(byte[]));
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
					{ "file_name", Type.GetType("System.String") },
					{ "file_id", Type.GetType("System.Int32") },
					{ "file_content", Type.GetType("System.Byte[]") }
				}
			};

			return dt;
		}

		/// <summary>
		/// Pulls assembly_files2005.sql from manifest
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			var assembly = Assembly.GetAssembly(typeof(Scripting));

			// Loaded from the Queries2005 folder of the assembly that defines Scripting.
			var resourceStream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.assembly_files2005.sql");
			var reader = new StreamReader(resourceStream);
			var data = reader.ReadToEnd();
			reader.Close();

			return data;
		}

		/// <summary>
		/// Pulls assembly_files2005.sql from manifest
		/// </summary>
		/// <returns></returns>
		public static string GetQueryById(int id)
		{
			// The clause is appended on a new line, so the script must end in a query using alias
			// t1 with no WHERE of its own. For id 7 the tail is WHERE t1.assembly_id=7.
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.assembly_id={1}", GetQuery(), id);
		}
	}
}
