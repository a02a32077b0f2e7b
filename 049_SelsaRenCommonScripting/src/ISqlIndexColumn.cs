/*
 * An index column that gives its column id, key number and descending sort flag.
 */
namespace SelsaRen.Common.Scripting 
{
	public interface ISqlIndexColumn:IColumn
	{
		int ColumnId{get;set;}
		int KeyNo{get;set;}
		bool IsDescending{get;set;}                
	}
}
