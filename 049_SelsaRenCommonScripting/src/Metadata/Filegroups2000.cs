using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'Filegroups2000' metadata which can be used to build 'Filegroups2000' SQL statement
	/// </summary>
	public class Filegroups2000
	{
		/// <summary>
		/// Layout for filegroups from the Queries resources.
		/// </summary>
		internal const string TABLE_NAME = "Filegroups2000";
		internal const string FILE_NAME = "filegroups2000.sql";

		internal const int FILE_GROUP_ID = 0;
		internal const int FILE_GROUP_NAME = 1;
		internal const int IS_DEFAULT = 2;
		internal const int IS_READONLY = 3;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'Filegroups2000' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Filegroups2000"/> class.
		/// </summary>
		public Filegroups2000()
		{
			// Four slots, for indexes 0 to 3.
			this.columns = new MetadataColumn[4];
			// file_group_id is Int16, both here and in CreateDataTable.
			this.columns[Filegroups2000.FILE_GROUP_ID] = new MetadataColumn(Filegroups2000.FILE_GROUP_ID, "file_group_id", typeof(Int16));
			this.columns[Filegroups2000.FILE_GROUP_NAME] = new MetadataColumn(Filegroups2000.FILE_GROUP_NAME, "file_group_name", typeof(string));
			this.columns[Filegroups2000.IS_DEFAULT] = new MetadataColumn(Filegroups2000.IS_DEFAULT, "is_default", typeof(bool));
			this.columns[Filegroups2000.IS_READONLY] = new MetadataColumn(Filegroups2000.IS_READONLY, "is_readonly", typeof(bool));
		}

		/// <summary>
		/// Creates a new empty instance of <see cref="T:System.Data.DataTable"/> with 'Filegroups2000' columns
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Names and types must match the constructor in the same order.
			return new DataTable(Filegroups2000.TABLE_NAME)
			{
				Columns =
				{
					{ "file_group_id", typeof(Int16)},
					{ "file_group_name", typeof(string) },
					{ "is_default", typeof(bool) },
					{ "is_readonly", typeof(bool) }
				}
			};
		}

		/// <summary>
		/// Returns 'Filegroups2000' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			// This class has no id-filtered query; the whole result is always loaded.
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.filegroups2000.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}
	}
}
