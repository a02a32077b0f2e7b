using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
	/// Helper for documenting data source correctness report
	/// </summary>
	public class DataSourceCorrectnessReport
	{
		/// <summary>
		/// Gets report items
		/// </summary>       
		private readonly List<string> m_reportItems = new List<string>();

		/// <summary>
		///  Constructor
		/// </summary>
		public DataSourceCorrectnessReport(DataSource reporter, DataSourceCorrectnessType type, string topicType)
		{
			Type = type;
			Reporter = reporter;
			// Copied once at construction, so later changes to the reporter's type are not
			// reflected. The reporter must be non-null, and with the base SourceType its DbInfo
			// must be set.
			SourceType = reporter.SourceType;
			TopicType = topicType;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DataSourceCorrectnessReport()
		{
		}

		/// <summary>
		/// Gets data source
		/// </summary>
		public DataSource Reporter { get; set; }

		/// <summary>
		/// Gets report items
		/// </summary>
		public ICollection<string> ReportItems
		{
			get
			{
				// Returns the live list, so items are added to the report through this property.
				return m_reportItems;
			}
		}
        
		/// <summary>
		/// Gets type of source
		/// </summary>
		public SourceType SourceType { get; set; }

		/// <summary>
		/// Topic of data source
		/// </summary>
		public string TopicType { get; set; }

		/// <summary>
		/// Gets type of report
		/// </summary>
		public DataSourceCorrectnessType Type { get; set; }
	}
}
