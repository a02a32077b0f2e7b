/*
 * SQL Server 2008 event notification whose only change is that the event types it creates are
 * Sql2008EventType objects.
 */
using SelsaRen.Common;



namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008EventNotification.
	/// </summary>
	public class Sql2008EventNotification : Sql2005EventNotification, ISql2008ServerScopedObject
	{

		#region construction
		internal Sql2008EventNotification() {}
		#endregion

		#region properties and methods

		internal override Sql2005EventType CreateEventType()
		{
			return new Sql2008EventType();
		}

		#endregion
	}
}
