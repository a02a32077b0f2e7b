using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'ExtendedProperties2000' metadata which can be used to build 'ExtendedProperties2000' SQL statement
	/// </summary>
	public class ExtendedProperties2000
	{
		/// <summary>
		/// Layout for extended properties from the Queries resources.
		/// </summary>
		internal const string TABLE_NAME = "ExtendedProperties2000";
		internal const string FILE_NAME = "extended_properties2000.sql";

		internal const int PARENT_ID = 0;
		internal const int PARENT_SMALLID = 1;
		internal const int PROPERTY_TYPE = 2;
		internal const int PROPERTY_NAME = 3;
		internal const int PROPERTY_VALUE = 4;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'ExtendedProperties2000' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ExtendedProperties2000"/> class.
		/// </summary>
		public ExtendedProperties2000()
		{
			this.columns = new MetadataColumn[5];
			this.columns[ExtendedProperties2000.PARENT_ID] = new MetadataColumn(ExtendedProperties2000.PARENT_ID, "parent_id", typeof(int));
			// parent_smallid is short, so values must fit in Int16.
			this.columns[ExtendedProperties2000.PARENT_SMALLID] = new MetadataColumn(ExtendedProperties2000.PARENT_SMALLID, "parent_smallid", typeof(short));
			this.columns[ExtendedProperties2000.PROPERTY_TYPE] = new MetadataColumn(ExtendedProperties2000.PROPERTY_TYPE, "property_type", typeof(byte));
			this.columns[ExtendedProperties2000.PROPERTY_NAME] = new MetadataColumn(ExtendedProperties2000.PROPERTY_NAME, "property_name", typeof(string));
			// property_value is typed as object because the stored value's type varies.
			this.columns[ExtendedProperties2000.PROPERTY_VALUE] = new MetadataColumn(ExtendedProperties2000.PROPERTY_VALUE, "property_value", typeof(object));
		}

		/// <summary>
		/// Creates a new empty instance of <see cref="T:System.Data.DataTable"/> with 'ExtendedProperties2000' columns
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Must keep the constructor's order and types, including object for property_value.
			return new DataTable(ExtendedProperties2000.TABLE_NAME)
			{
				Columns =
				{
					{ "parent_id", typeof(Int32) },
					{ "parent_smallid", typeof(Int16) },
					{ "property_type", typeof(byte) },
					{ "property_name", typeof(string) },
					{ "property_value", typeof(object) }
				}
			};
		}

		/// <summary>
		/// Returns 'ExtendedProperties2000' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.extended_properties2000.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Loads a separate embedded query with no id filter applied; any parameters it needs are
		/// set by the caller.
		/// </summary>
		internal static string GetQueryByName()
		{
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.extended_properties2000_by_name.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Returns 'ExtendedProperties2000' SQL statement filtered by id
		/// </summary>
		/// <returns></returns>
		internal static string GetQueryById(int id)
		{
			// {1} is used twice, so properties of the object itself and of its child objects
			// (parent_obj equal to the id) are both returned. The embedded query must not already
			// have a WHERE clause.
			return String.Format(CultureInfo.InvariantCulture,
				"{0}\r\nWHERE id in (select id from sysobjects WHERE id={1} or parent_obj={1})",
				ExtendedProperties2000.GetQuery(),
				id);
		}
	}
}
