using System.Globalization;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.Options
{
	/// <summary>
	/// Holds thirty independent yes/no switches and loads them from the children of one XML options
	/// element. Because every setter is private, ImportFromXml is the only way to change them, and
	/// until it runs all thirty are false. Each child sets at most one switch, chosen by its id
	/// attribute, and a repeated id overwrites the earlier value, so the last occurrence wins.
	/// Calling the import twice merges the results: switches absent from the second element keep
	/// what the first one set.
	/// </summary>
	internal class SharePointOptions
	{
		public bool ApplicationsLicenses { get; private set; }
		public bool ApplicationUrls { get; private set; }
		public bool BackupHistory { get; private set; }
		public bool BackupSettings { get; private set; }
		public bool ContentDatabases { get; private set; }
		public bool Databases { get; private set; }
		public bool DisksInfo { get; private set; }
		public bool EmailAndTextMessagesSms { get; private set; }
		public bool ExternalServiceConnections { get; private set; }
		public bool FarmManagement { get; private set; }
		public bool GeneralSecurity { get; private set; }
		public bool GeneralSettings { get; private set; }
		public bool HealthAnalyzer { get; private set; }
		public bool InfoPathServices { get; private set; }
		public bool InstalledProducts { get; private set; }
		public bool LocalAdmins { get; private set; }
		public bool MonitoredApplications { get; private set; }
		public bool PatchStatus { get; private set; }
		public bool ProcessorsInfo { get; private set; }
		public bool ProgramsList { get; private set; }
		public bool Reporting { get; private set; }
		public bool ServersInFarm { get; private set; }
		public bool ServiceApplications { get; private set; }
		public bool Services { get; private set; }
		public bool SharePointDesignerSettings { get; private set; }
		public bool SiteCollections { get; private set; }
		public bool TimerJobs { get; private set; }
		public bool Users { get; private set; }
		public bool WebApplications { get; private set; }
		public bool WebApplicationsAndSiteCollections { get; private set; }

		/// <summary>
		/// Reads all options that are saved in xml file
		/// </summary>
		/// <param name="optionNode">Xml element that stores all document options 
		/// document options that is needed</param>
		public void ImportFromXml(XmlNode optionNode)
		{
			// Only direct children are read; nested grandchildren are ignored, and an element with
			// no children leaves every switch unchanged.
			foreach (XmlNode node in optionNode.ChildNodes)
			{
				// A child that is not an element, such as whitespace or a comment, has no
				// attribute collection, and an element lacking id yields a null attribute; either
				// way this line throws and the remaining children are not processed.
				var optionValue = node.Attributes["id"].Value;
				// The null-conditional operator means a missing val is tolerated, unlike a missing
				// id.
				var val = node.Attributes["val"]?.Value;

				// Skipping leaves the matching switch at whatever it held before, so an id without
				// val does not turn a switch off.
				if (val == null)
					continue;

				// Case order has no effect; ids are compared exactly with the property names via
				// nameof, so an id differing only in case, like "databases", falls through without
				// effect.
				switch (optionValue)
				{
					case nameof(Databases):
						// Example: val="1" sets Databases true, and val="01" or " 1 " also parse
						// to 1 and set true; val="-1" sets false; val="" or "yes" throws
						// FormatException and stops the loop with later children unread.
						Databases = int.Parse(val,CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(ServiceApplications):
						ServiceApplications = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(SiteCollections):
						SiteCollections = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(WebApplications):
						WebApplications = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(ApplicationUrls):
						ApplicationUrls = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(ApplicationsLicenses):
						ApplicationsLicenses = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(MonitoredApplications):
						MonitoredApplications = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(BackupHistory):
						BackupHistory = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(BackupSettings):
						BackupSettings = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(ContentDatabases):
						ContentDatabases = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(ServersInFarm):
						ServersInFarm = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					// This id is matched as a whole string, so it never sets WebApplications or
					// SiteCollections, which have their own cases.
					case nameof(WebApplicationsAndSiteCollections):
						WebApplicationsAndSiteCollections = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(ExternalServiceConnections):
						ExternalServiceConnections = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(InfoPathServices):
						InfoPathServices = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(SharePointDesignerSettings):
						SharePointDesignerSettings = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(HealthAnalyzer):
						HealthAnalyzer = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Reporting):
						Reporting = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(TimerJobs):
						TimerJobs = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(GeneralSecurity):
						GeneralSecurity = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Users):
						Users = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(DisksInfo):
						DisksInfo = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(LocalAdmins):
						LocalAdmins = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(ProcessorsInfo):
						ProcessorsInfo = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(ProgramsList):
						ProgramsList = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Services):
						Services = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(EmailAndTextMessagesSms):
						EmailAndTextMessagesSms = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(FarmManagement):
						FarmManagement = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(InstalledProducts):
						InstalledProducts = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(PatchStatus):
						PatchStatus = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					// Last case; any other id matches nothing and is ignored without error.
					case nameof(GeneralSettings):
						GeneralSettings = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
				}				
				
			}
		}
	}
}
