/*
 * Describes a column of a table-like 2005 object, joining the 2005 top-object column and tabled
 * column contracts and adding replication, filestream, persisted and collation flags.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting {
	public interface ISql2005TabledObjectColumn: ISql2005TopObjectColumn, ISqlTabledObjectColumn
	{
		bool IsReplicated{get;set;}
		bool IsFilestream {get;set;}
		bool IsNonsqlSubscribed {get;set;}
		bool IsMergerPublished {get;set;}
		bool IsDTSReplicated {get;set;}
		bool IsPersisted {get;set;}
		bool UsesDatabaseCollation { get; set; }

	}
}
