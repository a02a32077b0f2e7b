/*
 * Extends an indexed constraint with included columns, row and page lock switches, a disabled flag
 * and a partition column.
 */
namespace SelsaRen.Common.Scripting {
	public interface ISql2005IndexedConstraint: ISqlIndexedConstraint
	{
		ColumnsCollection IncludedColumns{get;}
		string IncludedColList {get;}
		bool AllowRowLocks { get; set; }
		bool AllowPageLocks { get; set; }
		bool IsDisabled { get; set; }
		string PartitionColumn{get;set;}
	}
}
