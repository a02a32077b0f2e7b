/*
 * Carries loading progress for one table (name, position, total) to event handlers and lets them
 * ask to cancel.
 */
namespace SelsaRen.Trigger.Core  
{
	public class TableLoadingEventArgs
	{
		bool cancel;
		int currentLocation;
		string table;
		int totalCount;

		public TableLoadingEventArgs(string table, int totalCount, int currentLocation)
		{
			this.table = table;
			this.totalCount = totalCount;
			this.currentLocation = currentLocation;

			this.cancel = false;
		}

		public bool Cancel
		{
			get
			{
				return this.cancel;
			}
			set
			{
				// Cancellation is sticky: the setter ORs the value in, so once true, a later false
				// cannot clear it.
				this.cancel |= value;
			}
		}

		public int CurrentLocation
		{
			get
			{
				return currentLocation;
			}
		}

		public string TableName
		{
			get
			{
				return table;
			}
		}

		public int TotalCount
		{
			get
			{
				return totalCount;
			}
		}
	}
}
