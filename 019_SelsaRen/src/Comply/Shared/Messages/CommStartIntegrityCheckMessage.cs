using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommStartIntegrityCheckMessage : CommMessageBase
	{
		public CommStartIntegrityCheckMessage()
		{
		}

		public CommStartIntegrityCheckMessage(DataSource selectedDataSource)
		{
			SelectedDataSource = selectedDataSource;
		}

		/// <summary>
		/// Not set by either constructor, so it stays 0 unless assigned.
		/// </summary>
		public long TotalObjectsToInspect { get; set; }

		/// <summary>
		/// The selected datasource which agent collected data from and where integrity check should be performed.
		/// </summary>
		public DataSource SelectedDataSource { get; set; }
	}
}
