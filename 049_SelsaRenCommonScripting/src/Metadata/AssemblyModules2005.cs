/*
 * Describes the result set of a SQL Server 2005 assembly-modules query, covering the class, method
 * and execute-as principal behind each module, and provides its embedded SQL plus a matching empty
 * DataTable. The ordinal constants index the constructor's MetadataColumn array and follow the
 * column order of CreateDataTable. GetQueryById reuses GetQuery and appends a filter on the
 * module's object_id.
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
	/// AssemblyModules2005 class
	/// </summary>
	public class AssemblyModules2005
	{
		internal const string TABLE_NAME = "AssemblyModules2005";
		internal const string FILE_NAME = "assembly_modules2005.sql";

		/// <summary>
		/// object_id comes first here, ahead of assembly_id, so these ordinals differ from the
		/// assembly classes even where names overlap.
		/// </summary>
		internal const int OBJECT_ID = 0;
		internal const int ASSEMBLY_ID = 1;
		internal const int ASSEMBLY_CLASS = 2;
		internal const int ASSEMBLY_METHOD = 3;
		internal const int NULL_ON_NULL_INPUT = 4;
		internal const int EXECUTE_AS_PRINCIPAL_ID = 5;
		/// <summary>
		/// The resolved name columns come after all id columns, at 6 and 7.
		/// </summary>
		internal const int ASSEMBLY_NAME = 6;
		internal const int EXECUTE_AS_PRINCIPAL_NAME = 7;

		private readonly MetadataColumn[] columns;

		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(this.columns); } }

		public AssemblyModules2005()
		{
			// Eight slots, one for each ordinal from 0 to 7.
			columns = new MetadataColumn[8];

			columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
			columns[ASSEMBLY_ID] = new MetadataColumn(ASSEMBLY_ID, "assembly_id", typeof(int));
			columns[ASSEMBLY_CLASS] = new MetadataColumn(ASSEMBLY_CLASS, "assembly_class", typeof(string));
			columns[ASSEMBLY_METHOD] = new MetadataColumn(ASSEMBLY_METHOD, "assembly_method", typeof(string));
			columns[NULL_ON_NULL_INPUT] = new MetadataColumn(NULL_ON_NULL_INPUT, "null_on_null_input", typeof(bool));
			columns[EXECUTE_AS_PRINCIPAL_ID] = new MetadataColumn(EXECUTE_AS_PRINCIPAL_ID, "execute_as_principal_id", typeof(int));
			columns[ASSEMBLY_NAME] = new MetadataColumn(ASSEMBLY_NAME, "assembly_name", typeof(string));
			columns[EXECUTE_AS_PRINCIPAL_NAME] = new MetadataColumn(EXECUTE_AS_PRINCIPAL_NAME, "execute_as_principal_name", typeof(string));
		}

		/// <summary>
		/// Create a new data table and seta their columns and types
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Same names, types and order as the constructor's descriptors.
			var dt = new DataTable(TABLE_NAME)
			{
				Columns =
				{
					{ "object_id", Type.GetType("System.Int32") },
					{ "assembly_id", Type.GetType("System.Int32") },
					{ "assembly_class", Type.GetType("System.String") },
					{ "assembly_method", Type.GetType("System.String") },
					{ "null_on_null_input", Type.GetType("System.Boolean") },
					{ "execute_as_principal_id", Type.GetType("System.Int32") },
					{ "assembly_name", Type.GetType("System.String") },
					{ "execute_as_principal_name", Type.GetType("System.String") }
				}
			};

			return dt;
		}

		/// <summary>
		/// Pulls assembly_modules2005.sql from manifest
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			var assembly = Assembly.GetAssembly(typeof(Scripting));

			// A missing resource yields null here and makes the StreamReader constructor throw.
			var resourceStream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.assembly_modules2005.sql");
			var reader = new StreamReader(resourceStream);
			var data = reader.ReadToEnd();
			reader.Close();

			return data;
		}

		/// <summary>
		/// Filters on object_id, not assembly_id, so it returns the row for a single module. For id
		/// 1234 the appended text is a new line followed by WHERE t1.object_id=1234, which requires
		/// the script to expose alias t1 and to end without a WHERE.
		/// </summary>
		internal static string GetQueryById(int id)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
		}
	}
}
