/*
 * A sub-object constraint backed by an index, with row count, fill factor, uniqueness, clustering,
 * filegroup, and its columns as a collection and as a list string.
 */
namespace SelsaRen.Common.Scripting 
{
	public interface ISqlIndexedConstraint:ISqlSubObject,ISqlConstraint
	{		
		long Rows{get;set;}
		int FillFactor {get;set;}
		bool IsUnique{get;set;}
		bool IsClustered{get;set;}
		SqlFileGroup FileGroup {get;set;}
		string FileGroupName {get;}
		ColumnsCollection Columns{get;}
		string ColList {get;}
	}
}
