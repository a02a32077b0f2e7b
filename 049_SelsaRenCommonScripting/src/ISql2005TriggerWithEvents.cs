/*
 * A 2005 object that holds trigger event types, which are added one at a time.
 */
namespace SelsaRen.Common.Scripting 
{
	public interface ISql2005TriggerWithEvents:ISql2005Object
{
		string EventsList { get;}
		ColumnsCollection EventTypes { get;}
		void AddEventType(Sql2005EventType eventType);
	}
}
