/*
 * Procedure object: sets its class after the base constructor, then recomputes its order in the
 * procedure group.
 */
namespace SelsaRen.Common.Scripting
{
	public class SqlProcedure : SqlCommentedObject
	{   
		internal SqlProcedure()
		{
			this.objectClass = SqlObjClass.Procedure;
            InitOrder();
        }
        
        public override string ObjectClassName
        {
            get { return "Procedure"; }
        }
	}
}
