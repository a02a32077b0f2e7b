/*
 * Extends an index column with a partition ordinal and an included-column flag.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting {
	public interface ISql2005IndexColumn:ISqlIndexColumn
	{
		int PartittionOrdinal {get;set;}
		bool IsIncludedColumn{get;set;}
	}
}
