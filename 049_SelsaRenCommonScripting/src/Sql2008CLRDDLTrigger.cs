/*
 * SQL Server 2008 CLR DDL trigger whose only change is that the event types it creates are
 * Sql2008EventType objects.
 */
using SelsaRen.Common;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008CLRDDLTrigger.
	/// </summary>
	public class Sql2008CLRDDLTrigger : Sql2005CLRDDLTrigger, ISql2008CLRTrigger
	{
		#region construction

		internal Sql2008CLRDDLTrigger() {}

		#endregion

		#region properties and methods

		internal override Sql2005EventType CreateEventType()
		{
			return new Sql2008EventType();
		}

		#endregion

	}
}
