/*
 * Pairs an action name with its query text; both can be changed after construction.
 */
namespace SelsaRen.Trigger.Core
{
	public class TransactionAction
	{
		private string actionName;
		private string actionQuery;

		public TransactionAction(string ActionName, string ActionQuery)
		{
			this.actionName = ActionName;
			this.actionQuery = ActionQuery;
		}

		public string ActionName
		{
			get { return actionName; }
			set { actionName = value; }
		}

		public string ActionQuery
		{
			get { return actionQuery; }
			set { actionQuery = value; }
		}
	}
}
