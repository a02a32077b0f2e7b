/*
 * Handler signature for events that carry an AgentLogEntryEventArgs payload from a sender.
 */
namespace SelsaRen.Defrag.UI
{
	public delegate void AgentLogEntryEventHandler(object sender, AgentLogEntryEventArgs eventArgs);
}
