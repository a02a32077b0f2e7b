/*
 * Adds an XML document flag, an XML schema collection id and a maximum length to a column.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting 
{
	public interface ISql2005TopObjectColumn:ISqlColumn
	{		
		bool IsXmlDocument {get;set;}
		int XmlCollectionId {get;set;}
		int MaxLength {get;set;}
	}
}
