using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// CPU affinity rows of external resource pools; a pool can have several rows, one per
	/// processor group.
	/// </summary>
	public class ExternalResourcePoolAffinity2016 : IMetadataObject
	{
		public const string TABLE_NAME = "ExternalResourcePoolAffinity2016";
		public const string FILE_NAME = "external_res_pool_affin2016.sql";

		internal const int EXTERNAL_POOL_ID = 0;
		internal const int PROCESSOR_GROUP = 1;
		internal const int CPU_MASK = 2;
		public ReadOnlyCollection<MetadataColumn> Columns => new ReadOnlyCollection<MetadataColumn>(columns);
		// all columns
		protected readonly List<MetadataColumn> columns = new List<MetadataColumn>();

		public ExternalResourcePoolAffinity2016()
		{
			columns.Add(new MetadataColumn(EXTERNAL_POOL_ID, "external_pool_id", typeof(Int32)));
			// processor_group is read as Int16 and cpu_mask as Int64, matching smallint and bigint
			// catalog columns.
			columns.Add(new MetadataColumn(PROCESSOR_GROUP, "processor_group", typeof(Int16)));
			columns.Add(new MetadataColumn(CPU_MASK, "cpu_mask", typeof(Int64)));
		}
		public static string GetQuery()
		{
			var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.external_res_pool_affin2016.sql"));
			var result = reader.ReadToEnd();
			reader.Close();
			return result;
		}
		internal static string GetQuery(string id)
		{
			// Filtering by pool id returns every affinity row of that pool, not a single row.
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.external_pool_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
		internal static string GetQuery(Int32 id)
		{
			return GetQuery(id.ToString());
		}

		public string SysTableName => "[sys].[resource_governor_external_resource_pool_affinity]";

		/// <summary>
		/// Write metadata info into the values array. This is usually used to update metadata object
		/// </summary>
		/// <param name="values">The array used to store the metadata object data</param>
		/// <param name="data">The metadata object data to write into the values array</param>
		/// <returns>The result of the save operation</returns>
		public bool SaveData(object[] values, object data)
		{
			var resPoolAffinity = data as Sql2016ExternalResourcePoolAffinity;
			// Null or any other type leaves values unchanged and reports false.
			if (resPoolAffinity is null)
			{
				return false;
			}

			// The pool id comes from Parent, so Parent must be set before saving; values needs at
			// least three slots.
			values[EXTERNAL_POOL_ID] = resPoolAffinity.Parent.Id;
			values[PROCESSOR_GROUP] = resPoolAffinity.ProcessorGroup;
			values[CPU_MASK] = resPoolAffinity.CpuMask;

			return true;
		}
	}
}
