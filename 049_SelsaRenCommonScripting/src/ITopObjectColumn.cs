/*
 * A column interface that adds a settable integer column id.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting 
{
	public interface ITopObjectColumn:IColumn
	{
		int ColumnId{get;set;}
	}
}
