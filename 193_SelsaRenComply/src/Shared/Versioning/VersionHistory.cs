/*
 * Keeps a fixed table of released product versions with their release and major-release numbers,
 * and compares version strings against it. GetVersionString normalises a version to a zero-padded
 * major.minor.build form with the revision dropped, which lets GetVersionInfo match versions
 * written differently. GetVersionStatus decides whether a version is newer, equal or older, and
 * whether an older one is at least SmallestUpgradeableVersion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Misc;

namespace SelsaRen.Comply.Shared.Versioning
{
	public class VersionHistory
	{
		private static VersionInfo s_current = null;

		public const bool IsCurrentMajorRelease = true;

		/// <summary>
		/// Entries are looked up by exact Version text or by normalised string; releases run 0 to 8
		/// and major releases 0 to 7.
		/// </summary>
		private static List<VersionInfo> s_versions = new List<VersionInfo>
		                                              	{
															new VersionInfo { Version = "2013.1.1090.0", ReleaseNumber = 0, MajorReleaseNumber = 0 },
		                                              		new VersionInfo { Version = "2013.1.1114.0", ReleaseNumber = 1, MajorReleaseNumber = 1 },
		                                              		new VersionInfo { Version = "2013.2.1116.0", ReleaseNumber = 2, MajorReleaseNumber = 1 },
		                                              		new VersionInfo { Version = "2013.3.1134.0", ReleaseNumber = 3, MajorReleaseNumber = 2 },
															new VersionInfo { Version = "2014.1.1153.0", ReleaseNumber = 4, MajorReleaseNumber = 3 },
															new VersionInfo { Version = "2014.2.1184.0", ReleaseNumber = 5, MajorReleaseNumber = 4 },
															new VersionInfo { Version = "2014.3.1192.0", ReleaseNumber = 6, MajorReleaseNumber = 5 },
															new VersionInfo { Version = "2014.4.1198.0", ReleaseNumber = 7, MajorReleaseNumber = 6 },
															new VersionInfo { Version = "2014.4.1199.0", ReleaseNumber = 8, MajorReleaseNumber = 7 },
		                                              	};

		public static VersionInfo Current
		{
			get
			{
				// Built on first read and cached; with the table shown, the current entry gets
				// MajorReleaseNumber 7 + 1 = 8 and ReleaseNumber 8 + 1 = 9.
				if (s_current == null)
				{
					// version = the current version.
					// majorReleaseNumber = 1 after the highest known number.
					// releaseNumber = 1 after the highest known number.
					s_current = new VersionInfo
					            	{
					            		Version = ProductInfo.Instance.Version.ToString(),
					            		MajorReleaseNumber = Versions.Max(v => v.MajorReleaseNumber) + 1,
					            		ReleaseNumber = Versions.Max(v => v.ReleaseNumber) + 1
					            	};
				}
				return s_current;
			}
		}

		public static List<VersionInfo> Versions
		{
			get { return s_versions; }
		}

		public static int GetMajorReleaseNumber(string version)
		{
			// Matches the Version text exactly, so "2014.4.1199.0" returns 7 but an unlisted or
			// differently written string throws.
			var vi = Versions.FirstOrDefault(v => v.Version == version);
			if (vi != null)
			{
				return vi.MajorReleaseNumber;
			}
			throw new Exception("Unknown version: {0}".FormatWith(version));
		}

		public static VersionInfo SmallestUpgradeableVersion
		{
			get
			{
				// Release 4 is "2014.1.1153.0"; returns null if no entry has that number.
				return Versions.Where(v => v.ReleaseNumber == 4)
					.FirstOrDefault();
			}
		}

		internal static VersionInfo GetVersionInfo(string existingVersion)
		{
			return Versions
				.FirstOrDefault(vi => vi.GetVersionString() == VersionInfo.GetVersionString(existingVersion));
		}
	}


	public class VersionInfo
	{
		public string Version { get; set; }

		public string VersionName
		{
			get { return "R{0}".FormatWith(ReleaseNumber); }
		}

		public int MajorReleaseNumber { get; set; }

		public int ReleaseNumber { get; set; }

		public static VersionStatus GetVersionStatusComparedToCurrent(string version)
		{
			return GetVersionStatus(version, Constants.VersionString);
		}

		public static VersionStatus GetVersionStatus(string version1, string version2)
		{
			// string.CompareTo orders by text, not by number, so the result follows numeric order
			// only when both strings use the same padded layout.
			int result = version1.CompareTo(version2);

			if (result > 0)
				return VersionStatus.Newer;

			if (result == 0)
				return VersionStatus.Equal;

			// Reached only when version1 sorts before version2; it counts as upgradeable when it
			// is not below the normalised smallest version "2014.01.1153".
			int x = version1.CompareTo(VersionHistory.SmallestUpgradeableVersion.GetVersionString());
			if (x < 0)
			{
				return VersionStatus.OlderNotUpgradeable;
			}
			return VersionStatus.OlderUpgradeable;
		}

		public static string GetVersionString(Version v)
		{
			return string.Format("{0}.{1}.{2}", v.Major.ToString("D4"), v.Minor.ToString("D2"), v.Build.ToString("D4"));
		}

		public static string GetVersionString(string v)
		{
			var parts = v.Split(".".ToCharArray());
			// Example: "2014.1.1153.0" becomes "2014.01.1153". Fewer than three parts or a
			// non-numeric part throws.
			return string.Format("{0}.{1}.{2}", int.Parse(parts[0]).ToString("D4"), int.Parse(parts[1]).ToString("D2"), int.Parse(parts[2]).ToString("D4"));
		}

		public string GetVersionString()
		{
			return GetVersionString(Version);
		}
	}
}
