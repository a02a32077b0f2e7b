using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Shared.Messages
{
	/// <summary>
	/// Request configuration completed.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommRequestConfigurationMessage : CommMessageBase
	{
		public CommRequestConfigurationMessage(IEnumerable<ConfigurationInfo> configInfo)
		{
			Configurations = configInfo;
		}

		public CommRequestConfigurationMessage()
		{
		}

		/// <summary>
		/// To this instance must be sent the following Config info.
		/// </summary>
		public IEnumerable<ConfigurationInfo> Configurations { get; set; }

		/// <summary>
		/// Check if AC is validly activated.
		/// </summary>
		public bool IsActivated { get; set; }

		/// <summary>
		/// Max number of licences.
		/// </summary>
		public int MaximumNumberOfLicences { get; set; }

		/// <summary>
		/// Check for the penetration of the maximum number of licences.
		/// </summary>
		public bool PenetratedMaximumNumOfLicences { get; set; }

		/// <summary>
		/// Travels with the configurations so the receiver gets the settings in the same message.
		/// </summary>
		public SystemSettings SystemSettings { get; set; }

		/// <summary>
		/// Number of events stored in the CRD
		/// </summary>
		public long NumberOfEvents { get; set; }
	}
}
