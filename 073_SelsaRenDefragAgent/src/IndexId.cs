/*
 * Value-type key that locates an index by server name and its database, table and index SQL ids,
 * with an optional object name and fragmentation. It can be built from a PolicyTarget, an Index
 * entity, or raw values.
 */
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.Agent
{
	public struct IndexId
	{
		public string ServerName { get; set; }
		public int? DatabaseSqlId { get; set; }
		public int? TableSqlId { get; set; }
		public int? IndexSqlId { get; set; }
		public double? Fragment { get; set; }
		public string SqlObjectName { get; set; }

		/// <summary>
		/// SqlObjectName is left null and Fragment is 0 here.
		/// </summary>
		public IndexId(PolicyTarget policyTarget) : this(policyTarget.ServerName, policyTarget.DatabaseSqlId, policyTarget.TableSqlId, policyTarget.IndexSqlId) { }

		public IndexId(Index index) : this(index.Table.Database.Server.Name, index.Table.Database.SqlId, index.Table.SqlId, index.SqlId, index.Name) { }

		public IndexId(string serverName, int? databaseSqlId, int? tableSqlId, int? indexSqlId, string instanseName = null, double fragmet = 0)
		{
			// Assigning default first lets the struct constructor set auto-properties. Fragment
			// therefore ends at 0, not null, when no value is given.
			this = default(IndexId);
			ServerName = serverName;
			DatabaseSqlId = databaseSqlId;
			TableSqlId = tableSqlId;
			IndexSqlId = indexSqlId;
			SqlObjectName = instanseName;
			Fragment = fragmet;
		}
	}
}
