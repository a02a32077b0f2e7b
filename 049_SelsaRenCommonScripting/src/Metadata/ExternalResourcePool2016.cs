/*
 * Describes the five-column row shape for external resource pools, names its system view and loads
 * the SQL that reads it. The constants are ordinals into both the columns list and the values
 * array that SaveData fills from a Sql2016ExternalResourcePool. The list's add order, the
 * constants and the array layout must therefore agree. The id overloads append a WHERE on
 * t1.external_pool_id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	public class ExternalResourcePool2016 : IMetadataObject
	{
		public const string TABLE_NAME = "ExternalResourcePool2016";
		public const string FILE_NAME = "external_res_pool2016.sql";

		internal const int EXTERNAL_POOL_ID = 0;
		internal const int NAME = 1;
		internal const int MAX_CPU_PERCENT = 2;
		internal const int MAX_MEMORY_PERCENT = 3;
		internal const int MAX_PROCESSES = 4;
		/// <summary>
		/// Wraps the list in a new read-only view on each call, so columns added to the list
		/// afterwards also show through.
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns => new ReadOnlyCollection<MetadataColumn>(columns);
		// all columns
		protected readonly List<MetadataColumn> columns = new List<MetadataColumn>();

		public ExternalResourcePool2016()
		{
			columns.Add(new MetadataColumn(EXTERNAL_POOL_ID, "external_pool_id", typeof(Int32)));
			columns.Add(new MetadataColumn(NAME, "name", typeof(String)));
			columns.Add(new MetadataColumn(MAX_CPU_PERCENT, "max_cpu_percent", typeof(Int32)));
			columns.Add(new MetadataColumn(MAX_MEMORY_PERCENT, "max_memory_percent", typeof(Int32)));
			columns.Add(new MetadataColumn(MAX_PROCESSES, "max_processes", typeof(Int32)));
		}
		public static string GetQuery()
		{
			var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.external_res_pool2016.sql"));
			var result = reader.ReadToEnd();
			reader.Close();
			return result;
		}
		internal static string GetQuery(string id)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.external_pool_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
		internal static string GetQuery(Int32 id)
		{
			return GetQuery(id.ToString());
		}

		public string SysTableName => "[sys].[resource_governor_external_resource_pools]";

		/// <summary>
		/// Write metadata info into the values array. This is usually used to update metadata object
		/// </summary>
		/// <param name="values">The array used to store the metadata object data</param>
		/// <param name="data">The metadata object data to write into the values array</param>
		/// <returns>The result of the save operation</returns>
		public bool SaveData(object[] values, object data)
		{
			// Any object that is not a Sql2016ExternalResourcePool, including null, makes SaveData
			// return false without writing to values.
			var resPool = data as Sql2016ExternalResourcePool;
			if (resPool is null)
			{
				return false;
			}

			// values must hold at least five slots. The writes go by ordinal, so index 4 receives
			// MaxProcesses.
			values[EXTERNAL_POOL_ID] = resPool.Id;
			values[NAME] = resPool.Name;
			values[MAX_CPU_PERCENT] = resPool.MaxCpuPercent;
			values[MAX_MEMORY_PERCENT] = resPool.MaxMemoryPercent;
			values[MAX_PROCESSES] = resPool.MaxProcesses;

			return true;
		}
	}
}
