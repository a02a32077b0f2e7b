using System;

namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: one manual or policy-run action on indexes and its outcome.
	/// </summary>
	public class Activity : IEntityBase
	{
		public int Id { get; set; }

		public ActivityAction Action { get; set; }

		public ActivityInitiator Initiator { get; set; }

		public string Index { get; set; }

		public string Table { get; set; }

		public string Database { get; set; }

		public string Server { get; set; }

		public double FragmentationBefore { get; set; }

		public double FragmentationAfter { get; set; }

		public int PagesBefore { get; set; }

		public int PagesAfter { get; set; }

		public int FragmentsBefore { get; set; }

		public int FragmentsAfter { get; set; }

		public DateTimeOffset? StartTime { get; set; }

		public DateTimeOffset? EndTime { get; set; }

		public ActivityResult Result { get; set; }

		/// <summary>
		/// Id of the activity of the whole run this one belongs to; 0 for a run's own row.
		/// </summary>
		public int ParentActivity { get; set; }

		public string Message { get; set; }
	}
}
