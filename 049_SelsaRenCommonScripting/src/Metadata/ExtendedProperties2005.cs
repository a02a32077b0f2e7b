/*
 * Describes the eleven-column extended-property result and loads three variants of its SQL from
 * resources embedded in the assembly that defines Scripting. The ordinals index the columns array,
 * go into each MetadataColumn and follow the column order of CreateDataTable, so all three agree
 * on where each value sits in a row. GetQuery returns the full statement and GetQueryByName a
 * separate statement unchanged. GetQueryById loads a statement that carries a format placeholder
 * and fills it with an object id.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'ExtendedProperties2005' metadata which can be used to build 'ExtendedProperties2005' SQL statement for SQL Server 2005 and later
	/// </summary>
	public class ExtendedProperties2005
	{
		internal const string TABLE_NAME = "ExtendedProperties2005";
		internal const string FILE_NAME = "extended_properties2005.sql";

		/// <summary>
		/// Ordinals run from 0 to 10 without gaps, and each must match the position of the same
		/// column in CreateDataTable.
		/// </summary>
		internal const int PROPERTY_CLASS = 0;
		internal const int PROPERTY_NAME = 1;
		internal const int PROPERTY_VALUE = 2;
		internal const int PROPERTY_MAJOR_ID = 3;
		internal const int PROPERTY_MINOR_ID = 4;
		/// <summary>
		/// The level columns come in type and id pairs: level N's type sits at 5 + 2N and its id at
		/// 6 + 2N, so level 2 takes ordinals 9 and 10.
		/// </summary>
		internal const int LEVEL0_OBJECT_TYPE = 5;
		internal const int LEVEL0_OBJECT_ID = 6;
		internal const int LEVEL1_OBJECT_TYPE = 7;
		internal const int LEVEL1_OBJECT_ID = 8;
		internal const int LEVEL2_OBJECT_TYPE = 9;
		internal const int LEVEL2_OBJECT_ID = 10;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'ExtendedProperties2005' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ExtendedProperties2005"/> class.
		/// </summary>
		public ExtendedProperties2005()
		{
			// Eleven slots for ordinals 0 to 10; another column needs a larger array, or its
			// assignment throws IndexOutOfRangeException.
			this.columns = new MetadataColumn[11];
			this.columns[ExtendedProperties2005.PROPERTY_CLASS] = new MetadataColumn(ExtendedProperties2005.PROPERTY_CLASS, "property_class", typeof(byte));
			this.columns[ExtendedProperties2005.PROPERTY_NAME] = new MetadataColumn(ExtendedProperties2005.PROPERTY_NAME, "property_name", typeof(string));
			this.columns[ExtendedProperties2005.PROPERTY_VALUE] = new MetadataColumn(ExtendedProperties2005.PROPERTY_VALUE, "property_value", typeof(object));
			this.columns[ExtendedProperties2005.PROPERTY_MAJOR_ID] = new MetadataColumn(ExtendedProperties2005.PROPERTY_MAJOR_ID, "property_major_id", typeof(int));
			this.columns[ExtendedProperties2005.PROPERTY_MINOR_ID] = new MetadataColumn(ExtendedProperties2005.PROPERTY_MINOR_ID, "property_minor_id", typeof(int));
			this.columns[ExtendedProperties2005.LEVEL0_OBJECT_TYPE] = new MetadataColumn(ExtendedProperties2005.LEVEL0_OBJECT_TYPE, "level0_object_type", typeof(string));
			this.columns[ExtendedProperties2005.LEVEL0_OBJECT_ID] = new MetadataColumn(ExtendedProperties2005.LEVEL0_OBJECT_ID, "level0_object_id", typeof(int));
			this.columns[ExtendedProperties2005.LEVEL1_OBJECT_TYPE] = new MetadataColumn(ExtendedProperties2005.LEVEL1_OBJECT_TYPE, "level1_object_type", typeof(string));
			this.columns[ExtendedProperties2005.LEVEL1_OBJECT_ID] = new MetadataColumn(ExtendedProperties2005.LEVEL1_OBJECT_ID, "level1_object_id", typeof(int));
			this.columns[ExtendedProperties2005.LEVEL2_OBJECT_TYPE] = new MetadataColumn(ExtendedProperties2005.LEVEL2_OBJECT_TYPE, "level2_object_type", typeof(string));
			this.columns[ExtendedProperties2005.LEVEL2_OBJECT_ID] = new MetadataColumn(ExtendedProperties2005.LEVEL2_OBJECT_ID, "level2_object_id", typeof(int));
		}

		/// <summary>
		/// Creates a new empty instance of <see cref="T:System.Data.DataTable"/> with 'ExtendedProperties2005' columns
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Columns are added in ordinal order, so each DataTable column index equals its
			// constant above; for example, level1_object_id lands at index 8.
			return new DataTable(ExtendedProperties2005.TABLE_NAME)
			{
				Columns =
				{
					{ "property_class", typeof(byte) },
					{ "property_name", typeof(string) },
					{ "property_value", typeof(object) },
					{ "property_major_id", typeof(int) },
					{ "property_minor_id", typeof(int) },
					{ "level0_object_type", typeof(string) },
					{ "level0_object_id", typeof(int) },
					{ "level1_object_type", typeof(string) },
					{ "level1_object_id", typeof(int) },
					{ "level2_object_type", typeof(string) },
					{ "level2_object_id", typeof(int) }
				}
			};
		}

		/// <summary>
		/// Returns 'ExtendedProperties2005' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.extended_properties2005.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Reads a different resource from GetQuery and returns its text unchanged; no id or name
		/// is inserted here.
		/// </summary>
		internal static string GetQueryByName()
		{
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.extended_properties2005_by_name.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Returns 'ExtendedProperties2005' SQL statement filtered by id
		/// </summary>
		/// <returns></returns>
		internal static string GetQueryById(int id)
		{
			// Unlike the GetQueryById methods that append a clause to the base query, this one
			// relies on a placeholder inside its own resource text.
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.extended_properties_by_id2005.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			// The loaded SQL is used as the format string, so each {0} becomes the id written with
			// invariant culture: id 1234 becomes 1234, with no group separator. Any literal brace
			// in the SQL must be doubled, or String.Format throws FormatException.
			return String.Format(CultureInfo.InvariantCulture, query, id);
		}
	}
}
