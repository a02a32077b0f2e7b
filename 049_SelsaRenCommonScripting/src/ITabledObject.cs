/*
 * An object with columns that offers a column list string, a lookup by one or several names,
 * lookups by id, and a way to clear the columns.
 */
namespace SelsaRen.Common.Scripting 
{
	public interface ITabledObject:ISqlObject
	{
		ColumnsCollection Columns {get;}
		string ColumnsList();
		bool ContainsColumn(string name);
		bool ContainsColumn(string[] names);
		SqlColumn GetColumnById(int id);
		bool IsColumnInPrimaryKey(int columnId);
		void ClearColumns();
	}
}
