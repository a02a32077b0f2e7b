using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// Report category table.
	/// </summary>
	[Serializable]
	[DataContract]
	public class MonitorReportCategory : MonitorPoco<MonitorReportCategory>
	{
		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

		/// <summary>
		/// Name of report category.
		/// </summary>
		[DataMember()]
		public string Name { get; set; }

		/// <summary>
		/// Storage table for report categories; Name is not marked Updatable, unlike report fields.
		/// </summary>
		public static string TABLE_NAME = "SelsaRen.MonitorReportCategories";
	}
}
