/*
 * Action a recommendation proposes; FileHandler.GetActionType maps change types onto it.
 */
namespace SelsaRen.SourceControl.Domain
{
	public enum ActionType
	{
		CommitToSourceControl,
		CommitToDatabase,
		CommitBoth,
		PendingResolution,
		NoAction
	}
}
