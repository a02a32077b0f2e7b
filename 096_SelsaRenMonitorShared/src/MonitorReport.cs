using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// Report definition table.
	/// </summary>
	[Serializable]
	[DataContract]
	public class MonitorReport : MonitorPoco<MonitorReport>
	{
		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

		/// <summary>
		/// Name of report.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string Name { get; set; }

		/// <summary>
		/// Id of report category.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public Guid CategoryId { get; set; }

		/// <summary>
		/// XML report metadata.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string Metadata { get; set; }

		/// <summary>
		/// Report filter options.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public int FilterOptions { get; set; }

		/// <summary>
		/// Json report metadata.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string JsonMetadata { get; set; }

		/// <summary>
		/// Is report a template.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public bool IsTemplate { get; set; }

		/// <summary>
		/// Storage table for report definitions; only members marked Updatable are meant to change
		/// on update, so CategoryId can move a report between categories.
		/// </summary>
		public static string TABLE_NAME = "SelsaRen.MonitorReports";
	}
}
