/*
 * Describes a module bound to an assembly by id, name, class and method, together with its
 * execute-as principal.
 */
using System.Data.SqlClient;

namespace SelsaRen.Common.Scripting {
	public interface ISql2005AssemblyModule:ISql2005Object
	{
		int AssemblyId{get;set;}
		Sql2005Assembly Assembly{get;set;}
		string AssemblyName{get;set;}
		string AssemblyClass{get;set;}
		string AssemblyMethod{get;set;}
		bool NullOnNullInput{get;set;}
		int ExecuteAsPrincipalId {get;set;}
		string ExecuteAsPrincipalName {get;set;}
	}
}
