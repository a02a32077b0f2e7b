/*
 * A secured object with a SQL body and parameters, ANSI_NULLS and QUOTED_IDENTIFIER settings, an
 * encryption flag, and members that write or drop its permissions.
 */
using System.IO;

namespace SelsaRen.Common.Scripting 
{
public interface ISqlCommentedObject:ISecuredObject
	{
		SqlBody Body {get;set;}
		ColumnsCollection Parameters {get;}
		SqlParameter GetColumnById(int id);
		bool IsAnsiNullsOn{get;set;}
		bool IsQuotedIdentifierOn{get;set;}
		void ScriptCreatePermissions(StreamWriter script);
		void DropPermissions(StreamWriter script);
		bool IsEncripted{get;}
		void ClearParameters();
	}
}
