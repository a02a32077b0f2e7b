using System;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.UI.ViewModels
{
	/// <summary>
	/// One stored activity as the activities grid shows it: a row with its times in local time, the rows of the
	/// activities started under it, its check state in the grid, and its before/after numbers for the details panel.
	/// </summary>
	public class ActivityViewModel : ViewModelBase
	{
		public ActivityViewModel(Activity activity)
		{
			if (activity == null)
				throw new ArgumentNullException(nameof(activity));
			Id = activity.Id;
			ParentActivity = activity.ParentActivity;
			Action = activity.Action;
			StartType = activity.Initiator;
			Server = activity.Server;
			Database = activity.Database;
			Table = activity.Table;
			Index = activity.Index;
			StartTime = activity.StartTime?.LocalDateTime;
			EndTime = activity.EndTime?.LocalDateTime;
			Status = activity.Result;
			Message = activity.Message;
			Statistics = new[] { activity };
		}

		public int Id { get; }
		public int ParentActivity { get; }
		public ActivityAction Action { get; set; }
		public ActivityInitiator StartType { get; set; }
		public string Server { get; set; }
		public string Database { get; set; }
		public string Table { get; set; }
		public string Index { get; set; }
		public DateTime? StartTime { get; set; }
		public DateTime? EndTime { get; set; }
		public TimeSpan? Duration => EndTime - StartTime;
		public ActivityResult Status { get; set; }
		public string Message { get; set; }

		/// <summary>The activity's before and after fragmentation, fragments and pages.</summary>
		public Activity[] Statistics { get; }

		/// <summary>Checked, unchecked, or (a parent with some children checked) neither.</summary>
		public bool? Checker { get; set; } = false;

		public ActivityViewModel[] ChildActivities { get; set; } = new ActivityViewModel[0];
	}
}
