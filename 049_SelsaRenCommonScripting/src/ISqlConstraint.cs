/*
 * Base constraint data: an id, WITH NOCHECK and NOT FOR REPLICATION flags, and a read-only
 * qualified name.
 */
namespace SelsaRen.Common.Scripting 
{
public interface ISqlConstraint
	{
		/// <summary>
		/// colid 
		/// </summary>
		int Id
		{
			get;set;
		}
		bool WithNoCheck {get;set;}
		bool NotForReplication	{get;set;}
		string QualifiedName{get;}
	}
}
